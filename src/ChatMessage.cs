// 聊天消息
public static class ChatMessage
{
	// 好友或公会成员的名字，都不是时显示ID
	public static string GetUserName(uint userId)
	{
		object data;
		// Friends are checked before clan members, and both dictionaries must hold
		// CMD_G_FriendData or the cast throws.
		if (SocialData.mFriends.TryGetValue(userId, out data) || SocialData.mClan.TryGetValue(userId, out data))
			return ((CMD_G_FriendData)data).cF_NickName;
		return userId.ToString();
	}
}
