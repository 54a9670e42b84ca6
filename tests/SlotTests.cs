/*
 * xUnit tests for slot widgets inside MasterWnd windows: shop slots in the mall, normal, personal
 * and black-market shops, bag slots in the inherit and embed windows, and skill slots. Goods
 * builds a shop slot from an item record in the current window's list, and AddToBag appends
 * records to the player's ITEM table. Each test then clicks or drags through UICamera or Host. It
 * checks labels, sprites and colours, the toast text, and the messages Server receives, whose
 * payloads are read as 32-bit ints.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotTests : TownTest
{
	/// <summary>
	/// The colour the asserts expect on prices the player can pay.
	/// </summary>
	static readonly Color Green = NGUIMath.HexToColor(0x0E7300FFu);

	/// <summary>
	/// Adds a new ShopSlot under the current window's goList and names it by item id, so paths such
	/// as List/3001 find it. It fills the slot from an item record whose iIndex carries the shop
	/// type.
	/// </summary>
	static ShopSlot Goods(int id, int count, ShopWnd.ShopType index)
	{
		GameObject go = AssetBundleLoader.AddChild(MasterWnd.Wnd.goList, ShopSlot.Prefab, null, null);
		go.name = id.ToString();
		go.GetComponent<ShopSlot>().AddObj(new CMD_G_ItemData { iID = id, iCount = count, iIndex = (int)index });
		return go.GetComponent<ShopSlot>();
	}

	// Bag items after the example's 57 potions: slots 57, 58...
	static void AddToBag(params int[] ids)
	{
		// Each id goes one key past the current count, so successive ids land on consecutive keys;
		// with 57 items, the first id is stored under key 58. Item 4001 comes as a stack of 3,
		// every other id as 1.
		foreach (int id in ids)
			PlayerData.MyData[(int)DATA_ID_INDEX.ITEM, PlayerData.MyData.GetDict((int)DATA_ID_INDEX.ITEM).Count + 1] = new CMD_G_ItemData { iID = id, iCount = id == 4001 ? 3 : 1 };
	}

	/// <summary>
	/// Reads the label of a tooltip opened under Temp, such as ItemTip or SkillTip.
	/// </summary>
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
		// The player is 80 diamonds short of 4001 (see BuyingStopsWhenSoldOutOrShort), so its
		// price is red and its button sprite changes.
		Assert.Equal((Color.red, "bt_hui"), (dear.lbPrice.color, dear.btnBuy.target.spriteName));

		// Normal goods: paid in stones the bag lacks; an unknown activity status is kept negated.
		ShopSlot stone = Goods(4001, 1, ShopWnd.ShopType.Normal);
		Assert.Equal(("2", "ico_3201", Color.red), (stone.lbPrice.text, stone.icoMoney.spriteName, stone.lbPrice.color));
		Assert.Equal(-9, Goods(3002, 1, ShopWnd.ShopType.Normal).goodStat);
		// With that negative status, GOMark stays hidden.
		Assert.False(Find("WndMall/List/3002/GOMark").activeSelf);
		// A count of 0 shows the sold-out text on the mark.
		Assert.Equal("已售完", Goods(3001, 0, ShopWnd.ShopType.Normal).transform.Find("GOMark/Label").GetComponent<UILabel>().text);

		// Personal goods: the now-price in tenths of the old one.
		PlayerData.MyData[(int)DataManager.DataIndex.INDEX_MarketPersonalInfo, 3101] = new CMD_G_MarketPersonalInfo { iGoodsID = 3101, iType = 2, iNum = -50, iNowNum = -30 };
		ShopSlot personal = Goods(3101, 1, ShopWnd.ShopType.Personal);
		Assert.Equal(("6折", "30", "50", Green), (Text("WndMall/List/3101/GOMark/Label"), personal.lbNowPrice.text, personal.lbPrice.text, personal.lbNowPrice.color));
		// Slots reused for a mall good show its price alone.
		foreach (ShopSlot reused in new[] { stone, personal })
			reused.AddObj(new CMD_G_ItemData { iID = 3001, iCount = 1, iIndex = (int)ShopWnd.ShopType.Mall });
		Assert.Equal(("10", "ico_zuanshi", false), (stone.lbPrice.text, stone.icoMoney.spriteName, personal.lbNowPrice.gameObject.activeSelf));

		// Black market: the price of the whole lot.
		MainUI.UnlockFunc(MainUI.FUNC.ProfiteerModel);
		// 60 is the whole lot: 30 diamonds each times 2, as the buy question in the next test
		// shows.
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
		// Add raises the count to 2, and the price shows 40 for the pair.
		Assert.Equal("40", Text("BuyDialog/lbPrice"));
		Host.Click("BuyDialog/Button - OK");

		MainUI.UnlockFunc(MainUI.FUNC.ProfiteerModel);
		Host.Click("WndBlack/List/1/btnBuy");
		Assert.Equal("是否要消耗30钻石购买 [0096ff]蓝宝石[-] X 2", Text("MessageBox/Text"));
		Host.Click("MessageBox/Button - OK");
		Host.Click("WndBlack/List/2/btnBuy");	// gold: no question

		// Takes four messages and joins the first three payload ints of each. Mall buys end in 2,
		// black-market lots in 3.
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

		// Kept as a ShopWnd so its Type can be switched before the last click.
		ShopWnd shop = (ShopWnd)MasterWnd.Create("WndMall");
		// With 100 gold, a shortfall of 400 means the normal 3001 costs 500 gold.
		SetMe(me => { me.iGold = 100; return me; });
		UICamera.Click(Goods(3001, 1, ShopWnd.ShopType.Normal).btnBuy.gameObject);
		Assert.Equal("缺少 400 金币", LastToast());
		// Sends SendBuyGood straight to the slot with a count of 1, without clicking the button.
		Goods(4001, 1, ShopWnd.ShopType.Normal).SendMessage("SendBuyGood", 1);
		Assert.Equal("缺少 2 强化石", LastToast());
		// A count of 0 makes this slot sold out. Which toast follows depends on the window's Type
		// at the moment of the click.
		GameObject soldOut = Goods(3002, 0, ShopWnd.ShopType.Mall).btnBuy.gameObject;
		UICamera.Click(soldOut);
		Assert.Equal("该道具已售罄", LastToast());
		shop.Type = ShopWnd.ShopType.Personal;
		UICamera.Click(soldOut);
		Assert.Equal("您的角色已购买完该道具，终身无法再购买该限购道具。", LastToast());
		// A short wait for one message returns nothing, so none of the refused buys was sent.
		Assert.Empty(Server.WaitFor(1, 300));
	}

	[Fact]
	public void BagItemShowsTipAndLongPressCopiesItIntoInheritSlot()
	{
		Host.StartTown();
		AddToBag(2001);
		MasterWnd.Create("WndInherit");
		InheritSlot inherit = Get<InheritSlot>("WndInherit/InheritSlot");
		// List/57 is the sword, added after the 57 items already in the bag.
		SiftSlot sword = Get<SiftSlot>("WndInherit/List/57");
		UICamera.Click(sword.gameObject);
		Assert.Equal("[c800ff]长剑[-] X 1", Tip("ItemTip"));
		Assert.Equal("wp_kuang_xz", sword.Back.spriteName);

		UICamera.Drag(Find("WndInherit/List/0"), inherit.gameObject);	// no long press: nothing moves
		Assert.Null(inherit.Obj);
		// Holding for 1 makes the drag a long press, which copies item 3001 in.
		UICamera.Drag(Find("WndInherit/List/0"), inherit.gameObject, 1f);
		Assert.Equal(3001, inherit.Obj.Data.iID);
		UICamera.Drag(sword.gameObject, inherit.gameObject, 1f);
		Assert.Equal(2001, inherit.Obj.Data.iID);
		Assert.Single(inherit.GetComponentsInChildren<Item>());
		// The second copy replaces the first: one Item remains, and the sword stays in the bag.
		Assert.Equal(2001, sword.Obj.Data.iID);
		Assert.Equal("[c800ff]长剑[-] X 1", Tip("ItemTip"));
	}

	[Fact]
	public void GemDropEmbedsOneUnlessRefused()
	{
		Host.StartTown();
		AddToBag(4001, 4002, 2001);	// the bag is full
		MasterWnd.Create("WndEmbed");
		GemSlot[] gems = { Get<GemSlot>("WndEmbed/GemSlot0"), Get<GemSlot>("WndEmbed/GemSlot1") };
		// The three added items land at List/57, 58 and 59 in the order given.
		SiftSlot ruby = Get<SiftSlot>("WndEmbed/List/57"), sapphire = Get<SiftSlot>("WndEmbed/List/58"), sword = Get<SiftSlot>("WndEmbed/List/59");

		// Dropping the stack of 3 rubies embeds one; the bag slot then shows 2.
		UICamera.Drag(ruby.gameObject, gems[0].gameObject);
		Assert.Equal((4001, 1), (gems[0].Obj.Data.iID, gems[0].Obj.Data.iCount));
		Assert.Equal(("2", ruby.transform), (ruby.Obj.lbCount.text, ruby.Obj.transform.parent));
		GameServer.Message msg = Server.WaitFor(1).Single();
		Assert.Equal((CMD_GAME.MAIN_G_ITEM, CMD_GAME.SUB_G_EMBED_GEM), (msg.Main, msg.Sub));
		Assert.Equal(new[] { 4001, 2, 0 }, Enumerable.Range(0, 3).Select(i => System.BitConverter.ToInt32(msg.Payload, i * 4)));

		UICamera.Drag(ruby.gameObject, gems[1].gameObject);
		Assert.Equal("同一种宝石只能镶嵌一颗", LastToast());
		UICamera.Drag(sword.gameObject, gems[1].gameObject);	// not a gem
		Assert.Null(gems[1].Obj);
		// The drop onto the occupied socket is refused with a bag-full toast, and the ruby stays
		// embedded.
		UICamera.Drag(sapphire.gameObject, gems[0].gameObject);
		Assert.Equal("背包已满", LastToast());

		Assert.Equal(4001, gems[0].Obj.Data.iID);
		// No refused drag moved an item object away from its own slot.
		Assert.All(new[] { ruby, sapphire, sword }, s => Assert.Equal(s.transform, s.Obj.transform.parent));
		// Only the first embed reached the server.
		Assert.Single(Server.WaitFor(2, 300));
	}

	[Fact]
	public void SkillSlotsShowStateToggleAsOneAndShowTips()
	{
		Host.StartTown();
		Host.Click("Town/PanelUI/Button - Skill");
		SkillSlot[] slots = MasterWnd.Wnd.GetComponentsInChildren<SkillSlot>();
		Assert.Equal(new[] { SkillSlot.STAT.Used, SkillSlot.STAT.Idle, SkillSlot.STAT.Lock }, slots.Select(s => s.Stat));
		Assert.Equal(new[] { "jn_kuang_xz", "jn_kuang", "jn_kuang" }, slots.Select(s => s.Back.spriteName));
		Assert.Equal(new[] { true, false, true }, slots.Select(s => s.spLock.gameObject.activeSelf));
		Assert.Equal(Color.grey, slots[2].Obj.spIcon.color);

		// Clicking slot 1 selects it, opens its tip and puts the effect on it.
		Host.Click("WndSkill/List/1");
		Assert.Equal(new[] { false, true, false }, slots.Select(s => s.Selected));
		Assert.Equal("寒冰盾\n吸收300伤害", Tip("SkillTip"));
		Assert.NotNull(Find("WndSkill/List/1/_UniqueAnimation"));
		Host.Click("WndSkill/List/2");	// locked: selected, not toggled
		// The effect moves to the locked slot, while the selection stays on slot 1.
		Assert.Null(Find("WndSkill/List/1/_UniqueAnimation"));
		Assert.NotNull(Find("WndSkill/List/2/_UniqueAnimation"));
		Assert.True(slots[1].Selected && !slots[2].Selected);
	}
}
