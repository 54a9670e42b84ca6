// 在线礼包提示窗口
public class OnlineGiftBagTip : MasterWnd
{
}
