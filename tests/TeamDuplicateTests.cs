/*
 * Opens the team duplicate room list from the HUD and checks the scene filter, the row order, the
 * timed room refresh, room creation, the TeamDuplicateData state and invitation rows. Open()
 * enables the HUD function, starts the town and clicks its button. Rows() reads every label under
 * RoomList top to bottom as name plus text. Int(n, offset) reads an int from the nth sent message.
 * Most checks read or write the static TeamDuplicateData fields the windows use.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TeamDuplicateTests : TownTest
{
	const string W = "WndTeamDuplicate/";

	void Open()
	{
		MainUI.SetFunc(MainUI.FUNC.TeamDuplicate, true);
		Host.StartTown();
		Host.Click("Town/PanelUI/Button - TeamDuplicate");
	}

	static UIPopupList Filter
	{
		get { return Get<UIPopupList>(W + "SortRoom/LimitList"); }
	}

	static string[] Rows()
	{
		// The room labels here are named by room id, so a row reads like "4 寒冰殿 3人".
		return Find(W + "RoomList").GetComponentsInChildren<UILabel>().OrderByDescending(l => l.transform.localPosition.y)
			.Select(l => l.name + " " + l.text).ToArray();
	}

	int Int(int n, int offset)
	{
		return BitConverter.ToInt32(Server.WaitFor(n)[n - 1].Payload, offset);
	}

	[Fact]
	public void HudOpensRoomListThatAsksForRoomsEvery10s()
	{
		// Scene 104 has no script data, so opening the list writes a read failure to
		// Console.Error, which is captured here.
		TeamDuplicateData.mScenesInfo[104] = new TeamDuplicateSceneData { mSceneInfo = new CMD_G_TeamDuplicateScene { iSceneID = 104 } };
		TextWriter err = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try
		{
			Open();
		}
		finally
		{
			// Restored in finally so a failing Open cannot leave stderr redirected for later
			// tests.
			Console.SetError(err);
		}
		Assert.Contains("读取脚本失败，id = 104", log.ToString());
		Assert.Equal(new[] { "全部", "黑风洞", "落雁谷", "寒冰殿", "" }, Filter.items);
		Assert.Equal("全部", Text(W + "SortRoom/LimitList/Label"));
		Assert.Equal(TeamWindowEnum.RoomList, TeamDuplicateData.mWindowState);

		// The times add up: at 8.5 s no request, at 9.5 s one, at 18.5 s still one, at 20 s two.
		EngineLoop.Run(8.5f);
		Assert.Empty(Server.WaitFor(1, 200));
		EngineLoop.Run(1f);
		GameServer.Message m = Server.WaitFor(1)[0];
		Assert.Equal((CMD_GAME.MAIN_G_TEAM_DUPLICATE, CMD_GAME.SUB_G_TEAMDUPLICATE_UPDATROOM), (m.Main, m.Sub));
		// The refresh request carries the player's id at offset 0.
		Assert.Equal(Host.UserID, BitConverter.ToUInt32(m.Payload, 0));
		EngineLoop.Run(9f);
		Assert.Single(Server.WaitFor(2, 200));
		EngineLoop.Run(1.5f);
		Assert.Equal(2, Server.WaitFor(2).Count);
	}

	[Fact]
	public void FilterShowsOpenRoomsFirstByHigherScene()
	{
		Open();
		// Rooms with 4 members sort after the others. Within each group, the higher scene comes
		// first; 寒冰殿 is scene 103.
		Assert.Equal(new[] { "4 寒冰殿 3人", "3 落雁谷 1人", "1 黑风洞 2人", "2 寒冰殿 4人", "5 黑风洞 4人" }, Rows());

		Host.Click(W + "SortRoom/LimitList");
		// Click returns whether the target was found. Once a choice is made, the popup's items are
		// gone.
		Assert.True(Host.Click(W + "SortRoom/LimitList/寒冰殿"));
		Assert.Null(Find(W + "SortRoom/LimitList/全部"));
		Assert.Equal(new[] { "4 寒冰殿 3人", "2 寒冰殿 4人" }, Rows());
		// Filtering only changes what is drawn. mRoomList keeps all 5 rooms.
		Assert.Equal(5, TeamDuplicateData.mRoomList.Count);

		// Opening it again keeps the filter; "全部" shows all again.
		TeamDuplicateData.mRoomList[6] = new CMD_G_TeamDuplicateRoom { iRoomID = 6, iSceneID = 103, iCount = 1 };
		Host.Click("Town/PanelUI/Button - TeamDuplicate");
		// Room 6, with 1 member in scene 103, lands among the open 寒冰殿 rooms, ahead of full room
		// 2.
		Assert.Equal(new[] { "4 寒冰殿 3人", "6 寒冰殿 1人", "2 寒冰殿 4人" }, Rows());
		Host.Click(W + "SortRoom/LimitList");
		Host.Click(W + "SortRoom/LimitList/全部");
		Assert.Equal(6, Rows().Length);
	}

	[Fact]
	public void CreateRoomAndRoomState()
	{
		Host.StartTown();
		GuideArrow.Point(Find("Town/PanelUI/Button - Bag"));
		TeamDuplicateData.CreateRoom(102, 1);
		Assert.Equal((CMD_GAME.MAIN_G_TEAM_DUPLICATE, CMD_GAME.SUB_G_TEAMDUPLICATE_CREATEROOM), (Server.WaitFor(1)[0].Main, Server.Messages[0].Sub));
		// The payload ints at offsets 0, 4 and 8 are the user id, scene 102 and 1.
		Assert.Equal(new[] { (int)Host.UserID, 102, 1 }, new[] { 0, 4, 8 }.Select(o => Int(1, o)));
		// Sending the create request hides the guide arrow pointed at the bag button.
		Assert.False(GuideArrow.mArrow.activeSelf);
		// The room list already holds room 3 but not room 9.
		Assert.True(TeamDuplicateData.IsRoomExist(3));
		Assert.False(TeamDuplicateData.IsRoomExist(9));

		SetMe(m => { m.iTeamDuplicateFightingTimes = 1; return m; });
		// mRewardCount follows the player's fight count: 1 fight gives 2 and 5 give 0.
		Assert.Equal(2, TeamDuplicateData.mRewardCount);
		SetMe(m => { m.iTeamDuplicateFightingTimes = 5; return m; });
		Assert.Equal(0, TeamDuplicateData.mRewardCount);

		Assert.Equal(TeamWindowEnum.NULL, TeamDuplicateData.mWindowState);
		MasterWnd.Create("WndTeamRoom");
		Assert.Equal(TeamWindowEnum.Room, TeamDuplicateData.mWindowState);

		TeamDuplicateData.mAutoCheck = true;
		TeamDuplicateData.mTeamRoomData = new TeamRoomData { mMembers = { 10002 } };
		// Destroy clears the scenes, rooms, auto check and room state, but mTeamRoomData keeps its
		// members.
		TeamDuplicateData.Destroy();
		Assert.Empty(TeamDuplicateData.mScenesInfo);
		Assert.Empty(TeamDuplicateData.mRoomList);
		Assert.False(TeamDuplicateData.mAutoCheck);
		Assert.Equal(TeamRoomEnum.NULL, TeamDuplicateData.mRoomState);
		Assert.True(TeamDuplicateData.mTeamRoomData.UserInRoom(10002));
	}

	[Fact]
	public void InviteRowRefusesMembersAndInvitesOthers()
	{
		TeamDuplicateData.mTeamRoomData = new TeamRoomData();
		TeamDuplicateData.mTeamRoomData.mMembers.Add(10010);
		SocialData.mClan[10010] = new CMD_G_FriendData { dwF_UID = 10010, cF_NickName = "会长" };
		WndInvite.mRoomID = 7;
		WndInvite.mSceneID = 101;
		WndInvite.mDifficulty = 1;

		MasterWnd.Create("WndInvite");
		Assert.Equal("邀请", Text("WndInvite/UserList/10010/Buttons/ButtonInviteFighting/UILabel"));
		Host.Click("WndInvite/UserList/10010/Buttons/ButtonInviteFighting");
		// A player already in the room gets a toast, and no message is sent.
		Assert.Equal("玩家会长已在您的房间里!", LastToast());
		Assert.Empty(Server.WaitFor(1, 200));

		Host.Click("WndInvite/UserList/10003/Buttons/ButtonInviteFighting");
		Assert.Equal((CMD_GAME.MAIN_G_TEAM_DUPLICATE, CMD_GAME.SUB_G_TEAMDUPLICATE_INVITEPLAYER), (Server.WaitFor(1)[0].Main, Server.Messages[0].Sub));
		// The ints are user, invitee 10003, room 7, scene 101 and difficulty 1, from the WndInvite
		// statics, then 22 at offset 20.
		Assert.Equal(new[] { (int)Host.UserID, 10003, 7, 101, 1, 22 }, new[] { 0, 4, 8, 12, 16, 20 }.Select(o => Int(1, o)));
	}
}
