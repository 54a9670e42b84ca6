using UnityEngine;

// 二级窗口：开在主窗口之上，同一时间只开一个
public static class MasterWnd2
{
	public static GameObject Wnd;

	public static GameObject Create(string name)
	{
		if (Wnd != null)
			Object.Destroy(Wnd);
		Wnd = AssetBundleLoader.AddChild(null, "DynamicPrefabs/" + name, null, null);
		return Wnd;
	}
}
