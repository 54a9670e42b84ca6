// 装备继承窗口：背包物品复制拖入继承格
public class MasterInherit : MasterWnd
{
	// 卸下继承格里的物品：背包里的原物品一直在
	public static void PutItem(Item it)
	{
		// Asks the nearest BaseSlot on it or its parents to remove it.
		it.GetComponentInParent<BaseSlot>().RemoveObj(it);
	}
}
