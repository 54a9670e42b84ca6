// VIP特权
public static class VIPMain
{
	// 该等级的特权描述，每行一条
	public static string GetVipPrivilegeDesc(int iGrade)
	{
		G_VipPriList list = new G_VipPriList();
		ScriptInfo.GetVipPriList(iGrade, ref list);
		// An unknown grade leaves iPriNum 0 and gives an empty string; iPriList must hold at least
		// iPriNum ids.
		string[] desc = new string[list.iPriNum];
		for (int i = 0; i < list.iPriNum; i++)
		{
			G_VipPrivilege pri = new G_VipPrivilege();
			ScriptInfo.GetVipPrivilege(list.iPriList[i], ref pri);
			desc[i] = Converter.RealTrim(pri.cPrides);
		}
		return string.Join("\n", desc);
	}

	public static int GetVipPrivilegeCount(int iGrade)
	{
		G_VipPriList list = new G_VipPriList();
		ScriptInfo.GetVipPriList(iGrade, ref list);
		// Also 0 for a grade with no row.
		return list.iPriNum;
	}
}
