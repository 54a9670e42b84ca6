/*
 * Wraps the activity records held under ACTIVITY in PlayerData.MyData. Each static query walks
 * them in the dictionary's order and returns on the first match, so nothing is cached between
 * calls.
 */
using System.Collections.Generic;

public enum ENUM_ActiveStatus
{
	ACTIVE_UNCOMPLETE = 0,
	ACTIVE_COMPLETED = 1,
	ACTIVE_REWARDED = 2,
	ACTIVE_CLOSED = 3,
}

/////////////////////////////////////////////////////
// 活动：来自服务器发来的活动数据
/////////////////////////////////////////////////////
public class ActivitiesData
{
	public CMD_G_ActivityData Data;

	ActivitiesData(CMD_G_ActivityData data)
	{
		Data = data;
	}

	static IEnumerable<CMD_G_ActivityData> All()
	{
		// Every value in the ACTIVITY dictionary must be a CMD_G_ActivityData, or the cast in the
		// loop throws.
		foreach (CMD_G_ActivityData p in PlayerData.MyData.GetDict((int)DATA_ID_INDEX.ACTIVITY).Values)
			yield return p;
	}

	// 该类型中未关闭的活动
	public static ActivitiesData GetCurDataByType(int type)
	{
		foreach (CMD_G_ActivityData p in All())
			if (p.iType == type && p.iState != (int)ENUM_ActiveStatus.ACTIVE_CLOSED)
				return new ActivitiesData(p);
		return null;
	}

	public static ActivitiesData GetByID(int id)
	{
		foreach (CMD_G_ActivityData p in All())
			if (p.iID == id)
				return new ActivitiesData(p);
		return null;
	}

	public static bool HasActivity()
	{
		foreach (CMD_G_ActivityData p in All())
			if (p.iState != (int)ENUM_ActiveStatus.ACTIVE_CLOSED)
				return true;
		return false;
	}

	// 有未领取的推送礼物
	public static bool hasPresent()
	{
		foreach (CMD_G_ActivityData p in All())
			if (p.iPresent > 0)
				return true;
		return false;
	}

	public int GetCompeleteState()
	{
		// The raw state number, to be read as ENUM_ActiveStatus.
		return Data.iState;
	}
}
