// 聊天：当前频道与私聊对象
public static class MasterChat
{
	public static ChatChannelType mChannel;
	public static string mTargetName;

	/// <summary>
	/// Sets the channel and the target together, and a later call replaces both.
	/// </summary>
	public static void SetChatType(ChatChannelType channel, string name)
	{
		mChannel = channel;
		mTargetName = name;
	}
}
