/// <summary>
/// Derives pack figures from the master's item table: free slots out of Capcity, the summed pack
/// quantity of one item ID, and free slots among the first max.
/// </summary>
public enum ENUM_EQUIPPOS
{
	PACK = 0,
	EQUIP = 1,
}

// 主角的物品
public static class MasterItem
{
	public static int Capcity = 60;

	public static int CalcEmptySlot(int pos)
	{
		int used = 0;
		foreach (CMD_G_ItemData item in PlayerData.MyData.GetDict((int)DATA_ID_INDEX.ITEM).Values)
			if (item.iPos == pos)
				used++;
		// Only the PACK position has a capacity; any other pos reports 0 free.
		return pos == (int)ENUM_EQUIPPOS.PACK ? Capcity - used : 0;
	}

	public static int GetItemCount(int id)
	{
		int count = 0;
		foreach (CMD_G_ItemData item in PlayerData.MyData.GetDict((int)DATA_ID_INDEX.ITEM).Values)
			if (item.iPos == (int)ENUM_EQUIPPOS.PACK && item.iID == id)
				count += item.iCount;
		return count;
	}

	// 背包前 max 格中的空格数
	public static int SearchEmptySlot(int max)
	{
		// Reduces to max minus the used pack entries, so max 50 with 45 used gives 5.
		return max - Capcity + CalcEmptySlot((int)ENUM_EQUIPPOS.PACK);
	}
}
