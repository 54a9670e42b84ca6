/*
 * Stores server data in two stores per instance: records keyed by index then ID, and one single
 * object per index. MyData and GlobalData are separate, statically shared instances. Lookups do
 * not throw on missing data. Missing tables are created empty, missing or wrongly typed values
 * come back as default or null, and assigning null removes an entry.
 */
using System;
using System.Collections.Generic;

// 服务器数据的索引
public enum DATA_ID_INDEX
{
	ME = 0,
	BUFFLIST = 1,
	PANDORA_BUFFLIST = 2,
	DEALY_QUEST = 3,
	FUNC = 4,
	SKILL = 5,			// 技能
	CLAN_MEMBER = 6,	// 公会成员
	CLAN_INVITE = 7,
	CLAN_RECORD = 8,
	DAILY_LOGIN = 9,
	ACTIVE_DATA = 10,
	CUR_ACTIVE_DATA = 11,
	OTHERTOWNINFO = 12,
	ACTIVITY = 13,
	ITEM = 14,
	SEEK = 33,			// 探访次数
	SEEK_FRIEND = 34,	// 今天可善意探访的玩家（UserInfo），其后按 SeekType 是可恶意探访的
	SEEK_SPITE = 35,
	SEEK_RECORD = 36,	// 今天的来访者（UserInfo）
}

/////////////////////////////////////////////////////
// 服务器发来的数据：先按索引，再按ID
/////////////////////////////////////////////////////
public class PlayerData
{
	public static PlayerData MyData = new PlayerData();
	public static PlayerData GlobalData = new PlayerData();

	readonly Dictionary<int, Dictionary<long, ValueType>> dictData = new Dictionary<int, Dictionary<long, ValueType>>();
	readonly Dictionary<int, object> dictSingle = new Dictionary<int, object>();

	// 该索引的数据表，没有数据时为空表
	public Dictionary<long, ValueType> GetDict(int index)
	{
		Dictionary<long, ValueType> dict;
		// An empty table is created and kept on first request, so writes through the returned
		// dictionary land in the store.
		if (!dictData.TryGetValue(index, out dict))
			dictData[index] = dict = new Dictionary<long, ValueType>();
		return dict;
	}

	public bool hasData(int index)
	{
		// True when the index holds a single object or a non-empty table.
		return dictSingle.ContainsKey(index) || GetDict(index).Count > 0;
	}

	public bool hasData(int index, long id)
	{
		return GetDict(index).ContainsKey(id);
	}

	public T GetData<T>(int index, long id)
	{
		ValueType v;
		// A missing ID and a type mismatch both give default(T), so a struct caller cannot tell
		// absence from a zeroed record.
		return GetDict(index).TryGetValue(id, out v) && v is T ? (T)(object)v : default(T);
	}

	public T GetData<T>(int index)
	{
		object v = this[index];
		return v is T ? (T)v : default(T);
	}

	public T GetData<T>()
	{
		// Returns the first single value of type T in dictionary order, and which one wins among
		// several matches is not defined.
		foreach (object v in dictSingle.Values)
			if (v is T)
				return (T)v;
		return default(T);
	}

	// 设为null即删除
	public ValueType this[int index, long id]
	{
		get { return GetData<ValueType>(index, id); }
		set
		{
			// Assigning null removes the record, and any other value adds or replaces it.
			if (value == null) GetDict(index).Remove(id);
			else GetDict(index)[id] = value;
		}
	}

	// 每个索引一个值
	public object this[int index]
	{
		get { object v; return dictSingle.TryGetValue(index, out v) ? v : null; }
		set
		{
			if (value == null) dictSingle.Remove(index);
			else dictSingle[index] = value;
		}
	}

	/// <summary>
	/// Empties both stores, along with every table GetDict created.
	/// </summary>
	public void Clear()
	{
		dictData.Clear();
		dictSingle.Clear();
	}
}
