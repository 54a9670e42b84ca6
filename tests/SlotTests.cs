using System.Linq;
using UnityEngine;
using Xunit;

public class SlotTests : TownTest
{
	static readonly Color Green = NGUIMath.HexToColor(0x0E7300FFu);

	static T Wnd<T>(string name) where T : MasterWnd
	{
		T wnd = new GameObject(name).AddComponent<T>();
		MasterWnd.Wnd = wnd;
		return wnd;
	}

	static T Slot<T>(GameObject parent, string prefab, string name) where T : BaseSlot
	{
		GameObject go = AssetBundleLoader.AddChild(parent, prefab, null, null);
		go.name = name;
		return go.GetComponent<T>();
	}

	static ShopSlot Goods(int id, int count, ShopWnd.ShopType index)
	{
		ShopSlot slot = Slot<ShopSlot>(((ShopWnd)MasterWnd.Wnd).goList, ShopSlot.Prefab, id.ToString());
		slot.AddObj(new CMD_G_ItemData { iID = id, iCount = count, iIndex = (int)index });
		return slot;
	}

	static SiftSlot Bag(GameObject wnd, int id, int count)
	{
		SiftSlot slot = Slot<SiftSlot>(wnd, "DynamicPrefabs/UIUnit/SiftSlot", "Bag" + id);
		slot.AddObj(new CMD_G_ItemData { iID = id, iCount = count });
		return slot;
	}

	static string Tip(string name)
	{
		return Find("Temp/" + name + "/Label").GetComponent<UILabel>().text;
	}

	[Fact]
	public void ShopSlotShowsPriceMarkAndWhatThePlayerCanPay()
	{
		Host.StartTown();
		Host.Click("Town/PanelUI/Button - Mall");
		ShopSlot mall = Get<ShopSlot>("WndMall/List/3001");
		Assert.Equal(("[00ff00]力量药水[-]", "10", "ico_zuanshi", "bt_lv"), (mall.lbName.text, mall.lbPrice.text, mall.icoMoney.spriteName, mall.btnBuy.target.spriteName));
		Assert.Equal(Green, mall.lbPrice.color);
		ShopSlot dear = Get<ShopSlot>("WndMall/List/4001");
		Assert.Equal((Color.red, "bt_hui"), (dear.lbPrice.color, dear.btnBuy.target.spriteName));

		// Normal goods: paid in stones the bag lacks; an unknown activity status is kept negated.
		ShopSlot stone = Goods(4001, 1, ShopWnd.ShopType.Normal);
		Assert.Equal(("2", "ico_3201", Color.red), (stone.lbPrice.text, stone.icoMoney.spriteName, stone.lbPrice.color));
		Assert.Equal(-9, Goods(3002, 1, ShopWnd.ShopType.Normal).goodStat);
		Assert.False(Find("WndMall/List/3002/GOMark").activeSelf);
		Assert.Equal("已售完", Goods(3001, 0, ShopWnd.ShopType.Normal).transform.Find("GOMark/Label").GetComponent<UILabel>().text);

		// Personal goods: the now-price in tenths of the old one.
		PlayerData.MyData[(int)DataManager.DataIndex.INDEX_MarketPersonalInfo, 3101] = new CMD_G_MarketPersonalInfo { iGoodsID = 3101, iType = 2, iNum = -50, iNowNum = -30 };
		ShopSlot personal = Goods(3101, 1, ShopWnd.ShopType.Personal);
		Assert.Equal(("6折", "30", "50", Green), (Text("WndMall/List/3101/GOMark/Label"), personal.lbNowPrice.text, personal.lbPrice.text, personal.lbNowPrice.color));

		// Black market: the price of the whole lot.
		MainUI.UnlockFunc(MainUI.FUNC.ProfiteerModel);
		Assert.Equal(("60", "2"), (Text("WndBlack/List/1/lbPrice"), Text("WndBlack/List/1/Item/Count")));
		Assert.Equal("5000", Text("WndBlack/List/2/lbPrice"));
	}

	[Fact]
	public void BuyingConfirmsOrAsksTheAmountThenSends()
	{
		Host.StartTown();
		Host.Click("Town/PanelUI/Button - Mall");
		Host.Click("WndMall/List/3001/btnBuy");
		Assert.Equal("是否要购买[00ff00]力量药水[-]", Text("MessageBox/Text"));
		Host.Click("MessageBox/Button - OK");
		Host.Click("WndMall/List/3002/btnBuy");
		Host.Click("BuyDialog/Button - Add");
		Assert.Equal("40", Text("BuyDialog/lbPrice"));
		Host.Click("BuyDialog/Button - OK");

		MainUI.UnlockFunc(MainUI.FUNC.ProfiteerModel);
		Host.Click("WndBlack/List/1/btnBuy");
		Assert.Equal("是否要消耗30钻石购买 [0096ff]蓝宝石[-] X 2", Text("MessageBox/Text"));
		Host.Click("MessageBox/Button - OK");
		Host.Click("WndBlack/List/2/btnBuy");	// gold: no question

		var sent = Server.WaitFor(4).Select(m => (m.Main, m.Sub, string.Join(",", Enumerable.Range(0, 3).Select(i => System.BitConverter.ToInt32(m.Payload, i * 4)))));
		Assert.Equal(new[] { "3001,1,2", "3002,2,2", "1,2,3", "2,5,3" }.Select(p => (CMD_GAME.MAIN_G_MARKET, CMD_GAME.SUB_G_BUY_GOODS, p)), sent);
	}

	[Fact]
	public void BuyingStopsWhenSoldOutOrShort()
	{
		Host.StartTown();
		Host.Click("Town/PanelUI/Button - Mall");
		UICamera.Click(Find("WndMall/List/4001/btnBuy"));
		Host.Click("MessageBox/Button - OK");
		Assert.Equal("缺少 80 钻石，是否前往充值？", Text("MessageBox/Text"));
		Host.Click("MessageBox/Button - OK");
		Assert.Equal("WndCharge", MasterWnd.Wnd.name);

		ShopWnd shop = (ShopWnd)MasterWnd.Create("WndMall");
		SetMe(me => { me.iGold = 100; return me; });
		UICamera.Click(Goods(3001, 1, ShopWnd.ShopType.Normal).btnBuy.gameObject);
		Assert.Equal("缺少 400 金币", LastToast());
		Goods(4001, 1, ShopWnd.ShopType.Normal).SendMessage("SendBuyGood", 1);
		Assert.Equal("缺少 2 强化石", LastToast());
		GameObject soldOut = Goods(3002, 0, ShopWnd.ShopType.Mall).btnBuy.gameObject;
		UICamera.Click(soldOut);
		Assert.Equal("该道具已售罄", LastToast());
		shop.Type = ShopWnd.ShopType.Personal;
		UICamera.Click(soldOut);
		Assert.Equal("您的角色已购买完该道具，终身无法再购买该限购道具。", LastToast());
		Assert.Empty(Server.WaitFor(1, 300));
	}

	[Fact]
	public void BagItemShowsTipAndLongPressCopiesItIntoInheritSlot()
	{
		Host.StartTown();
		GameObject wnd = Wnd<MasterInherit>("WndInherit").gameObject;
		InheritSlot inherit = Slot<InheritSlot>(wnd, "DynamicPrefabs/UIUnit/InheritSlot", "Inherit");
		inherit.AddObj(new CMD_G_ItemData { iID = 3001, iCount = 1 });
		SiftSlot bag = Bag(wnd, 2001, 1);
		UICamera.Click(bag.gameObject);
		Assert.Equal("[c800ff]长剑[-] X 1", Tip("ItemTip"));
		Assert.Equal("wp_kuang_xz", bag.Back.spriteName);

		UICamera.Drag(bag.gameObject, inherit.gameObject);	// no long press: nothing moves
		Assert.Equal(3001, inherit.Obj.Data.iID);
		UICamera.Drag(bag.gameObject, inherit.gameObject, 1f);
		Assert.Equal(2001, inherit.Obj.Data.iID);
		Assert.Single(inherit.GetComponentsInChildren<Item>());
		Assert.Equal(2001, bag.Obj.Data.iID);
		Assert.Equal("[c800ff]长剑[-] X 1", Tip("ItemTip"));
	}

	[Fact]
	public void GemDropEmbedsOneUnlessRefused()
	{
		Host.StartTown();
		GameObject wnd = Wnd<MasterEmbed>("WndEmbed").gameObject;
		GemSlot[] gems = Enumerable.Range(0, 2).Select(i => Slot<GemSlot>(wnd, "DynamicPrefabs/UIUnit/GemSlot", "Gem" + i)).ToArray();
		gems[1].slotIndex = 1;
		gems[1].AddObj(new CMD_G_ItemData { iID = 4002, iCount = 1 });
		SiftSlot ruby = Bag(wnd, 4001, 3), sapphire = Bag(wnd, 4002, 1), sword = Bag(wnd, 2001, 1);

		UICamera.Drag(ruby.gameObject, gems[0].gameObject);
		Assert.Equal((4001, 1), (gems[0].Obj.Data.iID, gems[0].Obj.Data.iCount));
		Assert.Equal(("2", ruby.transform), (ruby.Obj.lbCount.text, ruby.Obj.transform.parent));
		GameServer.Message msg = Server.WaitFor(1).Single();
		Assert.Equal((CMD_GAME.MAIN_G_ITEM, CMD_GAME.SUB_G_EMBED_GEM), (msg.Main, msg.Sub));
		Assert.Equal(new CMD_G_ItemData { iID = 4001, iCount = 2, iIndex = 0 }, new CMD_G_ItemData { iID = System.BitConverter.ToInt32(msg.Payload, 0), iCount = System.BitConverter.ToInt32(msg.Payload, 4), iIndex = System.BitConverter.ToInt32(msg.Payload, 8) });

		UICamera.Drag(ruby.gameObject, gems[1].gameObject);
		Assert.Equal("同一种宝石只能镶嵌一颗", LastToast());
		UICamera.Drag(sapphire.gameObject, gems[1].gameObject);	// onto itself
		UICamera.Drag(sword.gameObject, gems[0].gameObject);	// not a gem
		UICamera.Drag(sword.gameObject, Find("Town/PanelUI/btnHide"));
		for (int i = 57; i < 60; i++)
			PlayerData.MyData[(int)DATA_ID_INDEX.ITEM, i + 1] = new CMD_G_ItemData { iID = 3001, iCount = 1, iIndex = i };
		gems[1].RemoveObj();
		UICamera.Drag(sapphire.gameObject, gems[0].gameObject);
		Assert.Equal("背包已满", LastToast());

		Assert.Equal(4001, gems[0].Obj.Data.iID);
		Assert.All(new[] { ruby, sapphire, sword }, s => Assert.Equal(s.transform, s.Obj.transform.parent));
		Assert.Single(Server.WaitFor(2, 300));
	}

	[Fact]
	public void SkillSlotsShowStateToggleAsOneAndShowTips()
	{
		Host.StartTown();
		MasterSkill wnd = Wnd<MasterSkill>("WndSkill");
		PlayerData.MyData[(int)DATA_ID_INDEX.SKILL, 101] = new CMD_G_SkillData { iID = 101, Used = 1 };
		PlayerData.MyData[(int)DATA_ID_INDEX.SKILL, 102] = new CMD_G_SkillData { iID = 102 };
		SkillSlot[] slots = new[] { 101, 102, 103 }.Select(id =>
		{
			SkillSlot s = Slot<SkillSlot>(wnd.gameObject, SkillSlot.Prefab, "S" + id);
			s.ckRoot = wnd.gameObject;
			s.AddObj(new CMD_G_SkillData { iID = id, Used = id == 102 ? 0 : 1 });
			return s;
		}).ToArray();
		Assert.Equal(new[] { SkillSlot.STAT.Used, SkillSlot.STAT.Idle, SkillSlot.STAT.Lock }, slots.Select(s => s.Stat));
		Assert.Equal(new[] { "jn_kuang_xz", "jn_kuang", "jn_kuang" }, slots.Select(s => s.Back.spriteName));
		Assert.Equal(new[] { true, false, true }, slots.Select(s => s.spLock.gameObject.activeSelf));
		Assert.Equal(Color.grey, slots[2].Obj.spIcon.color);

		UICamera.Click(slots[1].gameObject);
		Assert.Equal(new[] { false, true, false }, slots.Select(s => s.Selected));
		Assert.Equal("寒冰盾\n吸收300伤害", Tip("SkillTip"));
		Assert.NotNull(Find("WndSkill/S102/_UniqueAnimation"));
		UICamera.Click(slots[2].gameObject);	// locked: selected, not toggled
		EngineLoop.RunFrame();
		Assert.Null(Find("WndSkill/S102/_UniqueAnimation"));
		Assert.NotNull(Find("WndSkill/S103/_UniqueAnimation"));
		Assert.True(slots[1].Selected && !slots[2].Selected);

		Wnd<WndMasterInfo>("WndMasterInfo");
		UICamera.Click(slots[0].gameObject);
		Assert.Equal("烈焰斩\n150%火焰伤害", Tip("SkillTip"));
		Assert.False(slots[0].Selected);
	}
}
