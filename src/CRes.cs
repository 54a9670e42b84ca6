using System.Collections.Generic;

// 资源图标
public static class CRes
{
	/// <summary>
	/// Only keys 1 and 2 exist; the indexer throws KeyNotFoundException for any other key.
	/// </summary>
	public static Dictionary<int, string> dictIconName = new Dictionary<int, string>
	{
		{ 1, "ico_jinbi" },
		{ 2, "ico_zuanshi" },
	};
}
