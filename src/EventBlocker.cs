/*
 * A Cancel blocker destroys its parent when clicked, so a click beside the window closes it.
 */
using UnityEngine;

// 窗口下面的全屏碰撞框，挡住后面的控件
public class EventBlocker : MonoBehaviour
{
	public enum EventBlockType
	{
		Cancel,		// 点击遮挡处关闭窗口
	}

	public EventBlockType type;

	void OnClick()
	{
		if (type == EventBlockType.Cancel)
			Destroy(transform.parent.gameObject);
	}
}
