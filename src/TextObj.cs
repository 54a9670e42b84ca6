/*
 * Only the press, not the release, shows the text through ToastSingle, replacing any earlier
 * toast.
 */
using UnityEngine;

// 说明文字：按下时提示
public class TextObj : MonoBehaviour
{
	public string text;

	void OnPress(bool pressed)
	{
		if (pressed)
			ToastSingle.Show(text, false);
	}
}
