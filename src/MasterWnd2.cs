/*
 * Keeps one secondary window: opening another destroys the previous one and builds the new prefab
 * from DynamicPrefabs. An EventBlocker child with a 9999 by 9999 collider and the given type is
 * added under it. The short overload uses no param, no callback and the Cancel type.
 */
using UnityEngine;

// 二级窗口：开在主窗口之上，同一时间只开一个
public static class MasterWnd2
{
	public static GameObject Wnd;

	public static GameObject Create(string name)
	{
		return Create(name, null, null, EventBlocker.EventBlockType.Cancel);
	}

	// 窗口下加一个 type 类型的遮挡
	public static GameObject Create(string name, object param, AssetBundleLoader.DelegateAdded onFinish, EventBlocker.EventBlockType type)
	{
		if (Wnd != null)
			Object.Destroy(Wnd);
		Wnd = AssetBundleLoader.AddChild(null, "DynamicPrefabs/" + name, param, onFinish);
		GameObject blocker = new GameObject("EventBlocker");
		blocker.transform.SetParent(Wnd.transform, false);
		blocker.AddComponent<BoxCollider>().size = new Vector3(9999, 9999, 0);
		blocker.AddComponent<EventBlocker>().type = type;
		return Wnd;
	}
}
