// 礼包购买窗口（不在本代码中：占位），参数为活动类型
public static class BuyGiftBagPanel
{
	public static void Create(int type)
	{
		// The activity type goes to the new window as its Ready parameter.
		AssetBundleLoader.AddChild(null, "DynamicPrefabs/Activity/BuyGiftBagPanel", type, null);
	}
}
