// 主城建筑
public static class BuildingManager
{
	public enum TownType
	{
		Own,
		Other,
	}

	// 拜访别人主城时为Other
	public static TownType GetTownType()
	{
		return PlayerData.GlobalData[(int)DATA_ID_INDEX.OTHERTOWNINFO] == null ? TownType.Own : TownType.Other;
	}
}
