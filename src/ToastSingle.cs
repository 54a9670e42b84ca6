/*
 * Destroys the tracked toast, if still alive, before showing a new one; bError turns the new one
 * red.
 */
using UnityEngine;

// 单条提示：新的提示替换旧的
public static class ToastSingle
{
	static Toast mToast;

	public static void Show(string text, bool bError)
	{
		if (mToast != null)
			Object.Destroy(mToast.gameObject);
		mToast = Toast.Show(text);
		if (bError)
			mToast.lbText.color = Color.red;
	}
}
