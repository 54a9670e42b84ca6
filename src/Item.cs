// 物品
public class Item : BaseObj
{
	// 品质颜色：白、绿、蓝、紫、橙
	static readonly string[] arrColor = { "ffffff", "ffffff", "00ff00", "0096ff", "c800ff", "ffa000" };

	public CMD_G_ItemData Data;
	public G_ItemBase Base;
	public UILabel lbCount;

	/// <summary>
	/// val must box a CMD_G_ItemData or the cast throws. The count label is blank for counts of 1
	/// or less and shows the number from 2 up, so 5 shows "5".
	/// </summary>
	public override void Init(ValueType val)
	{
		Data = (CMD_G_ItemData)val;
		Base = GetBase(Data.iID);
		AssetBundleLoader.LoadAtlas("DynamicPrefabs/Icon/ICOItem", spIcon, null);
		spIcon.spriteName = Converter.RealTrim(ref Base.szIcon);
		lbCount.text = Data.iCount > 1 ? Data.iCount.ToString() : "";
	}

	public static G_ItemBase GetBase(int id)
	{
		G_ItemBase itBase = new G_ItemBase();
		ScriptInfo.GetItemBase(id, ref itBase);
		return itBase;
	}

	// 按品质着色的名字，最多 len 个字
	public static string ColorName(ref G_ItemBase itBase, int len)
	{
		// len caps the trimmed name, so len 4 on a six-character name keeps four characters.
		// iColor indexes arrColor and must be 0 to 5. The result is wrapped in an NGUI colour tag
		// that [-] closes.
		string name = Converter.RealTrim(ref itBase.szName);
		if (name.Length > len) name = name.Substring(0, len);
		return "[" + arrColor[itBase.iColor] + "]" + name + "[-]";
	}

	public static string ColorName(int id, int len)
	{
		G_ItemBase itBase = GetBase(id);
		return ColorName(ref itBase, len);
	}
}
