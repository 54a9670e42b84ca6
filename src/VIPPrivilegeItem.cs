/*
 * One entry in the VIP privilege list: CreateItem loads the prefab with the privilege id as
 * parameter, Ready names the object after it, InitItem fills icon and description, and OnPress
 * shows the full description as a tip.
 */
using UnityEngine;

public class VIPPrivilegeItem : MonoBehaviour 
{
	const int ICON_SIZE = 60;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	void Ready(object param)
	{
		int iPrivilegeID = (int)param;
		
		gameObject.name = "Privilege" + iPrivilegeID;
		
		InitItem(iPrivilegeID);
	}
	
	public static void CreateItem(GameObject go, int iPrivilegeID, AssetBundleLoader.DelegateAdded onFinish)
	{
		AssetBundleLoader.AddChild(go, "DynamicPrefabs/VIP/VIPPrivilegeItem", iPrivilegeID, onFinish);
	}

	public UISprite m_spIcon;
	public UILabel m_lbDesc;

	int m_iPrivilegeID;
	void InitItem(int iPrivilegeID)
	{
		m_iPrivilegeID = iPrivilegeID;
		
		G_VipPrivilege kVipPrivilege = new G_VipPrivilege();
		ScriptInfo.GetVipPrivilege(iPrivilegeID, ref kVipPrivilege);

		E_VIP_Define ePrivilegeType = (E_VIP_Define)kVipPrivilege.iPriType;
		int iBuildingID;
		switch(ePrivilegeType)
		{
		case E_VIP_Define.VIP_PRIVILEGE_BUILD:
			// For building privileges fPriProperty holds the building id; the atlas arrives
			// through the callback, so it may be set after InitItem returns.
			iBuildingID = (int)kVipPrivilege.fPriProperty;
			BuildingManager.GetBuildingAtlas(BuildingDataInfo.GetBuildingType(iBuildingID),
			                                 (int)E_PictureUIPostion.E_PictureUIPostion_BUILDING_ICON_S,
				new CallBackFun((object atlas) =>
			                {
					m_spIcon.atlas = (UIAtlas)atlas;
				}));
			break;
		}

		GlobalMethod.AdjustIconSize(m_spIcon, ICON_SIZE, ICON_SIZE);
		
		m_lbDesc.text = GlobalMethod.getIDStr(iPrivilegeID) +  Converter.RealTrim(kVipPrivilege.cPrides);
		// The collider lets the item receive OnPress.
		NGUITools.AddWidgetCollider(gameObject);
	}

	void OnPress(bool pressed)
	{
		// Only the press-down shows the tip, looking the privilege up again by the stored id.
		if(pressed)
		{
			G_VipPrivilege kVipPrivilege = new G_VipPrivilege();
			ScriptInfo.GetVipPrivilege(m_iPrivilegeID, ref kVipPrivilege);
			
			PressTip.Show(Converter.RealTrim(kVipPrivilege.cPrides));
		}
	}
}
