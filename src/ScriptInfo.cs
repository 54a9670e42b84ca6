/*
 * Reads game configuration tables from Data/ScriptInfo.json beside the application and serves
 * keyed lookups over them. Table<T> parses the file once into a shared root element, then for each
 * row type deserializes every top-level property named after that type into one List<T> and caches
 * it per type. Find runs a predicate over that cached list, and the Get methods are one-line keyed
 * lookups on it that fill the ref row and return 1, or return 0. Text fields are JSON strings that
 * become UTF-8 byte arrays through BytesConverter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

[StructLayout(LayoutKind.Sequential)]
public struct G_ValueRange
{
	public int iID;
	public float fMinVal;
	public float fMaxVal;
}

[StructLayout(LayoutKind.Sequential)]
public struct G_MasterExperience
{
	public int iGrade;
	public int iMaxExp;		// 升级所需经验，负数
}

[StructLayout(LayoutKind.Sequential)]
public struct G_ItemBase
{
	public int iID;
	public int iTID;
	public int iColor;
	public byte[] szName;
	public byte[] szIcon;
}

/////////////////////////////////////////////////////
// 配置表：首次使用时从数据文件读取
/////////////////////////////////////////////////////
public static partial class ScriptInfo
{
	// 名字等字段在数据文件中是文本，读成UTF-8字节
	class BytesConverter : JsonConverter<byte[]>
	{
		/// <summary>
		/// Each JSON string becomes its UTF-8 bytes, so byte[] fields such as szName hold text
		/// rather than a number array.
		/// </summary>
		public override byte[] Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o) { return Encoding.UTF8.GetBytes(reader.GetString()); }
		public override void Write(Utf8JsonWriter writer, byte[] v, JsonSerializerOptions o) { writer.WriteStringValue(Converter.Bytes2String(v)); }
	}

	static JsonElement root;
	static bool bLoaded;
	/// <summary>
	/// Keyed by row type, and only Table&lt;T&gt; writes it, always storing a List&lt;T&gt; under
	/// typeof(T), so its cast matches.
	/// </summary>
	static readonly Dictionary<Type, object> dictTable = new Dictionary<Type, object>();

	public static List<T> Table<T>()
	{
		object table;
		// A cached type returns the same list object, so a change a caller makes to it is seen by
		// every later lookup.
		if (dictTable.TryGetValue(typeof(T), out table))
			return (List<T>)table;
		// The file is parsed only on the first call for any type; if reading or parsing throws,
		// bLoaded stays false and the next call tries again.
		if (!bLoaded)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Data", "ScriptInfo.json");
			root = JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }).RootElement;
			bLoaded = true;
		}
		// The row structs use public fields, not properties, so without IncludeFields every row
		// would come back empty.
		JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		options.Converters.Add(new BytesConverter());
		// 同名的表可以分段写在文件中，按顺序合并
		List<T> list = new List<T>();
		// Two G_VipType properties with 3 and 2 rows give one list of 5 rows in file order; a type
		// with no property gets an empty list, which is cached too.
		foreach (JsonProperty p in root.EnumerateObject())
			if (p.Name == typeof(T).Name)
				list.AddRange(p.Value.Deserialize<List<T>>(options));
		dictTable[typeof(T)] = list;
		return list;
	}

	// 找到返回1，否则返回0且不改动row
	public static int Find<T>(Predicate<T> match, ref T row)
	{
		// FindIndex returns the first match, so with duplicate keys the earliest row in the merged
		// list wins; the second Table<T> call hits the cache.
		int i = Table<T>().FindIndex(match);
		if (i < 0)
			return 0;
		row = Table<T>()[i];
		return 1;
	}

	public static int GetValueRange(int id, ref G_ValueRange row)
	{
		return Find(r => r.iID == id, ref row);
	}

	public static int GetMasterExperience(int grade, ref G_MasterExperience row)
	{
		return Find(r => r.iGrade == grade, ref row);
	}

	public static int GetItemBase(int id, ref G_ItemBase row)
	{
		return Find(r => r.iID == id, ref row);
	}
}

// 商店商品，价格为负数
public struct G_MarketNormalGoods
{
	public int iGoodsID;
	public int iGold;
	public int iDiamod;
	public int iItemID;
	public int iNum;
	public int iGoodsStatus;
}

public struct G_MarketMallGoods
{
	public int iGoodsID;
	public int iMarket;		// ShopWnd.ShopType
	public int iDiamod;
	public int iOnceNum;
}

public struct G_MarketBlackGoods
{
	public int iID;
	public int iGoodsID;
	public int iMarket;
	public int iGold;
	public int iDiamod;
	public int iOnceNum;
}

public struct G_SkillBase
{
	public int iID;
	public byte[] szName;
	public byte[] szIcon;
	public byte[] szDesc;
}

// 组队副本场景，每个难度一行
public struct G_TeamDuplicate
{
	public int iSceneID;
	public int iDifficulty;
	public byte[] cSceneName;
}

public static partial class ScriptInfo
{
	public static int GetMarketNormalGood(int id, ref G_MarketNormalGoods row)
	{
		return Find(r => r.iGoodsID == id, ref row);
	}

	public static int GetMarketMallGood(int id, ref G_MarketMallGoods row)
	{
		// Mall and personal goods share this table and differ only by iMarket, compared with the
		// ShopType value (Mall is 2, Personal is 5).
		return Find(r => r.iGoodsID == id && r.iMarket == (int)ShopWnd.ShopType.Mall, ref row);
	}

	public static int G_GetMarketPersonal(int id, ref G_MarketMallGoods row)
	{
		return Find(r => r.iGoodsID == id && r.iMarket == (int)ShopWnd.ShopType.Personal, ref row);
	}

	public static int GetMarketBlackGood(int id, ref G_MarketBlackGoods row)
	{
		return Find(r => r.iGoodsID == id, ref row);
	}

	public static int GetSkillBase(int id, ref G_SkillBase row)
	{
		return Find(r => r.iID == id, ref row);
	}

	public static int GetTeamDuplicate(int sceneID, int difficulty, ref G_TeamDuplicate row)
	{
		return Find(r => r.iSceneID == sceneID && r.iDifficulty == difficulty, ref row);
	}
}

public struct G_VipType
{
	public int iGrade;
	public int iDiamod;		// 价格，负数
	public byte[] cName;
	public byte[] cPicName;
	public int iTime;		// 天
	public int iGiftID;
	public int iR;
	public int iG;
	public int iB;
}

public static partial class ScriptInfo
{
	// 没有该等级时返回0
	public static int GetVipTypeInfo(int grade, ref G_VipType row)
	{
		return Find(r => r.iGrade == grade, ref row);
	}
}

public struct G_VipPrivilege
{
	public int iID;
	public int iPriType;		// E_VIP_Define
	public float fPriProperty;	// 建筑特权为建筑ID
	public byte[] cPrides;
}

// 每个等级的特权
public struct G_VipPriList
{
	public int iGrade;
	public int iPriNum;
	public int[] iPriList;
}

// VIP等级，从低到高
public struct G_VipGradeList
{
	public int iGradeNum;
	public int[] iGradeList;
}

public struct G_NomalValue
{
	public int iType;	// 1为货币
	public int iID;
	public int iCount;
}

public struct G_BuildingBase
{
	public int iID;
	public int iType;
}

public static partial class ScriptInfo
{
	public static int GetVipPrivilege(int id, ref G_VipPrivilege row)
	{
		return Find(r => r.iID == id, ref row);
	}

	public static int GetVipPriList(int grade, ref G_VipPriList row)
	{
		return Find(r => r.iGrade == grade, ref row);
	}

	public static int GetVipGradeList(ref G_VipGradeList row)
	{
		// Matches any row, so this yields the first row of the table, or 0 if the table is empty.
		return Find(r => true, ref row);
	}

	// VIP4、VIP5的价格：减去当前等级剩余时间的价值（当前价格 × 剩余时间 / 该等级时长），同等级续费不减；价格为负数，最多为0
	public static void G_VIP4Cost(int iCurCost, int iNewCost, ref int iCost, ref long lLeftTime)
	{
		G_VipType kCur = new G_VipType();
		// Worked case: current -300, new -500, 15 days left (1296000 s) on a 30-day tier gives
		// -300*1296000/2592000 = -150. The current tier is found by price, so the first row with
		// that iDiamod is used; equal prices or no such row give 0 credit.
		long lCredit = iCurCost != iNewCost && Find(r => r.iDiamod == iCurCost, ref kCur) != 0 ? iCurCost * lLeftTime / (kCur.iTime * 86400L) : 0;
		// Continuing: -500 - (-150) = -350; Math.Min holds the result at 0 when the credit
		// outweighs the new price.
		iCost = (int)Math.Min(0, iNewCost - lCredit);
	}
}
