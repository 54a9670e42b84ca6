// 文本
public static class GSTR
{
	public static XMap<int, string> dictErrorInfo = new XMap<int, string>
	{
		{ (int)MasterData.RspResult.PacketIsFull, "背包已满" },
	};
}
