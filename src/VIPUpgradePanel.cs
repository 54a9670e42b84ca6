/*
 * The VIP upgrade window: after one frame InitDisplay builds an item for each grade above the
 * player's current one, selecting the first loaded item, and UpdateDisplay shows the selected
 * grade's privileges, gift, and old and new prices. Clicking another item redraws through
 * ShowSelectedVipInfo, and ClickOpen hands the selected grade to VIPPayPanel with bNomal false.
 * The window closes itself when the player is not a VIP or is already at the top grade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class VIPUpgradePanel : MasterWnd 
{
	public GameObject m_btOpen;
	public GameObject m_vipItemList;

	public Number m_numPri;
	public Number m_oldPrice;
	public Number m_newPrice;
	public ItemSlot m_giftSlot;

	public UILabel m_lbVipName;
	public UILabel m_lbPriInfo;
	public UILabel m_lbDiamond;
	public UILabel m_lbPlayerName;

	VIPItem m_cSelectedVIP;
	MyGrid m_grid;
	int m_iVipGrade;

	// Use this for initialization
	void Start () 
	{
		GlobalMethod.RegistObjectMessage(m_btOpen, gameObject, "ClickOpen", UIButtonMessage.Trigger.OnClick, true);
	}

    /// <summary>
    /// 创建界面
    /// </summary>
	public static void Create()
	{
		MasterWnd.CreateNew("VIP/VIPUpgradePanel");
	}
	
	protected override System.Collections.IEnumerator InitDisplay ()
	{
		yield return 0;
		InitPanel();
	}
	
	public override void UpdateDisplay (object obj)
	{
		if(!VIPData.IsVIP() || VIPData.IsVIPFull())
		{
			OnClose();
			return;
		}
		
		G_VipType kNewVipType = new G_VipType();
		G_VipType kCurVipType = VIPData.GetVipType();
		// A lookup result of 0 is only logged; the labels are still filled from whatever
		// kNewVipType holds.
		if(ScriptInfo.GetVipTypeInfo(m_iVipGrade, ref kNewVipType) == 0)
		{
			Debug.LogError("error type = " + m_iVipGrade);
		}
		
		m_lbVipName.text = UILabelEx.Format("{0}特权:", 
			UILabelEx.Get(Converter.RealTrim(kNewVipType.cName)));
		m_lbPriInfo.text = VIPMain.GetVipPrivilegeDesc(m_iVipGrade);
		m_numPri.SetValue(VIPMain.GetVipPrivilegeCount(m_iVipGrade).ToString());
		
		m_giftSlot.RemoveObj();
		
		CMD_G_ItemData item = new CMD_G_ItemData();
		item.iID = kNewVipType.iGiftID;
		item.iCount = 1;
		m_giftSlot.AddObj(item);
		
		CMD_G_MasterData info = TownMain.GetMasterInfo();
		m_lbDiamond.text = GlobalMethod.FormatValue(info.iDiamond);
		if(info.cNickName != null)
		{
			m_lbPlayerName.text = UILabelEx.Format("亲爱的{0},您现在是{1}会员！",
			          info.cNickName, 
			          	UILabelEx.Format(Converter.RealTrim(kCurVipType.cName))
			          );
		}
		
		G_VipType kCurVip = new G_VipType();
		ScriptInfo.GetVipTypeInfo(VIPData.GetGrade(), ref kCurVip);
		
		// Prices are treated as negative, so -300 shows as an old price of 300.
		m_oldPrice.SetValue((-kNewVipType.iDiamod).ToString());

		if(m_iVipGrade == VIPPayPanel.VIP4 || m_iVipGrade == VIPPayPanel.VIP5)
		{
			long lLeftTime = VIPData.GetLeftTime();
			
			int iCost = 0;
			ScriptInfo.G_VIP4Cost(kCurVip.iDiamod, kNewVipType.iDiamod, ref iCost,ref lLeftTime);
			
			m_newPrice.SetValue(Mathf.Abs(iCost).ToString());
		}
		else
		{
			// Other grades cost the difference: current -100 and new -300 give 200.
			m_newPrice.SetValue((kCurVipType.iDiamod - kNewVipType.iDiamod).ToString());
		}
	}
	
	void InitPanel()
	{
		LoadAllVipGrade();
				
		// Still null when no item callback has made a selection by now, which the toast treats as
		// the top grade.
		if(m_cSelectedVIP == null)
		{
			OnClose();
			Toast.Show(UILabelEx.Get("您的Vip等级已是最高级"));
			return;
		}

		ShowSelectedVipInfo(m_cSelectedVIP);
	}
	
	void ClickOpen()
	{
		VIPPayPanel.Create(m_cSelectedVIP.GetVipGrade(), false);
	}
	
	void LoadAllVipGrade()
	{
		// Old items are cleared first so repeated loads do not stack entries.
		GlobalMethod.DestroyChildren(m_vipItemList.transform);
		G_VipGradeList kVipGradeList = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref kVipGradeList);
		
		for(int i = 0; i < kVipGradeList.iGradeNum; ++i)
		{
			if(VIPData.GetGrade() < kVipGradeList.iGradeList[i])
			{
				VIPItem.CreateItem(m_vipItemList, kVipGradeList.iGradeList[i], 
				(GameObject go) =>
					{
						VIPItem item = go.GetComponent<VIPItem>();
						GlobalMethod.RegistObjectMessage(go, gameObject, "ClickVIPItem", 
						                         UIButtonMessage.Trigger.OnClick, true);
						// Only the first item to finish loading becomes the selection and gets the
						// mark.
						if(m_cSelectedVIP == null)
						{
							m_cSelectedVIP = item;
							m_vipItemList.GetComponent<MarkControl>().SelectedOne(go.name);
						}
					});
			}
		}
		
		if(m_grid == null)
		{
			m_grid = m_vipItemList.GetComponent<MyGrid>();
		}

		m_grid.SetUpdate();
	}
	
	void ShowSelectedVipInfo(VIPItem item)
	{
		// The same grade skips the redraw; m_iVipGrade starts at 0.
		if(m_iVipGrade == item.GetVipGrade())
		{
			return;
		}
		
		m_iVipGrade = item.GetVipGrade();
		UpdateDisplay(null);
	}
	
	void ClickVIPItem(GameObject param)
	{
		VIPItem item = param.GetComponent<VIPItem>();
		// Clicking the already selected item does nothing.
		if(m_cSelectedVIP == item)
		{
			return;
		}

		m_cSelectedVIP = item;
		ShowSelectedVipInfo(item);
	}
}
