// 主界面好友按钮的类型
public enum E_FriendBT
{
	/// <summary>
	/// FriendButtonList.Start creates one button for each value from 1 to 3.
	/// </summary>
	E_FriendBT_FRIEND = 1,
	E_FriendBT_VISIT = 2,
	E_FriendBT_RECORD = 3,
}
