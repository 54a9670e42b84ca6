// 公告窗口（不在本代码中：占位）
public static class GameAnnouncementPanel
{
	public static void Create(bool bLogin)
	{
		// bLogin is boxed and sent to the window as its Ready parameter.
		AssetBundleLoader.AddChild(null, "DynamicPrefabs/Announcement/GameAnnouncementPanel", bLogin, null);
	}
}
