// 引导提示
public static class GuidePrompt
{
	public static bool mChecking;

	public static void StartCheckPrompt()
	{
		// Sets the flag; no check runs within this call.
		mChecking = true;
	}
}
