// 建筑数据
public static class BuildingDataInfo
{
	// 没有该建筑时为0
	public static int GetBuildingType(int iBuildingID)
	{
		G_BuildingBase row = new G_BuildingBase();
		// Find takes the row by ref; the row's iType after the search is returned.
		ScriptInfo.Find(r => r.iID == iBuildingID, ref row);
		return row.iType;
	}
}
