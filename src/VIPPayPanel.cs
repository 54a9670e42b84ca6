/*
 * A popup for buying or upgrading to a VIP grade. Create packs the grade and the normal-purchase
 * flag into Param and opens the prefab; the Init override unpacks it into InitPanel, which fills
 * name, icon and price labels, and ClickBuy works out the price again, checks the player's
 * diamonds and sends the request. Prices are handled as negative numbers: shown through Mathf.Abs
 * or negation, and affordable when diamonds plus price is at least zero. VIP4 and VIP5 are priced
 * through ScriptInfo.G_VIP4Cost.
 */
using UnityEngine;

public class VIPPayPanel : PopupWnd
{
	public static int VIP4 = 4;
	public static int VIP5 = 5;
	
	/// <summary>
	/// Carries Create's arguments through PopupWnd.Create to Init as one boxed object.
	/// </summary>
	struct Param
	{
		public int iVipGrade;
		public bool bNomal;
	}
	
	public GameObject m_btBuy;
	public GameObject m_btClose;
	public UISprite m_spIcon;
	public UILabel m_lbName;
	public UILabel m_lbNomalCost;
	public UILabel m_lbActivityCost;
	public UILabel m_lbTimeTip;

	int m_iVipGrade;
	/// <summary>
	/// True for a plain purchase; false enables the upgrade price display for grades other than
	/// VIP4 and VIP5.
	/// </summary>
	bool m_bNomal = true;

	// Use this for initialization
	void Start () 
	{
		GlobalMethod.RegistObjectMessage(m_btBuy, gameObject, "ClickBuy", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btClose, gameObject, "OnClose", UIButtonMessage.Trigger.OnClick, true);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void InitPanel(int iVipGrade, bool bNomal)
	{
		m_iVipGrade = iVipGrade;
		m_bNomal = bNomal;

		G_VipType kVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(iVipGrade, ref kVipType);

		G_VipType kCurVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(VIPData.GetGrade(), ref kCurVipType);

		if(m_iVipGrade == VIP4)
		{
			// Only a player exactly one grade below gets the G_VIP4Cost price, computed from both
			// grades' prices and the remaining VIP time; others see the full price.
			if(VIPData.GetGrade() == VIP4 - 1)
			{
				long lLeftTime = VIPData.GetLeftTime();

				int iCost = 0;
				ScriptInfo.G_VIP4Cost(kCurVipType.iDiamod, kVipType.iDiamod, ref iCost, ref lLeftTime);
				
				m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石", Mathf.Abs(iCost));
			}
			else
			{
				m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石", Mathf.Abs(kVipType.iDiamod));
			}

			m_lbName.text = UILabelEx.Get(Converter.RealTrim(kVipType.cName));
			m_spIcon.spriteName = Converter.RealTrim(kVipType.cPicName);
		}
		else if(m_iVipGrade == VIP5)
		{
			if(VIPData.GetGrade() == VIP5 - 1)
			{
				long lLeftTime = VIPData.GetLeftTime();
				
				int iCost = 0;
				ScriptInfo.G_VIP4Cost(kCurVipType.iDiamod, kVipType.iDiamod, ref iCost,ref lLeftTime);
				
				m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石", Mathf.Abs(iCost));
			}
			else
			{
				m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石", Mathf.Abs(kVipType.iDiamod));
			}

			m_lbName.text = UILabelEx.Get(Converter.RealTrim(kVipType.cName));
			m_spIcon.spriteName = Converter.RealTrim(kVipType.cPicName);
		}
		else
		{		
			// The price is negated for display, so an iDiamod of -300 shows as 300.
			m_lbNomalCost.text = UILabelEx.Format("原价：[00ffff]{0}[-]钻石", GlobalMethod.FormatValue(-kVipType.iDiamod));
			m_lbName.text = UILabelEx.Get(Converter.RealTrim(kVipType.cName));
			m_spIcon.spriteName = Converter.RealTrim(kVipType.cPicName);
			
			if(!m_bNomal && VIPData.IsVIP() && VIPData.GetGrade() < m_iVipGrade)
			{
				G_VipType kCurVip = VIPData.GetVipType();
				m_lbActivityCost.gameObject.SetActive(true);
				// The current price is the difference of the two prices, e.g. current -100 and
				// target -300 give 200, with both full prices shown in brackets.
				m_lbActivityCost.text = "现价：[00ffff]" + GlobalMethod.FormatValue(kCurVip.iDiamod - kVipType.iDiamod) + "[-]钻石（" + (-kVipType.iDiamod) + "-" + (-kCurVip.iDiamod) + "）";
				m_lbTimeTip.gameObject.SetActive(true);
				// Months use integer division: iTime 90 against 30 gives (90 - 30) / 30 = 2.
				m_lbTimeTip.text = "VIP持续时间增加[00ffff]" + (kVipType.iTime - kCurVip.iTime) / 30 + "[-]个月";
			}
			else
			{
				// Without the second price row, the name and cost labels are lowered by 30 units.
				Vector3 pos = m_lbName.transform.localPosition;
				pos.y -= 30;
				m_lbName.transform.localPosition = pos;
				
				pos = m_lbNomalCost.transform.localPosition;
				pos.y -= 30;
				m_lbNomalCost.transform.localPosition = pos;
			}
		}
		// A 9999 by 9999 collider on the panel lets it catch presses across the whole screen area.
		BoxCollider collider = gameObject.AddComponent<BoxCollider>();
		collider.size = new Vector3(9999,9999,0);
	}
	
	/// <summary>
	/// 创建对话框
	/// </summary>
	public static void Create(int iVipGrade, bool bNomal)
	{
		Param param = new Param();
		param.bNomal = bNomal;
		param.iVipGrade = iVipGrade;
		PopupWnd.Create("DynamicPrefabs/VIP/VIPPayPanel", param, true);
	}
	
	protected override void Init (object param)
	{
		base.Init (param);
		
		Param kParam = (Param)param;
		InitPanel(kParam.iVipGrade, kParam.bNomal);
	}
	
	void ClickBuy()
	{
		G_VipType kVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(m_iVipGrade, ref kVipType);
		
		CMD_G_MasterData kInfo = TownMain.GetMasterInfo();
		
		G_VipType kCurVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(VIPData.GetGrade(), ref kCurVipType);
		
		// VIP4 may only be bought fresh at grade 0, upgraded from VIP3 or renewed from VIP4; VIP5
		// below follows the same rule one grade up.
		if(m_iVipGrade == VIP4)
		{
			//快速购买要买VIP4或是vip3升级，原来是vip4的玩家除外
			if(VIPData.GetGrade() != VIP4 -1 && 
			   VIPData.GetGrade() != 0 && VIPData.GetGrade() != VIP4)
			{
				Toast.Show("只能直接购买或VIP3升级为VIP4!");
				return;
			}
			
			long lLeftTime = VIPData.GetLeftTime();

			int iCost = 0;
			ScriptInfo.G_VIP4Cost(kCurVipType.iDiamod, kVipType.iDiamod, ref iCost,ref lLeftTime);
			
			// With 100 diamonds and iCost -120, 100 + -120 = -20 fails and the lack-diamond box is
			// shown.
			if(kInfo.iDiamond + iCost >= 0)
			{
				VIPNetMsg.SendVIPRequest(m_iVipGrade, 0, m_bNomal);
			}
			else
			{
				MessageBox.ShowLackDiamond("钻石不足");
			}
		}
		else if(m_iVipGrade == VIP5)
		{
			if(VIPData.GetGrade() != VIP5 -1 && 
			   VIPData.GetGrade() != 0 && VIPData.GetGrade() != VIP5)
			{
				Toast.Show("只能直接购买或VIP4升级为VIP5!");
				return;
			}

			long lLeftTime = VIPData.GetLeftTime();

			int iCost = 0;
			ScriptInfo.G_VIP4Cost(kCurVipType.iDiamod, kVipType.iDiamod, ref iCost,ref lLeftTime);

			if(kInfo.iDiamond + iCost >= 0)
			{
				VIPNetMsg.SendVIPRequest(m_iVipGrade, 0, m_bNomal);
			}
			else
			{
				MessageBox.ShowLackDiamond("钻石不足");
			}
		}
		else if(m_bNomal)
		{
			if(kInfo.iDiamond + kVipType.iDiamod >= 0)
			{
				VIPNetMsg.SendVIPRequest(m_iVipGrade, 0, m_bNomal);
			}
			else
			{
				MessageBox.ShowLackDiamond("钻石不足");
			}
		}
		else
		{
			if(VIPData.IsVIP() && VIPData.GetGrade() < m_iVipGrade)
			{
				G_VipType kCurVip = VIPData.GetVipType();
				// The upgrade cost is the difference of the two negative prices: -300 - (-100) =
				// -200.
				int iNeedDiamod = kVipType.iDiamod - kCurVip.iDiamod;
				if(iNeedDiamod + kInfo.iDiamond >= 0)
				{
					VIPNetMsg.SendVIPRequest(m_iVipGrade, 0, m_bNomal);
				}
				else
				{
					MessageBox.ShowLackDiamond("钻石不足");
				}
			}
			else
			{
				if(kVipType.iDiamod + kInfo.iDiamond >= 0)
				{
					VIPNetMsg.SendVIPRequest(m_iVipGrade, 0, m_bNomal);
				}
				else
				{
					MessageBox.ShowLackDiamond("钻石不足");
				}
			}
		}
		// Reached after either sending or the lack-diamond box; the grade-rule toasts return
		// earlier and leave the panel open.
		OnClose();
	}
}
