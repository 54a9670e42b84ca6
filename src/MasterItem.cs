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
		return pos == (int)ENUM_EQUIPPOS.PACK ? Capcity - used : 0;
	}
}
