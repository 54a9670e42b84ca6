/*
 * Holds the protocol's command numbers and the message structs sent or stored as game data. A main
 * and a sub number travel as two ushorts in the header HandleGameNetMessage writes, and structs
 * marked Sequential are turned into bytes field by field in declaration order by
 * Converter.Struct2Bytes. Strings and arrays of fixed size use MarshalAs with SizeConst, and
 * Unicode strings take two bytes per character.
 */
using System.Runtime.InteropServices;

// 游戏协议：主命令与子命令
public static class CMD_GAME
{
	public const int MAIN_G_MASTER = 2;
	public const int SUB_G_BUY_STAMINA = 21;
	// 商店、背包、技能格子
	public const int MAIN_G_ITEM = 7;
	public const int SUB_G_EMBED_GEM = 5;
	public const int MAIN_G_MARKET = 11;
	/// <summary>
	/// Sub numbers repeat across mains, 1 alone appearing under five of them, so a sub only names a
	/// message together with its main, as HandleGameNetMessage.Update checks.
	/// </summary>
	public const int SUB_G_BUY_GOODS = 1;

	// VIP
	public const int MAIN_G_VIP = 12;
	public const int SUB_G_VIP_BUY = 1;		// 购买、续费、升级
	public const int SUB_G_VIP_GIFT = 2;	// 领取每日礼包

	// 社交
	public const int SUB_G_MASTER_INFO = 22;
	public const int MAIN_G_CLAN = 8;
	public const int SUB_G_CLAN_LIST_MEMBER = 3;
	public const int MAIN_G_FRIEND_EVENT = 9;
	public const int SUB_G_FRIEND_LINE = 1;		// 好友在线状态
	public const int SUB_G_FRIEND_ACCEPT = 2;	// 接受全部请求
	public const int SUB_G_FRIEND_REJECT = 3;	// 拒绝全部请求
	public const int MAIN_G_SEEK = 10;
	public const int SUB_G_SEEK_GOODWILL = 1;	// 善意探访
	public const int SUB_G_SEEK_SPITE = 2;		// 恶意探访

	// 组队副本
	public const int MAIN_G_TEAM_DUPLICATE = 15;
	public const int SUB_G_TEAMDUPLICATE_CREATEROOM = 1;
	public const int SUB_G_TEAMDUPLICATE_UPDATROOM = 2;		// 请求房间列表
	public const int SUB_G_TEAMDUPLICATE_INVITEPLAYER = 3;
}

// VIP：领取礼包时只用 dwUserID
[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_VIP_ARG
{
	/// <summary>
	/// Four fields of 4, 4, 4 and 1 bytes marshal to 16 bytes, the last three being padding to the
	/// 4-byte alignment.
	/// </summary>
	public uint dwUserID;
	public int iVipGrade;
	public int iParam;
	public byte bNomal;		// 0为升级
}

// 组队副本
[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_TeamDuplicateScene
{
	public int iSceneID;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_TeamDuplicateRoom
{
	public int iRoomID;
	public int iSceneID;
	public int iCount;		// 人数
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_TeamDuplicateCreateRoom
{
	/// <summary>
	/// 12 bytes on the wire: ID, scene and difficulty.
	/// </summary>
	public uint dwUserID;
	public int iSceneID;
	public int iDifficulty;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_TeamDuplicateEnter
{
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_TeamDuplicateInvitePlayer
{
	/// <summary>
	/// Sender, invited friend and the room's scene and difficulty, six 4-byte fields, 24 bytes in
	/// all.
	/// </summary>
	public uint dwUserID;
	public uint dwFirendID;
	public int iRoomID;
	public int iSceneID;
	public int iDifficulty;
	public int iType;		// SocialType：好友或公会成员
}

// 主角数据
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct CMD_G_MasterData
{
	public uint dwUserID;
	/// <summary>
	/// Reserves 32 UTF-16 characters, 64 bytes, one of them the terminating zero, so names over 31
	/// characters are cut.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cNickName;
	public int iOccupation;
	public int iGrade;
	public int iGradeXp;
	public int iStamina;
	public int iWorker;
	public int iMaxWorker;
	public int iDiamond;
	public int iGold;
	public int iFood;
	public int iVipGrade;
	/// <summary>
	/// After 108 bytes of earlier fields the marshaller pads 4 bytes so this long starts at offset
	/// 112, giving 128 bytes for the whole struct.
	/// </summary>
	public long lVipEndTime;		// VIP到期时间（UTC秒）
	public int iVipGiftGot;			// 今天已领取VIP礼包
	public int iTeamDuplicateFightingTimes;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_BuffData
{
	public int iID;
	public int iGroup;
	public int iLeftTime;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_DailyQuestData
{
	public int iID;
	public int iCurrent;
	public int iFinish;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_DailyLogin
{
	public int iDay;
	public byte bReward;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_ActiveData
{
	public int iActive;
	public int iLevel;
	/// <summary>
	/// The reward flags always marshal as 8 bytes; Host.Login supplies 8.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
	public byte[] bReward;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct CMD_G_Announcement
{
	public int iID;
	/// <summary>
	/// 256 characters, 512 bytes, including the terminating zero.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
	public string cContent;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_EnterTown_Others_Suc
{
	public uint dwUserID;
	/// <summary>
	/// 32 ints, 128 bytes, after the ID.
	/// </summary>
	[MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
	public int[] iOpenFunction;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_FunctionOpen
{
	public int iType;
	public int iGrade;
	public int iTaskID;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_ActivityData
{
	public int iID;
	public int iType;
	public int iState;		// ENUM_ActiveStatus
	public int iPresent;	// 未领取的推送礼物
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_ItemData
{
	public int iID;
	public int iCount;
	public int iIndex;
	public int iPos;		// ENUM_EQUIPPOS
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_SkillData
{
	public int iID;
	public int Used;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_MarketPersonalInfo
{
	public int iGoodsID;
	public int iType;
	public int iNum;		// 原价
	public int iNowNum;
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct CMD_G_ClanMember
{
	public uint dwUserID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cNickName;
	/// <summary>
	/// ClanData.IsClanLeader tests this value against 1.
	/// </summary>
	public int iPosition;	// 1 会长
	public int iLevel;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_BuyStamina
{
	public int iCost;
}

// 社交
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct CMD_G_FriendData
{
	public uint dwF_UID;
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cF_NickName;
	/// <summary>
	/// HandleGameNetMessage.OnFriendLine rewrites this to 0 or 1 from the server's online list.
	/// </summary>
	public int iF_Status;	// 1 在线
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
public struct CMD_G_Friend_ARG
{
	public uint dwUserID;
	public uint dwF_UID;	// 0 为全部
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
	public string cF_NickName;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_Seek
{
	public uint dwUserID;
	public uint dwFID;		// 被探访的玩家
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_ClanListMember
{
	public uint dwUserID;
}

[StructLayout(LayoutKind.Sequential)]
public struct CMD_G_MasterInfo_ARG
{
	public uint dwUserID;
	public uint dwTargetID;
	public byte bDetail;
}

// 探访列表中的玩家
public struct UserInfo
{
	public uint dwUserID;
	public int iStatus;		// 1 已探访
	public string cUserName;
	public int iLevel;
}

// 今天的探访次数
public struct C_SeekData
{
	/// <summary>
	/// HandleGameNetMessage.OnSeek adds one to the matching used count for each confirmed visit.
	/// </summary>
	public int iGoodWillTimes;	// 善意探访已用
	public int iSpiteTimes;		// 恶意探访已用
	public int iAddSpiteTimes;	// 购买的恶意探访
}
