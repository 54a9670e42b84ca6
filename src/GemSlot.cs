// 镶嵌窗口里的宝石孔
public class GemSlot : ItemSlot
{
	/// <summary>
	/// Which hole of the inlay window this slot stands for.
	/// </summary>
	public int slotIndex;
}
