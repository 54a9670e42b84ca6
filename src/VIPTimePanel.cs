/*
 * The VIP status window: Start wires the buttons and a renew popup list, then UpdateDisplay fills
 * diamonds, privilege text and count, the VIP name line with remaining time, and the gift slot
 * from VIPData. The renew popup first opens VIPCheckPanel through InitBeforeClick and, when an
 * entry is chosen, opens VIPPayPanel for that grade as a normal purchase. Other handlers open the
 * privilege comparison, claim the gift or step a page counter.
 */
using UnityEngine;

public class VIPTimePanel : MasterWnd 
{
	public GameObject m_btRenew;
	public GameObject m_btShowOtherVIP;
	public CityTime m_cLeftTime;
	public UILabel m_lbVipName;
	public ItemSlot m_itemSlot;
	public UILabel m_lbPrivilege;
	public PropItem m_propDiamond;
	public Number m_priCount;
	
	MyPopupList m_popRenew;
	int m_iTotalPage;
	int m_iCurPage;
	int m_iToBuyGrade;
	
	// Use this for initialization
	void Start () 
	{
		RegisterButtonMsg();
		// The popup list is added at runtime and configured before the first UpdateDisplay.
		m_popRenew = m_btRenew.AddComponent<MyPopupList>();
		m_popRenew.m_clickFun = ClickPopBt;
		m_popRenew.m_initFun = InitBeforeClick;
		m_popRenew.m_prefabPath = "DynamicPrefabs/VIP/MyPopupContentBase";
		m_popRenew.m_bgName = "win_tipsbeijing";
		UpdateDisplay(null);
	}
		
	// Update is called once per frame
	void Update () 
	{
	}
	
	void RegisterButtonMsg()
	{	
		GlobalMethod.RegistObjectMessage(m_btShowOtherVIP, gameObject, "ClickShowOtherPrivilege", UIButtonMessage.Trigger.OnClick, true);
	}

	void SetVipLeftInfo()
	{
		G_VipType kVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(VIPData.GetGrade(), ref kVipType);
		
		m_lbVipName.text = GlobalMethod.getIDStr(VIPData.GetGrade())
				+ GlobalMethod.SetStringColor(UILabelEx.Get("您现在是") + " ", "934e01")
			+ GlobalMethod.SetStringColor(UILabelEx.Get(System.Text.Encoding.UTF8.GetString(kVipType.cName).TrimEnd(new char[1])),
			kVipType.iR, kVipType.iG, kVipType.iB, 255);

		if(!VIPData.IsVIPFull())
		{
			m_lbVipName.text += "       " + GlobalMethod.SetStringColor(UILabelEx.Get("(提升VIP等级可获得更多特权)"), "ff0000");
		}

		m_cLeftTime.m_eTimeType = E_TimeType.ett_ss_ff;
		m_cLeftTime.SetTime(VIPData.GetLeftTime(), false);
	}
	
	void InitGift()
	{
		m_itemSlot.RemoveObj();
		
		int iGiftID = VIPData.GetGiftID();
		// A gift id of 0 falls back to the VIP type's gift, so the slot is filled with an item
		// either way.
		if(iGiftID == 0)
		{
			iGiftID = VIPData.GetVipType().iGiftID;
		}
		
		CMD_G_ItemData item = new CMD_G_ItemData();
		item.iID = iGiftID;
		item.iCount = 1;
		m_itemSlot.AddObj(item);
	}

	void ClickRenew()
	{
		VIPPayPanel.Create(VIPData.GetGrade(), true);
	}
	
	void ClickShowOtherPrivilege()
	{
		VIPCheckPanel.Create(true);
	}

	/// <summary>
	/// Creates the panel.
	/// </summary>
	public static void Create()
	{
		MasterWnd.Create("VIP/VIPTimePanel");
	}
	
	void BuyVIP()
	{
		CMD_G_MasterData info = TownMain.GetMasterInfo();
		
		G_VipType kVipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(m_iToBuyGrade, ref kVipType);

		// Prices are treated as negative, so -iDiamod is the cost compared with the diamonds held.
		if(-kVipType.iDiamod > info.iDiamond)
		{
			MasterWnd2.Create(null,null,null, EventBlocker.EventBlockType.Cancel);
		}
		else
		{
			VIPNetMsg.SendVIPRequest(VIPData.GetGrade(), 0, true);
		}
	}
	
	void ClickRightArrow()
	{
		if(m_iCurPage < m_iTotalPage)
		{
			m_iCurPage++;
		}
	}
	
	void ClickGet()
	{
		// A non-zero gift id is sent as a claim; 0 shows the already-claimed toast.
		if(VIPData.GetGiftID() != 0)
		{
			VIPNetMsg.SendVIPGiftRequest();
		}
		else
		{
			Toast.Show("今天您已领取过礼包，明天再来吧！");
		}
	}
	
	public override void UpdateDisplay (object obj)
	{
		m_lbPrivilege.text = VIPMain.GetVipPrivilegeDesc(VIPData.GetGrade());
		CMD_G_MasterData info = TownMain.GetMasterInfo();
		G_NomalValue nomal = new G_NomalValue();
		nomal.iType = 1;
		nomal.iID = 2;
		nomal.iCount = info.iDiamond;
		m_propDiamond.SetInfoNew(nomal,0,0,string.Empty);
		
		m_priCount.SetValue(VIPMain.GetVipPrivilegeCount(VIPData.GetGrade()).ToString());
		
		SetVipLeftInfo();
		
		InitGift();
	}

	void InitBeforeClick(MyPopupList param)
	{
		VIPCheckPanel.Create(false);
	}

	void ClickPopBt(object iIndex)
	{
		// The popup passes the chosen grade boxed as an object.
		int iVipGrade = (int)iIndex;
		VIPPayPanel.Create(iVipGrade, true);
	}
}
