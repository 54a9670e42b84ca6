/*
 * Checks the VIP pay, time, privilege and upgrade panels. Vip() rewrites the player's grade,
 * remaining days and diamonds through SetMe before a panel is created. Panels are created
 * directly, given engine time to fill in, then read back by object path. Num() joins the digit
 * sprites of a number display. Sent(n) asserts that the nth message is a VIP command and returns
 * its sub command, the int at offset 4 and the byte at offset 12.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The example player is VIP3 with 10 days left and 520 diamonds.
public class VIPTests : TownTest
{
	const string Pay = "VIPPayPanel/";
	const string T = "VIPTimePanel/";
	const string U = "VIPUpgradePanel/";

	static void Vip(int grade, int days, int diamonds = 520)
	{
		// The end time is now plus days * 86400 seconds, so 10 days shows as 240:00 in hours and
		// minutes on the time panel.
		SetMe(me => { me.iVipGrade = grade; me.lVipEndTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + days * 86400L; me.iDiamond = diamonds; return me; });
	}

	static string Num(string path)
	{
		// Drops a four-character prefix from each sprite name and joins the rest in child order.
		return string.Concat(Find(path).GetComponentsInChildren<UISprite>().Select(s => s.spriteName.Substring(4)));
	}

	static bool Open(string name)
	{
		return Find(name) != null;
	}

	// (sub, grade, bNomal) of the nth message
	(int, int, byte) Sent(int n)
	{
		GameServer.Message m = Server.WaitFor(n)[n - 1];
		Assert.Equal(CMD_GAME.MAIN_G_VIP, m.Main);
		return (m.Sub, BitConverter.ToInt32(m.Payload, 4), m.Payload[12]);
	}

	[Fact]
	public void PayPopupProratesVip4AndBuys()
	{
		Vip(3, 20, 534);	// 300 for 90 days: 20 days are worth 66
		VIPPayPanel.Create(4, true);
		EngineLoop.Run(1f);
		Assert.Equal("VIP4", Text(Pay + "lbName"));
		Assert.Equal("vip_4", Get<UISprite>(Pay + "Icon").spriteName);
		// VIP4 costs 600; less the 66 credit that makes 534, exactly the diamonds set, so the buy
		// goes through.
		Assert.Equal("原价：[00ffff]534[-]钻石", Text(Pay + "lbNomalCost"));
		Host.Click(Pay + "btBuy");
		Assert.Equal((CMD_GAME.SUB_G_VIP_BUY, 4, (byte)1), Sent(1));
		Assert.False(Open("VIPPayPanel"));
	}

	[Fact]
	public void PayPopupUpgradeLineGradeRulesAndLackOfDiamonds()
	{
		Vip(1, 10);
		VIPPayPanel.Create(3, false);
		EngineLoop.Run(1f);
		Assert.Equal("现价：[00ffff]240[-]钻石（300-60）", Text(Pay + "lbActivityCost"));
		Assert.Equal("VIP持续时间增加[00ffff]2[-]个月", Text(Pay + "lbTimeTip"));
		// With the upgrade line shown, the name sits at y 60. The renewal below puts it at 30.
		Assert.Equal(60, Find(Pay + "lbName").transform.localPosition.y);
		Host.Click(Pay + "btClose");
		Assert.False(Open("VIPPayPanel"));

		// A renewal has no upgrade line; the labels move down 30.
		VIPPayPanel.Create(1, true);
		EngineLoop.Run(1f);
		Assert.False(Find(Pay + "lbActivityCost").activeSelf);
		Assert.Equal(new[] { 30f, 0f }, new[] { "lbName", "lbNomalCost" }.Select(n => Find(Pay + n).transform.localPosition.y));
		Host.Click(Pay + "btClose");

		// VIP5 only from none, VIP4 or VIP5.
		VIPPayPanel.Create(5, true);
		EngineLoop.RunFrame();
		Host.Click(Pay + "btBuy");
		Assert.Equal("只能直接购买或VIP4升级为VIP5!", LastToast());
		// The refusal keeps the pay panel open.
		Assert.True(Open("VIPPayPanel"));
		Host.Click(Pay + "btClose");

		Vip(3, 10, 100);
		VIPPayPanel.Create(3, true);
		EngineLoop.RunFrame();
		Host.Click(Pay + "btBuy");
		Assert.Equal("钻石不足，是否前往充值？", Text("MessageBox/Text"));
		Assert.False(Open("VIPPayPanel"));
		// Lacking diamonds opens the recharge box, closes the pay panel and sends nothing.
		Assert.Empty(Server.WaitFor(1, 300));
	}

	[Fact]
	public void Vip5CreditsVip4sOwnLengthAndRenewalGetsNoCredit()
	{
		Vip(4, 45, 975);	// 600 for 120 days: 45 days are worth 225
		VIPPayPanel.Create(5, true);
		EngineLoop.Run(1f);
		Assert.Equal("原价：[00ffff]975[-]钻石", Text(Pay + "lbNomalCost"));
		Host.Click(Pay + "btBuy");
		Assert.Equal((CMD_GAME.SUB_G_VIP_BUY, 5, (byte)1), Sent(1));

		Vip(4, 40, 100);
		VIPPayPanel.Create(4, true);
		EngineLoop.Run(1f);
		// The renewal gets no credit: the full 600 is asked despite 40 days left, which is more
		// than the 100 diamonds.
		Assert.Equal("原价：[00ffff]600[-]钻石", Text(Pay + "lbNomalCost"));
		Host.Click(Pay + "btBuy");
		Assert.Equal("钻石不足，是否前往充值？", Text("MessageBox/Text"));
	}

	[Fact]
	public void PrivilegesPageRightAndShowFullText()
	{
		VIPPrivilegesPanel.Open(3);
		const string P = "VIPPrivilegesPanel/PrivilegeList/";
		Assert.Equal(new[] { "每天领取VIP礼包", "体力上限+20", "开放建筑：宝库" }, Enumerable.Range(1, 3).Select(i => Text(P + "Privilege" + i + "/lbDesc")));
		// Privilege entries are laid out 120 apart along x.
		Assert.Equal(new[] { 0f, 120f, 240f }, Enumerable.Range(1, 3).Select(i => Find(P + "Privilege" + i).transform.localPosition.x));
		Assert.Equal("DynamicPrefabs/Icon/Building6_0", Get<UISprite>(P + "Privilege3/Icon").atlas.name);
		// Only the building privilege uses an icon atlas.
		Assert.Null(Get<UISprite>(P + "Privilege1/Icon").atlas);

		UICamera.Click(Find(P + "Privilege3"));
		// Clicking an entry shows its full text in a press tip.
		Assert.Equal("开放建筑：宝库", Text("PressTip/Label"));

		for (int i = 0; i < 3; i++)
			Host.Click("VIPPrivilegesPanel/btRightArrow");
		// -240 is two entry widths of 120.
		Assert.Equal(-240, Find("VIPPrivilegesPanel/PrivilegeList").transform.localPosition.x);
		Host.Click("VIPPrivilegesPanel/btExit");
		Assert.False(Open("VIPPrivilegesPanel"));
	}

	[Fact]
	public void TimePanelShowsGradeAndLeadsToPayAndPrivileges()
	{
		VIPTimePanel.Create();
		EngineLoop.Run(1f);
		Assert.Equal("[934e01]您现在是 [-][00a0ff]VIP3[-]       [ff0000](提升VIP等级可获得更多特权)[-]", Text(T + "lbVipName"));
		Assert.Equal("240:00", Text(T + "LeftTime"));
		Assert.Equal("每天领取VIP礼包\n体力上限+20\n开放建筑：宝库", Text(T + "lbPrivilege"));
		// PriCount shows VIP3's 3 privileges.
		Assert.Equal("3", Num(T + "PriCount"));
		Assert.Equal(("money_2", "520"), (Get<UISprite>(T + "Diamond/Icon").spriteName, Text(T + "Diamond/Count")));
		// Across these tests the gift id is 5000 plus the grade shown: 5003, 5004 and 5005.
		Assert.Equal(5003, Get<ItemSlot>(T + "GiftSlot").Obj.Data.iID);

		Host.Click(T + "btRenew");
		Host.Click("VIPCheckPanel/VipItemList/VIP2");
		// Picking a grade closes the check panel and opens the pay panel for it.
		Assert.False(Open("VIPCheckPanel"));
		Assert.Equal("VIP2", Text(Pay + "lbName"));

		Host.Click(T + "btShowOtherVIP");
		Host.Click("VIPCheckPanel/VipItemList/VIP5");
		Assert.Equal(5, Find("VIPPrivilegesPanel/PrivilegeList").transform.childCount);

		Host.Click(T + "btGet");
		// Claiming the gift sends sub GIFT with 0 at offset 4 and flag 0.
		Assert.Equal((CMD_GAME.SUB_G_VIP_GIFT, 0, (byte)0), Sent(1));
	}

	[Fact]
	public void TimePanelAtTopGradeWithGiftClaimedCountsDown()
	{
		Vip(5, 20);
		SetMe(me => { me.iVipGiftGot = 1; return me; });
		VIPTimePanel.Create();
		EngineLoop.Run(1f);
		Assert.Equal("[934e01]您现在是 [-][ffa000]VIP5[-]", Text(T + "lbVipName"));
		Assert.Equal("480:00", Text(T + "LeftTime"));
		EngineLoop.Run(61f);
		// 61 seconds later the display has dropped one minute.
		Assert.Equal("479:59", Text(T + "LeftTime"));
		Assert.Equal(5005, Get<ItemSlot>(T + "GiftSlot").Obj.Data.iID);
		Host.Click(T + "btGet");
		Assert.Equal("今天您已领取过礼包，明天再来吧！", LastToast());
		// With the gift already claimed, only a toast appears and nothing is sent.
		Assert.Empty(Server.WaitFor(1, 300));
	}

	[Fact]
	public void UpgradePanelListsHigherGradesAndOpensPayInUpgradeMode()
	{
		Vip(3, 20);
		VIPUpgradePanel.Create();
		EngineLoop.Run(1f);
		// Only grades above the current VIP3 are listed, and the first is marked.
		Assert.Equal(new[] { "VIP4", "VIP5" }, Find(U + "VipItemList").GetComponentsInChildren<VIPItem>().Select(v => v.name));
		Assert.True(Find(U + "VipItemList/VIP4/Mark").activeSelf);
		Assert.Equal("VIP4特权:", Text(U + "lbVipName"));
		Assert.Equal(("4", "600", "534"), (Num(U + "numPri"), Num(U + "oldPrice"), Num(U + "newPrice")));
		Assert.Equal(5004, Get<ItemSlot>(U + "GiftSlot").Obj.Data.iID);
		Assert.Equal("亲爱的林风,您现在是VIP3会员！", Text(U + "lbPlayerName"));

		Host.Click(U + "VipItemList/VIP5");
		// VIP5's 1200 less the same 66 credit for 20 days of VIP3 gives 1134, as VIP4's 600 gave
		// 534.
		Assert.Equal(("5", "1200", "1134"), (Num(U + "numPri"), Num(U + "oldPrice"), Num(U + "newPrice")));
		Host.Click(U + "btOpen");
		Assert.Equal("VIP5", Text(Pay + "lbName"));
		Host.Click(Pay + "btBuy");
		// The pay panel's grade rule still blocks VIP3 to VIP5.
		Assert.Equal("只能直接购买或VIP4升级为VIP5!", LastToast());
	}

	[Fact]
	public void UpgradePanelClosesAtTopGradeOrWithoutVip()
	{
		Vip(5, 10);
		VIPUpgradePanel.Create();
		EngineLoop.Run(1f);
		Assert.False(Open("VIPUpgradePanel"));
		// At VIP5 the panel closes at once with a toast.
		Assert.Equal("您的Vip等级已是最高级", LastToast());

		// Minus one day puts the end time in the past, and the panel closes again.
		Vip(3, -1);
		VIPUpgradePanel.Create();
		EngineLoop.Run(1f);
		Assert.False(Open("VIPUpgradePanel"));
	}
}
