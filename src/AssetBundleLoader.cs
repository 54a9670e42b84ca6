/*
 * Builds prefabs from the Prefabs table and hands out empty atlases, all synchronously. AddChild
 * places, activates and sends Ready to the new object, then calls onFinish, all before it returns;
 * LoadAtlas keeps one atlas per path and reuses it on later calls.
 */
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 资源加载：预制体来自 Prefabs 表，同步完成
/////////////////////////////////////////////////////
public static class AssetBundleLoader
{
	public delegate void DelegateAdded(GameObject go);
	public delegate void DelegateAtlas(UIAtlas atlas, UISprite sp);

	static readonly Dictionary<string, UIAtlas> dictAtlas = new Dictionary<string, UIAtlas>();

	// 在 parent 下实例化预制体，向它发送 Ready(param)，再回调 onFinish
	public static GameObject AddChild(GameObject parent, string path, object param, DelegateAdded onFinish)
	{
		GameObject go = Prefabs.Build(path);
		// A null parent leaves the object at the scene root.
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		go.SetActive(true);
		// DontRequireReceiver lets prefabs with no Ready method be built without an error.
		go.SendMessage("Ready", param, SendMessageOptions.DontRequireReceiver);
		if (onFinish != null)
			onFinish(go);
		return go;
	}

	public static GameObject AddChild(string path, GameObject parent)
	{
		return AddChild(parent, path, null, null);
	}

	// 预先载入预制体：表中的预制体随时可用，直接回调
	public static void LoadPrefab(string path, System.Action onFinish)
	{
		// The callback runs before LoadPrefab returns.
		onFinish();
	}

	// 图集是美术资源：按路径给一个空图集
	public static void LoadAtlas(string path, UISprite sp, DelegateAtlas onFinish)
	{
		UIAtlas atlas;
		// The null check also catches an atlas whose object was destroyed, which is then built
		// again.
		if (!dictAtlas.TryGetValue(path, out atlas) || atlas == null)
		{
			GameObject go = new GameObject(path);
			go.SetActive(false);
			dictAtlas[path] = atlas = go.AddComponent<UIAtlas>();
		}
		if (sp != null)
			sp.atlas = atlas;
		if (onFinish != null)
			onFinish(atlas, sp);
	}
}
