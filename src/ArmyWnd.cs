// 布阵窗口
public class ArmyWnd : MasterWnd
{
}
