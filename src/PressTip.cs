// 按住时显示完整文字，几秒后消失
public static class PressTip
{
	public const string Prefab = "DynamicPrefabs/UIUnit/PressTip";

	public static void Show(string text)
	{
		// The prefab needs a Toast with lbText, which Toast.Show fills.
		Toast.Show(text, null, Prefab);
	}
}
