// 宝石镶嵌窗口
public class MasterEmbed : MasterWnd
{
	// 其它孔已镶嵌同种宝石时返回false
	public bool CheckEmbedType(int id, int slotIndex)
	{
		// Scans every GemSlot under the window, ignoring empty slots and the slot being filled.
		foreach (GemSlot slot in GetComponentsInChildren<GemSlot>())
			if (slot.slotIndex != slotIndex && slot.Obj != null && slot.Obj.Data.iID == id)
				return false;
		return true;
	}
}
