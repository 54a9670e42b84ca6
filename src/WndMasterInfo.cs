/*
 * Records the latest window's object in mGo on Awake; SendMessage builds a request with the own
 * game id, the target id and a detail byte, and sends it under MAIN_G_MASTER.
 */
using UnityEngine;

// 主角信息窗口：打开时 mGo 是它的对象；服务器回复玩家信息后打开
public class WndMasterInfo : MasterWnd
{
	public static GameObject mGo;

	void Awake()
	{
		mGo = gameObject;
	}

	// 请求玩家信息；bDetail 为真时要详细信息
	public static void SendMessage(uint dwUserID, bool bDetail)
	{
		CMD_G_MasterInfo_ARG arg = new CMD_G_MasterInfo_ARG();
		arg.dwUserID = PlayerInfo.m_dwGameID;
		arg.dwTargetID = dwUserID;
		arg.bDetail = (byte)(bDetail ? 1 : 0);
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(arg), CMD_GAME.MAIN_G_MASTER, CMD_GAME.SUB_G_MASTER_INFO);
	}
}
