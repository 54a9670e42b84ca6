/*
 * Popup listing one VIPItem per grade from the first grade-list row; the bool given to Create sets
 * the mode, and clicking an item opens the privileges panel or the pay panel for that grade, then
 * closes this popup.
 */
using UnityEngine;

// 选择VIP等级：查看特权，或选择续费的等级
public class VIPCheckPanel : PopupWnd
{
	public GameObject m_vipItemList;

	bool m_bPrivilege;

	public static void Create(bool bPrivilege)
	{
		PopupWnd.Create("DynamicPrefabs/VIP/VIPCheckPanel", bPrivilege, true);
	}

	protected override void Init(object param)
	{
		m_bPrivilege = (bool)param;
		G_VipGradeList kList = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref kList);
		for (int i = 0; i < kList.iGradeNum; ++i)
		{
			VIPItem.CreateItem(m_vipItemList, kList.iGradeList[i], (GameObject go) =>
			{
				GlobalMethod.RegistObjectMessage(go, gameObject, "ClickVIPItem", UIButtonMessage.Trigger.OnClick, true);
			});
		}
		m_vipItemList.GetComponent<MyGrid>().SetUpdate();
	}

	void ClickVIPItem(GameObject go)
	{
		int iVipGrade = go.GetComponent<VIPItem>().GetVipGrade();
		if (m_bPrivilege)
			VIPPrivilegesPanel.Open(iVipGrade);
		else
			VIPPayPanel.Create(iVipGrade, true);
		OnClose();
	}
}
