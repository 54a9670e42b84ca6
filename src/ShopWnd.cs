/*
 * Fills the shop with one slot per goods row whose iMarket equals this window's Type, mall-table
 * rows first and black-market rows after; each slot carries an item entry with that id, a count
 * and the type as iIndex.
 */
using System.Collections;
using UnityEngine;

// 商店窗口：列出该类型的商品
public class ShopWnd : MasterWnd
{
	// 即商品数据的 iIndex
	public enum ShopType
	{
		/// <summary>
		/// These values are compared with iMarket in the goods tables, so their order matters.
		/// </summary>
		None,
		Normal,
		Mall,
		Black,
		BlackOther,
		Personal,
	}

	public ShopType Type;

	protected override IEnumerator InitDisplay()
	{
		foreach (G_MarketMallGoods g in ScriptInfo.Table<G_MarketMallGoods>())
			if (g.iMarket == (int)Type)
				AddSlot(g.iGoodsID, g.iGoodsID, 1);
		// 黑市格子以商品序号命名
		foreach (G_MarketBlackGoods g in ScriptInfo.Table<G_MarketBlackGoods>())
			if (g.iMarket == (int)Type)
				AddSlot(g.iID, g.iGoodsID, g.iOnceNum);
		yield break;
	}

	void AddSlot(int name, int id, int count)
	{
		ShopSlot slot = AddSlot<ShopSlot>(ShopSlot.Prefab, ShopSlot.Width, ShopSlot.Height);
		slot.name = name.ToString();
		slot.AddObj(new CMD_G_ItemData { iID = id, iCount = count, iIndex = (int)Type });
	}
}
