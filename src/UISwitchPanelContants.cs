/*
 * Feeds horizontal drag distance to the panel and asks it to settle on release.
 */
using UnityEngine;

// 分页面板的内容
public class UISwitchPanelContants : MonoBehaviour
{
	public UISwitchablePanel switchablePanel;

	void OnDrag(Vector2 delta)
	{
		switchablePanel.dragX += delta.x;
	}

	void OnPress(bool pressed)
	{
		if (!pressed) switchablePanel.Release();
	}
}
