public static class DataManager
{
	// 不与 DATA_ID_INDEX 重复
	public enum DataIndex
	{
		INDEX_MarketPersonalInfo = 40,
	}
}
