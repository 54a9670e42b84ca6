// 首充礼包窗口（不在本代码中：占位）
public static class FirstChargePanel
{
	public static void Create()
	{
		// Built at the scene root with no Ready parameter or callback.
		AssetBundleLoader.AddChild(null, "DynamicPrefabs/Activity/FirstChargePanel", null, null);
	}
}
