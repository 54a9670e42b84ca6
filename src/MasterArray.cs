// 阵容
public static class MasterArray
{
	// 是否为城墙布阵
	public static bool mIsWallArmy;
}
