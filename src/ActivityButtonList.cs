// 活动按钮列表
public static class ActivityButtonList
{
	public static bool mShowButtons;

	public static void ForcusHideButtons()
	{
		// Only the flag is cleared; no object is shown or hidden.
		mShowButtons = false;
	}
}
