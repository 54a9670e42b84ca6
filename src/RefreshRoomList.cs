/*
 * Sends a room-list update request on a repeating timer driven by the static mState. Once another
 * caller sets WaitMessage, each cycle reloads the countdown, spends mRefreshTime seconds in
 * CountTime, posts the request and returns to WaitMessage.
 */
using System;
using UnityEngine;

public class RefreshRoomList : MonoBehaviour
{
	public float mRefreshTime = 10f;

	public float mDelayTiem;

	public static RefreshRoomState mState;


	private void Start()
	{
		// mState is static, so any instance that starts halts a running cycle until something sets
		// the state again.
		mState = RefreshRoomState.NULL;
		mDelayTiem = mRefreshTime;
	}

	private void Update()
	{
		switch (mState)
		{
			case RefreshRoomState.NULL:
				break;
			case RefreshRoomState.WaitMessage:
				mDelayTiem = mRefreshTime;
				mState = RefreshRoomState.CountTime;
				break;
			case RefreshRoomState.CountTime:
				mDelayTiem -= Time.deltaTime;
				if (mDelayTiem <= 0f)
				{
					mState = RefreshRoomState.SendRefresh;
				}
				break;
			case RefreshRoomState.SendRefresh:
			{
					mState = RefreshRoomState.WaitMessage;
					CMD_G_TeamDuplicateEnter enter = default(CMD_G_TeamDuplicateEnter);
					enter.dwUserID = PlayerInfo.m_dwGameID;
					byte[] buffer = Converter.Struct2Bytes(enter);
					HandleGameNetMessage.PostNetData(buffer, CMD_GAME.MAIN_G_TEAM_DUPLICATE, CMD_GAME.SUB_G_TEAMDUPLICATE_UPDATROOM);
					break;
			}
		}
	}
}
