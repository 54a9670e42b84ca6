/*
 * Fills a scene filter popup from the loaded scene data and orders team-duplicate rooms for
 * display. Picking a popup entry maps the scene name back to a scene id through mNameToIDs and
 * redraws WndTeamDuplicate with that id. SortByID narrows a room map to one scene before handing
 * it to SortRoomList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SortRoom : MonoBehaviour
{
	public static int mSortKey = 10000;

	public UIPopupList mLimitList;

	public int mSceneID;

	private Dictionary<string, int> mNameToIDs = new Dictionary<string, int>();

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void Init()
	{
		mLimitList.items.Clear();
		mLimitList.items.Add("全部");
		foreach (KeyValuePair<int, object> item in TeamDuplicateData.mScenesInfo)
		{
			G_TeamDuplicate scene = default(G_TeamDuplicate);
			// A failed script lookup is only logged, and the zero-valued scene struct still adds a
			// popup entry.
			if (ScriptInfo.GetTeamDuplicate(((TeamDuplicateSceneData)item.Value).mSceneInfo.iSceneID, 0, ref scene) <= 0)
			{
				Debug.LogError("读取脚本失败，id = " + ((TeamDuplicateSceneData)item.Value).mSceneInfo.iSceneID);
			}
			string text = ChatInput.BytesToString(scene.cSceneName);
			mLimitList.items.Add(text);
			// Only the first scene id is kept for a repeated name, so a later scene with the same
			// name cannot be picked by name.
			if (!mNameToIDs.ContainsKey(text))
			{
				mNameToIDs.Add(text, ((TeamDuplicateSceneData)item.Value).mSceneInfo.iSceneID);
			}
		}
		mLimitList.onSelectionChange = OnSelectionChange;
	}

	private void OnSelectionChange(string item)
	{
		if (item == "全部")
		{
			mSceneID = -1;
		}
		else
		{
			mSceneID = mNameToIDs[item];
		}
		MasterWnd.UpdateDisplay<WndTeamDuplicate>(mSceneID);
	}

	public static List<object> SortRoomList(Dictionary<int, object> data)
	{
		Dictionary<int, List<object>> roomsByKey = new Dictionary<int, List<object>>();
		foreach (KeyValuePair<int, object> item in data)
		{
			CMD_G_TeamDuplicateRoom room = (CMD_G_TeamDuplicateRoom)item.Value;
			// Rooms holding more than three players are pushed past mSortKey: scene 5 with 2
			// players gets key 5, and with 4 players it gets key 10005.
			int key = room.iSceneID + ((room.iCount > 3) ? mSortKey : 0);
			if (!roomsByKey.ContainsKey(key))
			{
				roomsByKey.Add(key, new List<object>());
			}
			roomsByKey[key].Add(item.Value);
		}
		List<int> keys = new List<int>();
		foreach (KeyValuePair<int, List<object>> item in roomsByKey)
		{
			keys.Add(item.Key);
		}
		keys.Sort();
		List<object> sorted = new List<object>();
		// Keys below mSortKey come out first in descending order, then the remaining keys in
		// descending order; for keys 3, 5 and 10005 the order is 5, 3, 10005.
		for (int i = keys.Count - 1; i >= 0; i--)
		{
			if (keys[i] < mSortKey)
			{
				foreach (object room in roomsByKey[keys[i]])
				{
					sorted.Add(room);
				}
			}
		}
		for (int i = keys.Count - 1; i >= 0; i--)
		{
			if (keys[i] >= mSortKey)
			{
				foreach (object room in roomsByKey[keys[i]])
				{
					sorted.Add(room);
				}
			}
		}
		return sorted;
	}

	public static List<object> SortByID(Dictionary<int, object> data, int sceneID)
	{
		// Works on a copy, so the caller's map keeps every room.
		Dictionary<int, object> rooms = new Dictionary<int, object>(data);
		List<int> otherRooms = new List<int>();
		foreach (KeyValuePair<int, object> item in data)
		{
			CMD_G_TeamDuplicateRoom room = (CMD_G_TeamDuplicateRoom)item.Value;
			if (room.iSceneID != sceneID)
			{
				otherRooms.Add(item.Key);
			}
		}
		foreach (int id in otherRooms)
		{
			rooms.Remove(id);
		}
		return SortRoomList(rooms);
	}
}
