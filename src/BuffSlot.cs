// Buff栏
public static class BuffSlot
{
	// 圣女的Buff组
	public static int sStaintessBuffGroup = 9;
}
