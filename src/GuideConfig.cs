// 引导配置
public static class GuideConfig
{
	public static bool mTotemImageGuide;

	// 开始图腾功能的引导
	public static void GuideTotemImage()
	{
		// Sets the flag and nothing else.
		mTotemImageGuide = true;
	}
}
