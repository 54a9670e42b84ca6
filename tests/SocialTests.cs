using System;
using System.Linq;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class SocialTests : TownTest
{
	const string UI = "Town/PanelUI/";
	const string W = "WndSocial/";
	/// <summary>
	/// Holds the HUD friend menu buttons. It is hidden until FriendButtonList is clicked.
	/// </summary>
	const string L = UI + "FriendButtonList/DragItem/";

	static WndSocial Wnd
	{
		get { return Find("WndSocial").GetComponent<WndSocial>(); }
	}

	static string[] Rows()
	{
		// Spare rows are deactivated rather than destroyed, so they are filtered out. Sorting by
		// descending y gives the on-screen order.
		return Find(W + "UserList").GetComponentsInChildren<UserList>().Where(u => u.gameObject.activeSelf)
			.OrderByDescending(u => u.transform.localPosition.y).Select(u => u.mLbName.text).ToArray();
	}

	static bool Shown(string path)
	{
		return Find(path).activeSelf;
	}

	(int, int) Sent(int n)
	{
		// WaitFor(n) is expected to hand back at least n messages here, and index n - 1 is the nth
		// in arrival order.
		GameServer.Message m = Server.WaitFor(n)[n - 1];
		return (m.Main, m.Sub);
	}

	[Fact]
	public void HudButtonOpensOnRequestsThenFriends()
	{
		Host.StartTown();
		Host.Click(UI + "btnFriend");
		Assert.Equal(new[] { "赵六" }, Rows());
		Assert.Equal("bt_biaoqian1", Get<UISprite>(W + "2/Background").spriteName);
		Assert.Equal("bt_biaoqian2", Get<UISprite>(W + "0/Background").spriteName);
		Assert.True(Shown(W + "ButtonAcceptAll") && Shown(W + "ButtonRefuseAll"));
		Assert.False(Shown(W + "ButtonPush") || Shown(W + "ButtonTeamChat"));

		// With no requests it opens on friends, and the first view asks for online status first.
		SocialData.mFriendsRequest.Clear();
		Host.Click(UI + "btnFriend");
		// Clicking the HUD button while the window is open must not add a second WndSocial root.
		Assert.Single(EngineLoop.Roots, r => r != null && r.name == "WndSocial");
		Assert.True(Shown(W + "ButtonPush") && Shown(W + "ButtonFind"));
		Assert.False(Shown(W + "ButtonAcceptAll"));
		Assert.Equal((CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_LINE), Sent(1));
		// The online query carries the player's own id as a uint32 at payload offset 0.
		Assert.Equal(Host.UserID, BitConverter.ToUInt32(Server.Messages[0].Payload, 0));
		// With nobody reported online, friends come out in plain pinyin order of their names.
		Assert.Equal(new[] { "安琪", "李四", "王五", "张三" }, Rows());
	}

	[Fact]
	public void FriendsDrawOnlineFirstInPinyinOrder()
	{
		Host.StartTown();
		SocialData.mFriendsRequest.Clear();
		// A second client, sending as the friend 王五, is online.
		GameServer.StandInServer.Write(new TcpClient("localhost", Server.Port).GetStream(), CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_LINE, Converter.Struct2Bytes(new CMD_G_Friend_ARG { dwUserID = 10004 }));
		Server.WaitFor(1);
		Host.Click(UI + "btnFriend");
		Assert.Equal(new[] { "王五", "安琪", "李四", "张三" }, Rows());
		// Rows sit at x 206 and step 53 down from y -25. 10003 is the third row, so its y is -25 -
		// 2 * 53 = -131.
		Assert.Equal(new Vector3(206, -25 - 2 * 53, 0), Find(W + "UserList/10003").transform.localPosition);
		// 10003 is not online, so its name is drawn grey.
		Assert.Equal(Color.grey, Get<UILabel>(W + "UserList/10003/Name").color);
		// Opening the window does not reset the scroll panel; only the full refresh below does,
		// which takes the count to 1.
		Assert.Equal(0, Get<UIDraggablePanel>(W + "UserList").resetCount);

		// A full refresh reuses the rows, hides the spare one and resets the scroll.
		SocialData.mFriends.Remove(10002);
		Wnd.UpdateDisplay();
		EngineLoop.Run(1f);
		Assert.Equal(new[] { "王五", "安琪", "李四" }, Rows());
		// Four children remain for three active rows.
		Assert.Equal(4, Find(W + "UserList").transform.childCount);
		Assert.Equal(1, Get<UIDraggablePanel>(W + "UserList").resetCount);
	}

	[Fact]
	public void TabsRedrawAndTeamAsksForClanMembers()
	{
		SocialData.mBlacklist[10009] = new CMD_G_FriendData { dwF_UID = 10009, cF_NickName = "黑客", iF_Status = 1 };
		SocialData.mClan[10010] = new CMD_G_FriendData { dwF_UID = 10010, cF_NickName = "会长", iF_Status = 0 };
		ClanData.MyData = new ClanData();
		Host.StartTown();
		Host.Click(UI + "btnFriend");
		// Tab 1 draws the blacklist and swaps the request buttons for ButtonAddBackList.
		Host.Click(W + "1");
		Assert.Equal(new[] { "黑客" }, Rows());
		Assert.True(Shown(W + "ButtonAddBackList"));
		Assert.False(Shown(W + "ButtonAcceptAll"));
		Assert.Equal("bt_biaoqian1", Get<UISprite>(W + "1/Background").spriteName);
		// Switching tabs plays the tag_shift sound.
		Assert.Equal("Sound/tag_shift", AudioMain.Music.played.Last().name);
		Host.Click(W + "1");	// the tab shown keeps its list
		Assert.Equal(new[] { "黑客" }, Rows());

		Host.Click(W + "3");
		// ClanData has no members yet, so the team tab requests the member list and draws nothing.
		Assert.Equal((CMD_GAME.MAIN_G_CLAN, CMD_GAME.SUB_G_CLAN_LIST_MEMBER), Sent(1));
		Assert.Empty(Rows());

		// Once ClanData has member 10010, its name comes from the SocialData.mClan entry.
		// Re-entering the team tab sends no second member-list request, because WaitFor(2, 200)
		// still returns a single message.
		ClanData.MyData[(int)DATA_ID_INDEX.CLAN_MEMBER, 10010] = new CMD_G_ClanMember { dwUserID = 10010, iPosition = 1 };
		Host.Click(W + "1");
		Host.Click(W + "3");
		Assert.Equal(new[] { "会长" }, Rows());
		Assert.Single(Server.WaitFor(2, 200));
	}

	[Fact]
	public void BottomButtons()
	{
		Host.StartTown();
		Host.Click(UI + "btnFriend");
		Host.Click(W + "ButtonAcceptAll");
		// Accept-all goes out as one accept command while a request is pending.
		Assert.Equal((CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_ACCEPT), Sent(1));
		SocialData.mFriendsRequest.Clear();
		Host.Click(W + "ButtonRefuseAll");
		// With no pending requests, refuse-all only shows a toast. The reject below is the second
		// message, so the toast sent nothing.
		Assert.Equal("当前无好友请求", LastToast());
		SocialData.mFriendsRequest[1] = new CMD_G_FriendData { cF_NickName = "钱七" };
		Host.Click(W + "ButtonRefuseAll");
		Assert.Equal((CMD_GAME.MAIN_G_FRIEND_EVENT, CMD_GAME.SUB_G_FRIEND_REJECT), Sent(2));

		Host.Click(W + "0");
		Host.Click(W + "ButtonFind");
		// ButtonFind on friends and ButtonAddBackList on the blacklist both open WndFindFriend and
		// set WndFindFriend.mType to the list in use.
		Assert.NotNull(Find("WndFindFriend"));
		Assert.Equal(SocialType.Friend, WndFindFriend.mType);
		Host.Click(W + "1");
		Host.Click(W + "ButtonAddBackList");
		Assert.Equal(SocialType.BlackList, WndFindFriend.mType);

		Host.Click(W + "0");
		Host.Click(W + "ButtonPush");
		// Push and team chat each close the social window before opening their target.
		Assert.Null(Find("WndSocial"));
		Assert.NotNull(Find("WndFriendPush"));

		// Reopened because ButtonPush closed the window.
		Host.Click(UI + "btnFriend");
		Host.Click(W + "3");
		Host.Click(W + "ButtonTeamChat");
		Assert.Null(Find("WndSocial"));
		Assert.Equal("WndChat", MasterWnd2.Wnd.name);
		Assert.Equal(ChatChannelType.TEAM, MasterChat.mChannel);
	}

	[Fact]
	public void RowClickSelectsAndRowButtonsCallTheRow()
	{
		Host.StartTown();
		Host.Click(UI + "btnFriend");
		Host.Click(W + "0");
		Host.Click(W + "1");
		Host.Click(W + "0");
		Host.Click(W + "UserList/10002");
		// Selecting a second row clears the first row's Select marker.
		Host.Click(W + "UserList/10004");
		Assert.True(Shown(W + "UserList/10004/Select"));
		Assert.False(Shown(W + "UserList/10002/Select"));
		Wnd.UpdateDisplay();
		// A redraw clears the marker and also the static UserList.mSelectUserList.
		Assert.False(Shown(W + "UserList/10004/Select"));
		Assert.Null(UserList.mSelectUserList);

		// One button per handler name, showing its text; a click calls that handler on the row.
		UserList row = Get<UserList>(W + "UserList/10003");
		// Rebuilds the row in place with one handler name and one caption. The OnClick handler
		// selects the row, so clicking the generated button makes this row the selection.
		row.Create(SocialType.Friend, row.mUserData, false, new[] { "OnClick" }.ToList(), new[] { "选中" }.ToList());
		Assert.Equal("选中", Find(W + "UserList/10003/Buttons/OnClick").GetComponentInChildren<UILabel>().text);
		Host.Click(W + "UserList/10003/Buttons/OnClick");
		Assert.Same(row, UserList.mSelectUserList);
	}

	[Fact]
	public void FriendButtonsOpenByLevelAndHideOnFocusLoss()
	{
		Host.StartTown();
		Assert.False(Shown(UI + "FriendButtonList/DragItem"));
		Host.Click(UI + "FriendButtonList");
		Assert.Equal(new[] { "sys_12", "sys_38", "sys_39" }, new[] { "BtnFriend", "BtnVisit", "BtnVisitRecord" }
			.Select(n => Get<UISprite>(L + n + "/Icon").spriteName));

		// Visit buttons need grade 10. At grade 9, BtnVisit shows a toast and BtnVisitRecord opens
		// nothing.
		SetMe(m => { m.iGrade = 9; return m; });
		Host.Click(L + "BtnVisit");
		Assert.Equal("功能10级后开启！", LastToast());
		Host.Click(L + "BtnVisitRecord");
		Assert.Null(Find("VisitWnd") ?? Find("VisitRecordWnd"));
		SetMe(m => { m.iGrade = 10; return m; });
		Host.Click(L + "BtnVisit");
		Assert.Equal("VisitWnd", MasterWnd.Wnd.name);
		Host.Click(L + "BtnVisitRecord");
		Assert.Equal("VisitRecordWnd", MasterWnd.Wnd.name);
		Host.Click(UI + "FriendButtonList");
		Assert.True(Shown(UI + "FriendButtonList/DragItem"));

		Host.Click(L + "BtnFriend");
		Assert.Equal(new[] { "赵六" }, Rows());
		Host.Click(W + "0");
		// A click inside another window takes focus from the menu, which hides it.
		Assert.False(Shown(UI + "FriendButtonList/DragItem"));
	}

	[Fact]
	public void VisitChecksTheDaysCounts()
	{
		Host.StartTown();
		Host.Click(UI + "FriendButtonList");
		Host.Click(L + "BtnVisit");
		Assert.False(Shown("VisitWnd/10003"));
		// Row 10003 is hidden, so not every friend gets a visit row.
		Assert.True(Shown("VisitWnd/10004") && Shown("VisitWnd/10020"));
		// -159 is 3 * 53 below y 0.
		Assert.Equal(("孙八", "Lv.14", -159f), (Text("VisitWnd/10020/LabelName"), Text("VisitWnd/10020/LabelLevel"), Find("VisitWnd/10020").transform.localPosition.y));

		// With these counts, the spite visit on 10020 is refused and the first goodwill visit on
		// 10002 goes out. The next goodwill visit, on 10004, is refused.
		PlayerData.GlobalData[(int)DATA_ID_INDEX.SEEK] = new C_SeekData { iGoodWillTimes = 4, iSpiteTimes = 3 };
		Host.Click("VisitWnd/10020");
		Assert.Equal("恶意探访次数不足！", LastToast());
		Host.Click("VisitWnd/10002");
		Assert.Equal((CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_GOODWILL), Sent(1));
		// The visited user id is a uint32 at payload offset 4.
		Assert.Equal(10002u, BitConverter.ToUInt32(Server.Messages[0].Payload, 4));
		// A visited row hides at once.
		Assert.False(Shown("VisitWnd/10002"));
		Host.Click("VisitWnd/10004");
		Assert.Equal("善意探访次数不足！", LastToast());

		// Adding iAddSpiteTimes = 1 to the same spite count of 3 lets a spite visit through.
		PlayerData.GlobalData[(int)DATA_ID_INDEX.SEEK] = new C_SeekData { iSpiteTimes = 3, iAddSpiteTimes = 1 };
		Host.Click("VisitWnd/10021");
		Assert.Equal((CMD_GAME.MAIN_G_SEEK, CMD_GAME.SUB_G_SEEK_SPITE), Sent(2));
		Assert.False(Shown("VisitWnd/10021"));
	}

	[Fact]
	public void VisitorRowShowsAndAsksForInfo()
	{
		const string R = "VisitRecordWnd/10003/";
		Host.StartTown();
		Host.Click(UI + "FriendButtonList");
		Host.Click(L + "BtnVisitRecord");
		Assert.Equal("李四", Text(R + "LabelName"));
		Assert.Equal("Lv.15", Text(R + "LabelLevel"));
		Assert.True(Shown(R + "SeekBg") && Shown(R + "LbSeek"));
		// Row 10021 hides both parts of the seek marker that 10003 shows.
		Assert.False(Shown("VisitRecordWnd/10021/SeekBg") || Shown("VisitRecordWnd/10021/LbSeek"));
		// -53 is one row step below y 0, so 10021 is the second visitor row.
		Assert.Equal(-53f, Find("VisitRecordWnd/10021").transform.localPosition.y);
		Host.Click("VisitRecordWnd/10003");
		Assert.Equal((CMD_GAME.MAIN_G_MASTER, CMD_GAME.SUB_G_MASTER_INFO), Sent(1));
		Assert.Equal(10003u, BitConverter.ToUInt32(Server.Messages[0].Payload, 4));
	}
}
