// 组队邀请窗口：邀请进入的房间
public class WndInvite : MasterWnd
{
	public static int mRoomID;
	public static int mSceneID;
	public static int mDifficulty;
}
