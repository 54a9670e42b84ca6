// 副本消息
public static class DuplicateMessage
{
	// 从副本返回时重新打开副本窗口
	public static bool m_ReOpen;
}
