// 活动窗口（不在本代码中：占位）
public static class ActivitiesMainPanel
{
	public static void Create()
	{
		// Built at the scene root with no parent, Ready parameter or callback.
		AssetBundleLoader.AddChild(null, "DynamicPrefabs/Activity/ActivitiesMainPanel", null, null);
	}
}
