/*
 * Derives VIP status from the master data, re-read on every access: left time is the end time
 * minus the current Unix time, floored at 0, and the grade counts only while time remains.
 * IsVIPFull compares with the last grade-list entry, and GetGiftID is 0 when not VIP or when the
 * gift is taken.
 */
using System;

// VIP状态：来自主角数据
public static class VIPData
{
	static CMD_G_MasterData Me
	{
		get { return TownMain.GetMasterInfo(); }
	}

	// 剩余秒数
	public static long GetLeftTime()
	{
		long left = Me.lVipEndTime - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		return left > 0 ? left : 0;
	}

	// 没有VIP时为0
	public static int GetGrade()
	{
		return GetLeftTime() > 0 ? Me.iVipGrade : 0;
	}

	public static bool IsVIP()
	{
		return GetGrade() > 0;
	}

	// 已是等级表中最高级
	public static bool IsVIPFull()
	{
		G_VipGradeList list = new G_VipGradeList();
		ScriptInfo.GetVipGradeList(ref list);
		return GetGrade() == list.iGradeList[list.iGradeNum - 1];
	}

	// 当前等级的表行
	public static G_VipType GetVipType()
	{
		G_VipType vipType = new G_VipType();
		ScriptInfo.GetVipTypeInfo(GetGrade(), ref vipType);
		return vipType;
	}

	// 今天未领取的礼包，已领取为0
	public static int GetGiftID()
	{
		if (!IsVIP() || Me.iVipGiftGot != 0)
			return 0;
		return GetVipType().iGiftID;
	}
}
