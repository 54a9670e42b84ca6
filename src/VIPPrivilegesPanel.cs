/*
 * A popup listing the privileges of the given VIP grade: Init creates one item per privilege and
 * places each by page in its load callback, then registers the exit and right-arrow buttons.
 */
using UnityEngine;

public class VIPPrivilegesPanel : PopupWnd 
{
	public GameObject m_btExit;
	public GameObject m_PrivilegeList;
	public GameObject m_btRightArrow;

	int m_iTotalPage;
	int m_iItemWidth = 120;
	int m_iItemHeight = 120;
	int m_iItemRow = 1;
	int m_iItemColumn = 1;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	protected override void Init (object param)
	{
		int iCurGrade = (int)param;
		G_VipPriList kNewList = new G_VipPriList();
		ScriptInfo.GetVipPriList(iCurGrade, ref kNewList);	
		
		for(int i = 0; i < kNewList.iPriNum; ++i)
		{
			// A new page starts every row times column items; with the 1 by 1 defaults each item
			// is its own page.
			if(i % (m_iItemRow * m_iItemColumn) == 0)
			{
				m_iTotalPage ++;
			}
			// Copies taken so each callback keeps its own index and page instead of the shared
			// loop variable.
			int index = i, page = m_iTotalPage;
			VIPPrivilegeItem.CreateItem(m_PrivilegeList, kNewList.iPriList[i],
				(GameObject go) => 
				{
					 Vector3 pos = go.transform.localPosition;
					 // With width 120 and one row, index 3 on page 4 gets x = 0 + 120 * 3 = 360
					 // and y = 0.
					 pos.x = index % m_iItemRow * m_iItemWidth + m_iItemRow * m_iItemWidth * (page - 1);
					 pos.y = -((index - m_iItemRow * m_iItemColumn * (page - 1)) / m_iItemRow) * m_iItemHeight;
					 go.transform.localPosition = pos;
				});
		}
		
		OnOpen();
		GlobalMethod.RegistObjectMessage(m_btExit, gameObject, "ClickExit", UIButtonMessage.Trigger.OnClick, true);
		GlobalMethod.RegistObjectMessage(m_btRightArrow, gameObject, "ClickRightArrow", UIButtonMessage.Trigger.OnClick, true);
	}
	
	void ClickExit()
	{
		Destroy(gameObject);
		OnClose();
	}
	
	public static void Open(object param)
	{
		PopupWnd.Create("DynamicPrefabs/VIP/VIPPrivilegesPanel", param, false);
	}
	
	void ClickRightArrow()
	{
		m_PrivilegeList.GetComponent<MyGrid>().ToRight();
	}
}
