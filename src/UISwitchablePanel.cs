/*
 * Turns one page on release after a drag of at least 50: page 0 of 3 with dragX -60 becomes page
 * 1, and dragX resets every time.
 */
using UnityEngine;

// 分页的面板：内容横向拖过 50 后松开即翻页
public class UISwitchablePanel : MonoBehaviour
{
	public int page;
	public int pageCount = 1;
	public float dragX;

	public void Release()
	{
		if (Mathf.Abs(dragX) >= 50)
			page = Mathf.Clamp(page + (dragX < 0 ? 1 : -1), 0, pageCount - 1);
		dragX = 0;
	}
}
