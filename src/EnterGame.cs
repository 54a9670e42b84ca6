// 登录进入游戏
public static class EnterGame
{
	public static bool LoginSuc;
	public static bool mIsFirstEntry;

	// 首次进入时开始新手引导
	public static void EnterGuide()
	{
		if (!mIsFirstEntry)
			return;
		// Cleared before the guide is built, so only the first call after Login creates it.
		mIsFirstEntry = false;
		AssetBundleLoader.AddChild(null, "DynamicPrefabs/Guide/GuideMain", null, null);
	}
}
