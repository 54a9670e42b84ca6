/*
 * Shared social lists keyed by uint; WndInvite casts every value in mFriends and mClan to
 * CMD_G_FriendData, so entries there must be that type.
 */
using System.Collections.Generic;

// 好友、黑名单、好友请求、公会成员
public static class SocialData
{
	public static Dictionary<uint, object> mFriends = new Dictionary<uint, object>();
	public static Dictionary<uint, object> mBlacklist = new Dictionary<uint, object>();
	public static Dictionary<uint, object> mFriendsRequest = new Dictionary<uint, object>();
	public static Dictionary<uint, object> mClan = new Dictionary<uint, object>();
}
