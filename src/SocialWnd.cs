/*
 * Tracks the most recently created social window in a static field: Create instantiates the prefab
 * under DynamicPrefabs, sets its z and calls onFinish at once, Destroy removes it, and
 * UpdateDisplay<T> forwards only when the window's root carries a T.
 */
using UnityEngine;

/////////////////////////////////////////////////////
// 社交窗口：同一时间只开一个
/////////////////////////////////////////////////////
public class SocialWnd : MonoBehaviour
{
	static GameObject mWnd;

	// bClose 为真时先关闭已打开的社交窗口；z 是窗口的前后位置
	public static void Create(string path, bool bClose, float z = 0f, AssetBundleLoader.DelegateAdded onFinish = null)
	{
		// With bClose false an older window stays open but is no longer tracked.
		if (bClose)
			Destroy();
		mWnd = AssetBundleLoader.AddChild(null, "DynamicPrefabs/" + path, null, null);
		mWnd.transform.localPosition = new Vector3(0f, 0f, z);
		if (onFinish != null)
			onFinish(mWnd);
	}

	public static void Destroy()
	{
		if (mWnd != null)
			Object.Destroy(mWnd);
		mWnd = null;
	}

	// 刷新已打开的该类社交窗口
	public static void UpdateDisplay<T>(object obj) where T : SocialWnd
	{
		T wnd = mWnd != null ? mWnd.GetComponent<T>() : null;
		if (wnd != null)
			wnd.UpdateDisplay(obj);
	}

	public virtual void UpdateDisplay(object obj = null)
	{
	}
}
