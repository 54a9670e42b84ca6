// 资源图标
public static class CRes
{
	public static XMap<int, string> dictIconName = new XMap<int, string>
	{
		{ 1, "ico_jinbi" },
		{ 2, "ico_zuanshi" },
	};
}
