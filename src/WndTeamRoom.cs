// 组队房间窗口
public class WndTeamRoom : MasterWnd
{
}
