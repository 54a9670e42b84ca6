/*
 * One row of a social list: Create fills name, type and data and rebuilds the row's action
 * buttons. OnClick deselects the row held in static mSelectUserList before selecting this one, and
 * CompareTo orders rows by their vertical position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 社交列表的一行
/////////////////////////////////////////////////////
public class UserList : Unit, IComparable<UserList>
{
	public static UserList mSelectUserList;

	public UILabel mLbName;
	public GameObject mSelect;
	public GameObject mButtons;

	[HideInInspector]
	public SocialType mType;

	[HideInInspector]
	public CMD_G_FriendData mUserData;

	// 每个按钮点击时调用本行的同名处理函数 funcNames[i]，显示 buttonNames[i]
	public virtual void Create(SocialType type, CMD_G_FriendData friendData, bool bLine = true, List<string> funcNameList = null, List<string> buttonNameList = null)
	{
		mType = type;
		mUserData = friendData;
		mLbName.text = friendData.cF_NickName;
		// 离线显示为灰色
		mLbName.color = bLine ? Color.white : Color.grey;
		GlobalMethod.DestroyChildren(mButtons.transform);
		// Buttons sit 90 apart on x; buttonNameList must be at least as long as funcNameList.
		for (int i = 0; funcNameList != null && i < funcNameList.Count; i++)
		{
			GameObject bt = NGUITools.AddChild(mButtons);
			bt.name = funcNameList[i];
			bt.transform.localPosition = new Vector3(i * 90f, 0f, 0f);
			bt.AddComponent<BoxCollider>().size = new Vector3(80f, 40f, 0f);
			NGUITools.AddChild<UILabel>(bt).text = buttonNameList[i];
			// Clicking button i sends funcNameList[i] as a message to this row's GameObject.
			GlobalMethod.RegistObjectMessage(bt, gameObject, funcNameList[i], UIButtonMessage.Trigger.OnClick);
		}
	}

	public void Toggle(bool bSelect)
	{
		mSelect.SetActive(bSelect);
		mSelectUserList = bSelect ? this : null;
	}

	void OnClick()
	{
		if (mSelectUserList != null)
			mSelectUserList.Toggle(false);
		Toggle(true);
	}

	// 按列表中的位置排序：从上到下
	public int CompareTo(UserList other)
	{
		// The reversed comparison sorts higher y first: this at -25 and other at -78 gives -1, so
		// this comes first.
		return other.cachedTransform.localPosition.y.CompareTo(cachedTransform.localPosition.y);
	}
}
