/*
 * Holds static team-duplicate state shared across windows: scene info, the room list, the current
 * team room and flags, plus helpers that query rooms and send a create-room request. Destroy
 * resets all of it except mTeamRoomData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamDuplicateData : MonoBehaviour
{
	public static Dictionary<int, object> mScenesInfo = new Dictionary<int, object>();

	public static Dictionary<int, object> mRoomList = new Dictionary<int, object>();

	public static TeamRoomData mTeamRoomData = new TeamRoomData();

	public static TeamRoomEnum mRoomState = TeamRoomEnum.NULL;

	public static bool mAutoCheck = false;

	public static TeamWindowEnum mWindowState
	{
		get
		{
			// The room list window is checked first, so it wins if both windows exist.
			if (MasterWnd.GetInstance<WndTeamDuplicate>() != null)
			{
				return TeamWindowEnum.RoomList;
			}
			if (MasterWnd.GetInstance<WndTeamRoom>() != null)
			{
				return TeamWindowEnum.Room;
			}
			return TeamWindowEnum.NULL;
		}
	}

	public static int mRewardCount
	{
		get
		{
			G_ValueRange range = default(G_ValueRange);
			ScriptInfo.GetValueRange(1300, ref range);
			CMD_G_MasterData masterInfo = TownMain.GetMasterInfo();
			// Remaining runs are the range minimum minus the runs already fought, floored at zero:
			// a minimum of 5 with 7 runs fought gives 0.
			int left = (int)range.fMinVal - masterInfo.iTeamDuplicateFightingTimes;
			return (left >= 0) ? left : 0;
		}
	}


	private void Start()
	{
	}

	private void Update()
	{
	}

	public static bool IsRoomExist(int id)
	{
		if (mRoomList.ContainsKey(id))
		{
			return true;
		}
		return false;
	}

	public static void CreateRoom(int sceneID, int difficulty)
	{
		CMD_G_TeamDuplicateCreateRoom createRoom = default(CMD_G_TeamDuplicateCreateRoom);
		createRoom.dwUserID = PlayerInfo.m_dwGameID;
		createRoom.iSceneID = sceneID;
		createRoom.iDifficulty = difficulty;
		byte[] buffer = Converter.Struct2Bytes(createRoom);
		HandleGameNetMessage.SendNetData(buffer, CMD_GAME.MAIN_G_TEAM_DUPLICATE, CMD_GAME.SUB_G_TEAMDUPLICATE_CREATEROOM);
		GuideArrow.Pause();
	}

	public static void Destroy()
	{
		mScenesInfo.Clear();
		mRoomList.Clear();
		mRoomState = TeamRoomEnum.NULL;
		mAutoCheck = false;
	}
}
