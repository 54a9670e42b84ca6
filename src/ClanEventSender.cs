// 公会的网络消息
public class ClanEventSender
{
	public static readonly ClanEventSender Sender = new ClanEventSender();

	// 请求公会成员列表
	public void SendClanListMember()
	{
		CMD_G_ClanListMember msg = new CMD_G_ClanListMember();
		msg.dwUserID = PlayerInfo.m_dwGameID;
		// The 4-byte struct holds only the player's own ID and goes out under the clan main and
		// member-list sub numbers.
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(msg), CMD_GAME.MAIN_G_CLAN, CMD_GAME.SUB_G_CLAN_LIST_MEMBER);
	}
}
