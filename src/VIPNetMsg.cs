// VIP消息
public static class VIPNetMsg
{
	// 购买或续费；bNomal 为假时是升级
	public static void SendVIPRequest(int iVipGrade, int iParam, bool bNomal)
	{
		CMD_G_VIP_ARG arg = new CMD_G_VIP_ARG();
		arg.dwUserID = PlayerInfo.m_dwGameID;
		arg.iVipGrade = iVipGrade;
		arg.iParam = iParam;
		// The flag goes out as a byte, 1 for true and 0 for false, and Converter.Struct2Bytes
		// serializes the struct.
		arg.bNomal = (byte)(bNomal ? 1 : 0);
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(arg), CMD_GAME.MAIN_G_VIP, CMD_GAME.SUB_G_VIP_BUY);
	}

	// 领取今天的礼包
	public static void SendVIPGiftRequest()
	{
		// Only the user id is set; grade, param and flag keep their defaults.
		CMD_G_VIP_ARG arg = new CMD_G_VIP_ARG();
		arg.dwUserID = PlayerInfo.m_dwGameID;
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(arg), CMD_GAME.MAIN_G_VIP, CMD_GAME.SUB_G_VIP_GIFT);
	}
}
