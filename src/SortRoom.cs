using System;
using System.Collections.Generic;
using UnityEngine;

public class SortRoom : MonoBehaviour
{
	/// <summary>
	/// This offset pushes rooms with more than 3 members into a separate band of keys. Scene ids
	/// must stay below it, or rooms would land in the wrong band.
	/// </summary>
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
			G_TeamDuplicate gSC = default(G_TeamDuplicate);
			// A failed lookup is logged but still adds an entry, built from the default struct's
			// name.
			if (ScriptInfo.GetTeamDuplicate(((TeamDuplicateSceneData)item.Value).mSceneInfo.iSceneID, 0, ref gSC) <= 0)
			{
				Debug.LogError("读取脚本失败，id = " + ((TeamDuplicateSceneData)item.Value).mSceneInfo.iSceneID);
			}
			string text = ChatInput.BytesToString(gSC.cSceneName);
			mLimitList.items.Add(text);
			// Scenes that share a display name map to the first id seen.
			if (!mNameToIDs.ContainsKey(text))
			{
				mNameToIDs.Add(text, ((TeamDuplicateSceneData)item.Value).mSceneInfo.iSceneID);
			}
		}
		mLimitList.onSelectionChange = OnSelectionChange;
	}

	private void OnSelectionChange(string item)
	{
		// -1 stands for no scene filter.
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
		Dictionary<int, object> xMap = data;
		Dictionary<int, List<object>> xMap2 = new Dictionary<int, List<object>>();
		foreach (KeyValuePair<int, object> item in xMap)
		{
			CMD_G_TeamDuplicateRoom cMD_G_TeamDuplicateRoom = (CMD_G_TeamDuplicateRoom)item.Value;
			// Example: scene 5 with 4 members gets key 10005, while scene 5 with 2 members stays
			// at 5.
			int key = cMD_G_TeamDuplicateRoom.iSceneID + ((cMD_G_TeamDuplicateRoom.iCount > 3) ? mSortKey : 0);
			if (!xMap2.ContainsKey(key))
			{
				xMap2.Add(key, new List<object>());
			}
			xMap2[key].Add(item.Value);
		}
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, List<object>> item2 in xMap2)
		{
			list.Add(item2.Key);
		}
		list.Sort();
		List<object> list2 = new List<object>();
		// Rooms that are not full come first, with higher scene ids first. The rooms with more
		// than 3 members follow in the same order. Order within a key follows map iteration.
		for (int num = list.Count - 1; num >= 0; num--)
		{
			if (list[num] < mSortKey)
			{
				foreach (object item3 in xMap2[list[num]])
				{
					list2.Add(item3);
				}
			}
		}
		for (int num2 = list.Count - 1; num2 >= 0; num2--)
		{
			if (list[num2] >= mSortKey)
			{
				foreach (object item4 in xMap2[list[num2]])
				{
					list2.Add(item4);
				}
			}
		}
		return list2;
	}

	public static List<object> SortByID(Dictionary<int, object> data, int sceneID)
	{
		// Filtering works on a copy, so the shared room map is never modified.
		Dictionary<int, object> xMap = new Dictionary<int, object>(data);
		List<int> list = new List<int>();
		foreach (KeyValuePair<int, object> datum in data)
		{
			CMD_G_TeamDuplicateRoom cMD_G_TeamDuplicateRoom = (CMD_G_TeamDuplicateRoom)datum.Value;
			if (cMD_G_TeamDuplicateRoom.iSceneID != sceneID)
			{
				list.Add(datum.Key);
			}
		}
		foreach (int item in list)
		{
			xMap.Remove(item);
		}
		return SortRoomList(xMap);
	}
}
