// 社交列表的类型：也是社交窗口标签的顺序
public enum SocialType
{
	Friend = 0,
	BlackList = 1,
	FriendRequest = 2,
	Team = 3,
	/// <summary>
	/// WndInvite lists InviteFriend rows before InviteClan rows, taken from mFriends and mClan.
	/// </summary>
	InviteFriend = 22,	// 组队邀请：好友
	InviteClan = 23,	// 组队邀请：公会成员
}
