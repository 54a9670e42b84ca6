// 主角数据
public static class MasterData
{
	public enum ResType
	{
		MasterGold = 1,
		Item,
	}

	public enum RspResult
	{
		PacketIsFull = 12,
	}

	public struct LackRes
	{
		public int iType;
		public int iID;
		public int iCount;
	}

	// 都够时返回true；否则提示缺少的资源并返回false
	public static bool CalcLackResource(ref LackRes[] arr)
	{
		// Entries are checked in order and the loop stops at the first shortfall, so only one
		// missing resource is shown. An empty array returns true.
		foreach (LackRes res in arr)
		{
			bool gold = res.iType == (int)ResType.MasterGold;
			// The gold type is compared with the master's gold and every other type with the pack
			// count of item iID. For example, needing 10 with 7 held gives n = 3.
			int n = res.iCount - (gold ? TownMain.GetMasterInfo().iGold : MasterItem.GetItemCount(res.iID));
			if (n > 0)
			{
				Toast.Show(UILabelEx.Format("缺少 {0} {1}", n, gold ? "金币" : Converter.RealTrim(Item.GetBase(res.iID).szName)));
				return false;
			}
		}
		return true;
	}

	// 主角数据已收到
	public static bool IsReady
	{
		get { return PlayerData.MyData[(int)DATA_ID_INDEX.ME] != null; }
	}
}
