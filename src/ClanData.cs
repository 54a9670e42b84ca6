// 公会数据：没有公会时 MyData 为null
public class ClanData : PlayerData
{
	/// <summary>
	/// Hides PlayerData.MyData with a ClanData; Host.Login sets it to null.
	/// </summary>
	public static new ClanData MyData;
	public static new ClanData GlobalData = new ClanData();

	public bool IsClanLeader(uint dwUserID)
	{
		// Reads the member's record in this clan's CLAN_MEMBER set; position 1 means leader.
		return GetData<CMD_G_ClanMember>((int)DATA_ID_INDEX.CLAN_MEMBER, dwUserID).iPosition == 1;
	}
}
