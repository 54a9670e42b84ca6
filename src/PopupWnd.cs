/*
 * Creates the popup from path and calls Init with param. When bOpen is set it then plays the open
 * effect: the scale snaps to 0.1 and tweens to full over 0.2 seconds. OnClose destroys the popup.
 */
using UnityEngine;

// 弹出窗口：由预制体创建后调用 Init(param)
public class PopupWnd : MonoBehaviour
{
	// bOpen 为真时立即播放打开效果，否则由 Init 自己调用 OnOpen
	public static PopupWnd Create(string path, object param, bool bOpen)
	{
		PopupWnd wnd = AssetBundleLoader.AddChild(null, path, null, null).GetComponent<PopupWnd>();
		wnd.Init(param);
		if (bOpen)
			wnd.OnOpen();
		return wnd;
	}

	protected virtual void Init(object param)
	{
	}

	// 打开效果：从小放大
	protected void OnOpen()
	{
		transform.localScale = Vector3.one * 0.1f;
		TweenScale.Begin(gameObject, 0.2f, Vector3.one);
	}

	public void OnClose()
	{
		Destroy(gameObject);
	}
}
