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
		// Any stored OTHERTOWNINFO record means another player's town; no record means the own
		// town.
		return PlayerData.GlobalData[(int)DATA_ID_INDEX.OTHERTOWNINFO] == null ? TownType.Own : TownType.Other;
	}

	// 建筑类型在该位置用的图集
	public static void GetBuildingAtlas(int iType, int iPostion, CallBackFun onFinish)
	{
		// Type 3 at position 1 loads "DynamicPrefabs/Icon/Building3_1"; the sprite argument is
		// dropped and the atlas passed on.
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/Building" + iType + "_" + iPostion, null, (UIAtlas atlas, UISprite sp) => onFinish(atlas));
	}
}
