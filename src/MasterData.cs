// 主角数据
public static class MasterData
{
	// 主角数据已收到
	public static bool IsReady
	{
		get { return PlayerData.MyData[(int)DATA_ID_INDEX.ME] != null; }
	}
}
