/*
 * xUnit tests that start the town through Host and check MainUI: HUD values, which function
 * buttons show and where the layout puts them, the hide slide, function unlocking, buying stamina,
 * button actions, and the daily and notice indicators. Tests change the shared PlayerData and
 * ClanData tables directly, then either start the town or call MainUI.UpdateLayout to redraw from
 * them. Get, Find, Text, LastToast, SetMe, Host and Server come from the TownTest base class.
 * Server.WaitFor returns the messages the client sent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MainUITests : TownTest
{
	/// <summary>
	/// Path prefix of the HUD panel; every lookup below appends a child path to it.
	/// </summary>
	const string UI = "Town/PanelUI/";

	[Fact]
	public void HudShowsThePlayer()
	{
		Host.StartTown();
		// The slider holds 86 of 120 stamina as a fraction, about 0.717, compared to three
		// decimals.
		Assert.Equal(86 / 120f, Get<UISlider>(UI + "sldStamina").sliderValue, 3);
		Assert.Equal("86/120", Text(UI + "sldStamina/Label"));
		Assert.Equal("体力，用于副本消耗。\n每5分钟恢复1点。", Get<TextObj>(UI + "sldStamina/TextObj").text);
		Assert.Equal(0.5f, Get<UISlider>(UI + "sldExp").sliderValue, 3);
		Assert.Equal("num_2", Get<UISprite>(UI + "numGrade/1").spriteName);
		Assert.Equal("3/5", Text(UI + "lbWorker"));
		// Gold is shown shortened with the ten-thousand unit 万.
		Assert.Equal("12万", Text(UI + "lbGold"));
		Assert.Equal("520", Text(UI + "lbDiamond"));
		Assert.Equal("8800", Text(UI + "lbFood"));
		Assert.Equal("林风", Text(UI + "lbName"));
		Assert.Equal("VIP3", Text(UI + "lbVipGrade"));
		Assert.Equal("DynamicPrefabs/BattleUnitAvatar/tx_2", Get<UISprite>(UI + "Portrait/spPortrait").atlas.name);
	}

	[Fact]
	public void LayoutFollowsFunctionsAndStatus()
	{
		// Set before StartTown, so the pet buff button is present in the first layout.
		PlayerData.MyData[(int)DATA_ID_INDEX.PANDORA_BUFFLIST, 1] = new CMD_G_BuffData { iID = 3101 };
		Host.StartTown();
		Assert.Equal("!", Text(UI + "Button - Bag/Tip"));
		Assert.Equal("1", Text(UI + "btnFriend/Tip"));
		Assert.False(Find(UI + "btnClan/Tip").activeSelf);
		Assert.False(Find(UI + "Button - TeamDuplicate").activeSelf);
		Assert.True(Find(UI + "btnFirstCharge/_UniqueAnimation") != null);
		Assert.False(Find(UI + "btnLimitGift").activeSelf);
		Assert.Equal("ico_3001", Get<UISprite>(UI + "btnBuffList/Icon").spriteName);
		Assert.Equal("ico_3101", Get<UISprite>(UI + "btnPetBuffList/Icon").spriteName);
		Assert.Equal(new Vector3(388, -40, 0), Find(UI + "btnPetBuffList").transform.localPosition);
		// Top row from (-5,-40) leftward: Setting, Activity, notice, VIP, first charge, each 60 wide.
		Assert.Equal(new Vector3(-35, -40, 0), Find(UI + "Button - Setting").transform.localPosition);
		// First charge is fifth in the row: -35 - 4 × 60 = -275.
		Assert.Equal(new Vector3(-275, -40, 0), Find(UI + "btnFirstCharge").transform.localPosition);
		// Bottom row starts left of the 70-wide hide button; the right column goes up from it.
		Assert.Equal(new Vector3(-120, 55, 0), Find(UI + "btnFriend").transform.localPosition);
		Assert.Equal(new Vector3(-40, 145, 0), Find(UI + "Button - Mall").transform.localPosition);

		// A full bag, a clan record, a staintess buff and no pet buff.
		for (int i = 57; i < 60; i++)
			PlayerData.MyData[(int)DATA_ID_INDEX.ITEM, i + 1] = new CMD_G_ItemData { iID = 3001, iCount = 1 };
		ClanData.GlobalData[(int)DATA_ID_INDEX.CLAN_RECORD, 1] = new CMD_G_DailyQuestData();
		PlayerData.MyData[(int)DATA_ID_INDEX.BUFFLIST, 1] = new CMD_G_BuffData { iID = 3002, iGroup = BuffSlot.sStaintessBuffGroup };
		PlayerData.MyData[(int)DATA_ID_INDEX.PANDORA_BUFFLIST, 1] = null;
		// Re-reads the changed tables without restarting the town.
		MainUI.UpdateLayout();
		Assert.Equal("full", Text(UI + "Button - Bag/Tip"));
		Assert.Equal("1", Text(UI + "btnClan/Tip"));
		Assert.Equal("gd_698", Get<UISprite>(UI + "btnBuffList/Icon").spriteName);
		Assert.False(Find(UI + "btnPetBuffList").activeSelf);
	}

	[Fact]
	public void HideSlidesTheBarAwayAndBack()
	{
		Host.StartTown();
		Vector3 top = Find(UI + "Button - Setting").transform.localPosition;
		Vector3 bottom = Find(UI + "Button - Bag").transform.localPosition;
		Vector3 right = Find(UI + "Button - Mall").transform.localPosition;
		UICamera.Click(Find(UI + "btnHide"));
		// Stops 0.2 seconds into the slide, so the next click lands while the bar is still moving.
		EngineLoop.Run(0.2f);
		UICamera.Click(Find(UI + "btnHide"));	// ignored while sliding
		EngineLoop.Run(1f);
		// Each bar ends 120 off its start: the top row moves up, the bottom row down, and the
		// right column to the right.
		Assert.Equal(top + new Vector3(0, 120, 0), Find(UI + "Button - Setting").transform.localPosition);
		Assert.Equal(bottom - new Vector3(0, 120, 0), Find(UI + "Button - Bag").transform.localPosition);
		Assert.Equal(right + new Vector3(120, 0, 0), Find(UI + "Button - Mall").transform.localPosition);
		Assert.False(Find(UI + "Button - Bag").GetComponent<Collider>().enabled);
		Host.Click(UI + "btnHide");
		// Checked straight after Host.Click, with no EngineLoop.Run in between.
		Assert.Equal(top, Find(UI + "Button - Setting").transform.localPosition);
		Assert.True(Find(UI + "Button - Bag").GetComponent<Collider>().enabled);
	}

	[Fact]
	public void SyncFuncUnlocksByGradeAndTask()
	{
		Host.StartTown();
		MainUI.SyncFunc(2001);
		Assert.True(MainUI.GetFunc(MainUI.FUNC.Rank));
		Assert.True(MainUI.GetFunc(MainUI.FUNC.Sage));
		Assert.False(MainUI.GetFunc(MainUI.FUNC.TeamDuplicate));
		Assert.Equal("开启了[00FF00]称号[-]功能", LastToast());
		Assert.NotNull(Find("Sage"));
		// Rank reads as open through GetFunc, yet no FUNC record is stored for it.
		Assert.False(PlayerData.MyData.hasData((int)DATA_ID_INDEX.FUNC, (long)MainUI.FUNC.Rank));

		MainUI.UnlockFunc(MainUI.FUNC.Bag);
		Assert.True(GuideArrow.mArrow.transform.parent.name == "Button - Bag");
		MainUI.UnlockFunc(MainUI.FUNC.ProfiteerModel);
		Assert.Equal("WndBlack", MasterWnd.Wnd.name);
	}

	[Fact]
	public void BuyStaminaAsksThenSends()
	{
		Host.StartTown();
		Assert.True(Host.Click(UI + "btnBuyStamina"));
		Assert.Equal("是否花费30个钻石购买60点体力？", Text("MessageBox/Text"));
		Host.Click("MessageBox/Button - OK");
		GameServer.Message msg = Server.WaitFor(1).Single();
		Assert.Equal((CMD_GAME.MAIN_G_MASTER, CMD_GAME.SUB_G_BUY_STAMINA), (msg.Main, msg.Sub));
		// The first payload int is -30, the 30 diamonds from the question with a minus sign.
		Assert.Equal(-30, System.BitConverter.ToInt32(msg.Payload, 0));
		Assert.Null(Find("MessageBox"));
	}

	[Fact]
	public void ButtonsOpenTheirWindowsOrSayWhyNot()
	{
		Host.StartTown();
		Host.Click(UI + "Button - Bag");
		Assert.Equal("WndBag", MasterWnd.Wnd.name);
		Host.Click(UI + "btnClan");
		Assert.Equal("WndClanRecruit", MasterWnd.Wnd.name);
		MasterWnd.Wnd.OnClose();
		// Once the recruit window closes, MasterWnd.Wnd names the clan list.
		Assert.Equal("WndClanList", MasterWnd.Wnd.name);
		Host.Click(UI + "btnVIP");
		Assert.Equal("WndRewardVIP", MasterWnd.Wnd.name);
		Host.Click(UI + "btnFirstCharge");
		Assert.NotNull(Find("FirstChargePanel"));

		PlayerData.MyData.GetDict((int)DATA_ID_INDEX.ACTIVITY).Clear();
		// With no activity records and iVipGiftGot set to 1, the same three buttons answer with
		// toasts instead of windows.
		SetMe(me => { me.iVipGiftGot = 1; return me; });
		UICamera.Click(Find(UI + "btnActivity"));
		Assert.Equal("暂时没有活动", LastToast());
		UICamera.Click(Find(UI + "btnVIP"));
		Assert.Equal("现在没有可领取的奖励", LastToast());
		UICamera.Click(Find(UI + "btnFirstCharge"));
		Assert.Equal("亲，首充礼包活动已经结束啦", LastToast());
	}

	[Fact]
	public void NoticeEffectGoesOnceViewedAcrossRestarts()
	{
		Host.StartTown();
		// _UniqueAnimation is the child that carries the effect on the notice button.
		Assert.NotNull(Find(UI + "ActivityNoctice/_UniqueAnimation"));
		Host.Click(UI + "ActivityNoctice");
		Assert.Null(Find(UI + "ActivityNoctice/_UniqueAnimation"));
		Assert.Equal("WndActiveNoctice", MasterWnd.Wnd.name);

		// The second StartTown after Reset stands in for a restart. The effect staying gone shows
		// that the viewed state is kept outside the scene.
		EngineLoop.Reset();
		Host.StartTown();
		Assert.Null(Find(UI + "ActivityNoctice/_UniqueAnimation"));

		// A new announcement with id 2 brings the effect back after a layout update and one frame.
		PlayerData.GlobalData[(int)DATA_ID_INDEX.CUR_ACTIVE_DATA, 2] = new CMD_G_Announcement { iID = 2, cContent = "新活动" };
		MainUI.UpdateLayout();
		EngineLoop.RunFrame();
		Assert.NotNull(Find(UI + "ActivityNoctice/_UniqueAnimation"));
	}

	[Fact]
	public void DailyStatusFromLoginAndActiveRewards()
	{
		MainUI ui = Host.StartTown().GetComponentInChildren<MainUI>();
		Assert.True(ui.CalcDailyStatus());	// active level 2 reward not taken
		// At level 2, with the first two reward flags set, nothing is pending.
		PlayerData.MyData[(int)DATA_ID_INDEX.ACTIVE_DATA] = new CMD_G_ActiveData { iLevel = 2, bReward = new byte[] { 1, 1, 0, 0, 0, 0, 0, 0 } };
		Assert.False(ui.CalcDailyStatus());
		// A daily login with bReward 0 makes the status pending again.
		PlayerData.MyData[(int)DATA_ID_INDEX.DAILY_LOGIN] = new CMD_G_DailyLogin { bReward = 0 };
		Assert.True(ui.CalcDailyStatus());
	}

	[Fact]
	public void TownEntryRunsItsSteps()
	{
		// Cleared first, so the later assert proves that StartTown sets it.
		GuidePrompt.mChecking = false;
		Host.StartTown();
		Assert.NotNull(Find("GameAnnouncementPanel"));
		Assert.True(TaskListPanel.m_hinstance.mDuplicateTaskLoaded);
		Assert.True(GuidePrompt.mChecking);
		Assert.NotNull(Find("GuideMain"));
		Assert.Equal("Music/Town", AudioMain.Music.clip.name);

		EngineLoop.Reset();
		DuplicateMessage.m_ReOpen = true;
		Host.StartTown();
		// Cleared straight away, because this static would otherwise carry into later tests.
		DuplicateMessage.m_ReOpen = false;
		Assert.Null(Find("GameAnnouncementPanel"));
		// played collects every clip started, so an empty list means no music began.
		Assert.Empty(AudioMain.Music.played);
	}
}
