/*
 * A dynamically loaded social button whose type picks its object name, icon and click action.
 * Create passes the type as the loader parameter, Ready receives it and calls InitButton, which
 * stores it for OnClick. OnClick opens the social window or, once the player's grade reaches the
 * level in value range 4515, the visit or record window; OnSelect collapses the FriendButtonList
 * when focus moves elsewhere.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendButton : MonoBehaviour 
{
	/// <summary>
	/// Maps each button type to its sprite; InitButton indexes it directly, so a type missing here
	/// throws KeyNotFoundException.
	/// </summary>
	public static Dictionary<int, string> IconName = new Dictionary<int, string>()
	{
		{(int)E_FriendBT.E_FriendBT_FRIEND, "sys_12"},
		{(int)E_FriendBT.E_FriendBT_VISIT, "sys_38"},
		{(int)E_FriendBT.E_FriendBT_RECORD, "sys_39"},
	};

	public UISprite m_spIcon;

	int m_iType;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public static void Create(GameObject parent, int iType, AssetBundleLoader.DelegateAdded onFinish)
	{	
		AssetBundleLoader.AddChild(parent, "DynamicPrefabs/Visit/FriendButton", iType, onFinish);
	}

	void Ready(object param)
	{
		int iType = (int)param;
		switch(iType)
		{
			case (int)E_FriendBT.E_FriendBT_FRIEND:
				gameObject.name = "BtnFriend";
				break;
			case (int)E_FriendBT.E_FriendBT_VISIT:
				gameObject.name = "BtnVisit";
				break;
			case (int)E_FriendBT.E_FriendBT_RECORD:
				gameObject.name = "BtnVisitRecord";
				break;
			default:
				break;
		}
		InitButton(iType);
	}

	public void InitButton(int iType)
	{
		m_iType = iType;
		m_spIcon.spriteName = IconName[iType];
		m_spIcon.MakePixelPerfect();
	}

	void OnClick()
	{
		switch(m_iType)
		{
			case (int)E_FriendBT.E_FriendBT_FRIEND:

				// Pending friend requests open the request tab first.
				if(SocialData.mFriendsRequest.Count > 0)
				{
					WndSocial.Create(SocialType.FriendRequest);
				}
				else
				{
					WndSocial.Create(SocialType.Friend);
				}
				break;
			case (int)E_FriendBT.E_FriendBT_VISIT:
				G_ValueRange kSeekVisitRange = new G_ValueRange();
				ScriptInfo.GetValueRange(4515,ref kSeekVisitRange);
				// With fMaxVal 10, grade 9 shows the unlock toast with 10 and opens nothing.
				if(TownMain.GetMasterInfo().iGrade < kSeekVisitRange.fMaxVal)
				{
					Toast.Show(string.Format("功能{0}级后开启！",kSeekVisitRange.fMaxVal));
					return;
				}
				MasterWnd.CreateNew("Visit/VisitWnd");
				break;
			case (int)E_FriendBT.E_FriendBT_RECORD:
				
				G_ValueRange kSeekVisitRecordRange = new G_ValueRange();
				ScriptInfo.GetValueRange(4515,ref kSeekVisitRecordRange);
				if(TownMain.GetMasterInfo().iGrade < kSeekVisitRecordRange.fMaxVal)
				{
					Toast.Show(string.Format("功能{0}级后开启！",kSeekVisitRecordRange.fMaxVal));
					return;
				}
				MasterWnd.CreateNew("Visit/VisitRecordWnd");
				break;
			default:
				break;
		}
	}
	
	void OnSelect(bool bSelect)
	{
		if(!bSelect)
		{			
			BoxCollider c = UICamera.lastHit.collider as BoxCollider;
			if(c)
			{
				Transform t = c.transform;
				// Keeps the buttons open while an OnlineGiftBagTip window is current or the press
				// landed on the list, its drag item or a child of it; any other deselect,
				// including one with no BoxCollider hit, hides them.
				if (MasterWnd.Wnd is OnlineGiftBagTip
					|| t == FriendButtonList.GetInstance.m_objDragItem
					|| t.parent == FriendButtonList.GetInstance.m_objDragItem
                    || t == FriendButtonList.GetInstance.transform)
                {
                    return;
                }
			}

			FriendButtonList.ForcusHideButtons();
		}
	}
}
