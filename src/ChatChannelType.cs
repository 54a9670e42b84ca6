// 聊天频道
public enum ChatChannelType
{
	TEAM = 3,
}
