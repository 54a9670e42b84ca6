// 查找玩家窗口：按类型加为好友或拉入黑名单
public static class WndFindFriend
{
	public static SocialType mType;

	public static void Show(SocialType type)
	{
		// The type is kept in mType and also passed as the window's param.
		mType = type;
		AssetBundleLoader.AddChild(null, "DynamicPrefabs/Social/WndFindFriend", type, null);
	}
}
