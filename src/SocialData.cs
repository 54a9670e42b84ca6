// 好友、黑名单、好友请求、公会成员
public static class SocialData
{
	public static XMap<uint, object> mFriends = new XMap<uint, object>();
	public static XMap<uint, object> mBlacklist = new XMap<uint, object>();
	public static XMap<uint, object> mFriendsRequest = new XMap<uint, object>();
	public static XMap<uint, object> mClan = new XMap<uint, object>();
}
