// 技能窗口
public class MasterSkill : MasterWnd
{
}
