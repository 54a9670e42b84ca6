using System.Collections.Generic;

// 文本
public static class GSTR
{
	/// <summary>
	/// Keyed by MasterData.RspResult values cast to int.
	/// </summary>
	public static Dictionary<int, string> dictErrorInfo = new Dictionary<int, string>
	{
		{ (int)MasterData.RspResult.PacketIsFull, "背包已满" },
	};
}
