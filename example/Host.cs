/*
 * Builds one player's session in the shared static stores and drives the Unity scene from the
 * console. Login clears PlayerData, ClanData, SocialData and TeamDuplicateData, then fills them
 * with a fixed player, items, activities, locked functions, friends, visit lists and team-dungeon
 * rooms. Main calls Login before StartTown, which adds a Town object with TownMain and runs a
 * second of frames through EngineLoop. Each input line of the form click PATH goes to Click, which
 * finds the object with Find, sends it a UICamera click and runs another second of frames; Screen
 * then prints the tree of active objects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;

/////////////////////////////////////////////////////
// The host's part: the login answer of the server, the engine's frames and the player's hand.
// Reads lines "click PATH" (e.g. "click Town/PanelUI/Button - Bag"), clicks that object, runs a
// second of frames and prints what is on screen.
/////////////////////////////////////////////////////
public static class Host
{
	/// <summary>
	/// Written both into the master record and into PlayerInfo.m_dwGameID, which the senders read
	/// as the player's ID for outgoing messages.
	/// </summary>
	public const uint UserID = 10001;

	// As the server's login answer would: one player's data.
	public static void Login()
	{
		// The stores are cleared first, so calling Login again starts from empty instead of
		// keeping records from an earlier run.
		PlayerData.MyData.Clear();
		PlayerData.GlobalData.Clear();
		ClanData.MyData = null;
		ClanData.GlobalData.Clear();
		SocialData.mFriends.Clear();
		SocialData.mBlacklist.Clear();
		SocialData.mFriendsRequest.Clear();
		SocialData.mClan.Clear();
		PlayerInfo.m_dwGameID = UserID;

		CMD_G_MasterData me = new CMD_G_MasterData();
		me.dwUserID = UserID;
		me.cNickName = "林风";
		me.iOccupation = 2;
		me.iGrade = 12;
		me.iGradeXp = 4000;
		me.iStamina = 86;
		me.iWorker = 3;
		me.iMaxWorker = 5;
		me.iDiamond = 520;
		me.iGold = 125000;
		me.iFood = 8800;
		me.iVipGrade = 3;
		// Ten days of 86400 seconds, 864000 in all, past the current UTC time, in the seconds unit
		// the field uses.
		me.lVipEndTime = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + 10 * 86400;
		PlayerData.MyData[(int)DATA_ID_INDEX.ME] = me;

		PlayerData.MyData[(int)DATA_ID_INDEX.BUFFLIST, 1] = new CMD_G_BuffData { iID = 3001, iGroup = 1, iLeftTime = 1800 };
		PlayerData.MyData[(int)DATA_ID_INDEX.DEALY_QUEST, 100] = new CMD_G_DailyQuestData { iID = 100, iCurrent = 2 };
		PlayerData.MyData[(int)DATA_ID_INDEX.DEALY_QUEST, 99] = new CMD_G_DailyQuestData { iID = 99, iCurrent = 3, iFinish = 3 };
		PlayerData.MyData[(int)DATA_ID_INDEX.DAILY_LOGIN] = new CMD_G_DailyLogin { iDay = 4, bReward = 1 };
		PlayerData.MyData[(int)DATA_ID_INDEX.ACTIVE_DATA] = new CMD_G_ActiveData { iActive = 40, iLevel = 2, bReward = new byte[] { 1, 0, 0, 0, 0, 0, 0, 0 } };
		// Both activities are incomplete, so ActivitiesData.HasActivity is true, and only the type
		// 7 one carries a present, so hasPresent is true.
		PlayerData.MyData[(int)DATA_ID_INDEX.ACTIVITY, 1] = new CMD_G_ActivityData { iID = 1, iType = 19, iState = (int)ENUM_ActiveStatus.ACTIVE_UNCOMPLETE };
		PlayerData.MyData[(int)DATA_ID_INDEX.ACTIVITY, 2] = new CMD_G_ActivityData { iID = 2, iType = 7, iState = (int)ENUM_ActiveStatus.ACTIVE_UNCOMPLETE, iPresent = 1 };
		// 57 identical items keyed 1 to 57, with iIndex 0 to 56, all in the pack position.
		for (int i = 0; i < 57; i++)
			PlayerData.MyData[(int)DATA_ID_INDEX.ITEM, i + 1] = new CMD_G_ItemData { iID = 3001, iCount = 1, iIndex = i, iPos = (int)ENUM_EQUIPPOS.PACK };
		PlayerData.MyData[(int)DATA_ID_INDEX.SKILL, 101] = new CMD_G_SkillData { iID = 101, Used = 1 };
		PlayerData.MyData[(int)DATA_ID_INDEX.SKILL, 102] = new CMD_G_SkillData { iID = 102 };
		PlayerData.GlobalData[(int)DATA_ID_INDEX.CUR_ACTIVE_DATA, 1] = new CMD_G_Announcement { iID = 1, cContent = "周末双倍经验" };

		// Functions still locked, with the grade and task that open them.
		MainUI.InitLayout();
		// Each call stores a FUNC record keyed by the function and marks that function off in
		// MainUI, after InitLayout has run.
		AddLockedFunc(MainUI.FUNC.TeamDuplicate, 15, 0);
		AddLockedFunc(MainUI.FUNC.ElmPower, 20, 0);
		AddLockedFunc(MainUI.FUNC.Rank, 12, 2001);
		AddLockedFunc(MainUI.FUNC.Sage, 10, 2001);
		AddLockedFunc(MainUI.FUNC.ProfiteerModel, 30, 0);

		// A status of 1 is online; a friend-line message from the server later overwrites these
		// values.
		AddFriend(SocialData.mFriends, 10002, "张三", 1);
		AddFriend(SocialData.mFriends, 10003, "李四", 0);
		AddFriend(SocialData.mFriends, 10004, "王五", 1);
		AddFriend(SocialData.mFriends, 10005, "安琪", 0);
		AddFriend(SocialData.mFriendsRequest, 10007, "赵六", 1);
		// Counts already used today; HandleGameNetMessage.OnSeek adds one to the matching counter
		// when the server confirms a visit.
		PlayerData.GlobalData[(int)DATA_ID_INDEX.SEEK] = new C_SeekData { iGoodWillTimes = 2, iSpiteTimes = 1 };
		AddSeek(DATA_ID_INDEX.SEEK_FRIEND, 10002, "张三", 18, 0);
		AddSeek(DATA_ID_INDEX.SEEK_FRIEND, 10003, "李四", 15, 1);
		AddSeek(DATA_ID_INDEX.SEEK_FRIEND, 10004, "王五", 11, 0);
		AddSeek(DATA_ID_INDEX.SEEK_SPITE, 10020, "孙八", 14, 0);
		AddSeek(DATA_ID_INDEX.SEEK_SPITE, 10021, "周九", 20, 0);
		// Records are keyed by category and ID, so the same player can appear here and in the
		// friend list; status 1 marks already visited.
		AddSeek(DATA_ID_INDEX.SEEK_RECORD, 10003, "李四", 15, 1);
		AddSeek(DATA_ID_INDEX.SEEK_RECORD, 10021, "周九", 20, 0);
		// Cleared before refilling so scene and room IDs from an earlier call do not remain.
		TeamDuplicateData.Destroy();
		foreach (int id in new[] { 101, 102, 103 })
			TeamDuplicateData.mScenesInfo[id] = new TeamDuplicateSceneData { mSceneInfo = new CMD_G_TeamDuplicateScene { iSceneID = id } };
		// Read in pairs: i = 0 gives room 1 in scene 101 with 2 members, i = 8 gives room 5 in
		// scene 101 with 4.
		int[] rooms = { 101, 2, 103, 4, 102, 1, 103, 3, 101, 4 };	// scene, members
		for (int i = 0; i < rooms.Length; i += 2)
			TeamDuplicateData.mRoomList[i / 2 + 1] = new CMD_G_TeamDuplicateRoom { iRoomID = i / 2 + 1, iSceneID = rooms[i], iCount = rooms[i + 1] };
		EnterGame.LoginSuc = true;
		EnterGame.mIsFirstEntry = true;
		Loading.NextLevelName = "Town";
	}

	/// <summary>
	/// Keyed by user ID, so adding an ID twice keeps only the later record.
	/// </summary>
	static void AddFriend(Dictionary<uint, object> list, uint id, string name, int status)
	{
		list[id] = new CMD_G_FriendData { dwF_UID = id, cF_NickName = name, iF_Status = status };
	}

	static void AddSeek(DATA_ID_INDEX index, uint id, string name, int level, int status)
	{
		PlayerData.GlobalData[(int)index, id] = new UserInfo { dwUserID = id, cUserName = name, iLevel = level, iStatus = status };
	}

	static void AddLockedFunc(MainUI.FUNC f, int grade, int task)
	{
		// The function's enum value, widened to long, is the record's key within FUNC.
		PlayerData.MyData[(int)DATA_ID_INDEX.FUNC, (long)f] = new CMD_G_FunctionOpen { iType = (int)f, iGrade = grade, iTaskID = task };
		MainUI.SetFunc(f, false);
	}

	// As the engine would: the town scene with its script, and a second of frames.
	public static GameObject StartTown()
	{
		GameObject town = new GameObject("Town");
		town.AddComponent<TownMain>();
		// The second of frames lets the town's scripts run their start-up before the object is
		// returned.
		EngineLoop.Run(1f);
		return town;
	}

	// An object by its path of names from a root, e.g. "Town/PanelUI/Button - Bag".
	public static GameObject Find(string path)
	{
		// Splitting into at most two parts keeps the rest of the path whole for Transform.Find:
		// "Town/PanelUI/Button - Bag" gives root name "Town" and "PanelUI/Button - Bag".
		string[] names = path.Split(new[] { '/' }, 2);
		foreach (GameObject root in EngineLoop.Roots)
		{
			// Destroyed roots compare equal to null in Unity and are passed over; when several
			// roots share the name, the first one holding the rest of the path wins.
			if (root == null || root.name != names[0])
				continue;
			if (names.Length == 1)
				return root;
			Transform t = root.transform.Find(names[1]);
			if (t != null)
				return t.gameObject;
		}
		return null;
	}

	// As the player's hand would: a click, then a second of frames; the server's answers to the click
	// come in meanwhile.
	public static bool Click(string path)
	{
		bool hit = UICamera.Click(Find(path));
		// The pause gives the receive thread time to queue the server's answers, so they are
		// handled during the frames that follow.
		Thread.Sleep(30);
		EngineLoop.Run(1f);
		return hit;
	}

	// Each active object indented, with its label's text or its sprite's name.
	public static string Screen()
	{
		StringBuilder sb = new StringBuilder();
		foreach (GameObject root in EngineLoop.Roots)
			if (root != null && root.activeSelf)
				Print(sb, root.transform, 0);
		return sb.ToString();
	}

	static void Print(StringBuilder sb, Transform t, int depth)
	{
		sb.Append(new string(' ', depth * 2)).Append(t.name);
		UILabel lb = t.GetComponent<UILabel>();
		UISprite sp = t.GetComponent<UISprite>();
		UISlider sl = t.GetComponent<UISlider>();
		if (sl != null)
			sb.Append(": ").Append(Mathf.RoundToInt(sl.sliderValue * 100)).Append('%');
		// A label's text is preferred to a sprite's name; a slider's percent can come before
		// either.
		if (lb != null)
			sb.Append(": \"").Append(lb.text).Append('"');
		else if (sp != null && !string.IsNullOrEmpty(sp.spriteName))
			sb.Append(": [").Append(sp.spriteName).Append(']');
		sb.AppendLine();
		foreach (Transform c in t)
			if (c.gameObject.activeSelf)
				Print(sb, c, depth + 1);
	}

	static void Main()
	{
		// UTF-8 output keeps the Chinese names and labels readable on the console.
		Console.OutputEncoding = Encoding.UTF8;
		Login();
		// Must follow Login, which locks this function along with the others.
		MainUI.SetFunc(MainUI.FUNC.TeamDuplicate, true);	// the example's player has the team dungeon open
		StartTown();
		Console.Write(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			line = line.Trim();
			// Other lines are ignored; the loop ends when input ends and ReadLine returns null.
			if (!line.StartsWith("click "))
				continue;
			// Six characters drop the "click " prefix.
			string path = line.Substring(6).Trim();
			Console.WriteLine("> click " + path + (Click(path) ? "" : "  (nothing there to click)"));
			Console.Write(Screen());
		}
	}
}
