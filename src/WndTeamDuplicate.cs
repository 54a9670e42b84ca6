/*
 * Shows team dungeon rooms as labels, filtered by scene through SortRoom. Opening initializes the
 * sort control, waits one frame, then sets the refresh state to WaitMessage. UpdateDisplay clears
 * the list and adds one label per room, named by room id and showing the scene name and member
 * count, placed 50 apart downward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/////////////////////////////////////////////////////
// 组队副本房间列表：按场景筛选，定时刷新
/////////////////////////////////////////////////////
public class WndTeamDuplicate : MasterWnd
{
	public SortRoom mSortRoom;
	public GameObject mRoomList;

	protected override IEnumerator InitDisplay()
	{
		mSortRoom.Init();
		// RefreshRoomList.Start 会复位状态，之后再开始刷新
		yield return null;
		RefreshRoomList.mState = RefreshRoomState.WaitMessage;
	}

	// obj：场景ID，-1 为全部；为空时按当前筛选刷新
	public override void UpdateDisplay(object obj)
	{
		// A boxed int such as 3 shows scene 3 only; null or any other type reuses
		// mSortRoom.mSceneID.
		int sceneID = obj is int ? (int)obj : mSortRoom.mSceneID;
		List<object> rooms = sceneID == -1 ? SortRoom.SortRoomList(TeamDuplicateData.mRoomList) : SortRoom.SortByID(TeamDuplicateData.mRoomList, sceneID);
		GlobalMethod.DestroyChildren(mRoomList.transform);
		for (int i = 0; i < rooms.Count; i++)
		{
			CMD_G_TeamDuplicateRoom room = (CMD_G_TeamDuplicateRoom)rooms[i];
			G_TeamDuplicate scene = default(G_TeamDuplicate);
			ScriptInfo.GetTeamDuplicate(room.iSceneID, 0, ref scene);
			UILabel lb = NGUITools.AddChild<UILabel>(mRoomList);
			lb.name = room.iRoomID.ToString();
			lb.text = ChatInput.BytesToString(scene.cSceneName) + " " + room.iCount + "人";
			lb.transform.localPosition = new Vector3(0f, -50f * i, 0f);
		}
	}
}
