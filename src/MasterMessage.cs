/*
 * Lazily created singleton that turns named requests into network packets. Send calls a method on
 * the instance by name through SendMessage. Each handler serialises its struct with
 * Converter.Struct2Bytes and sends it under a main and sub command.
 */
using UnityEngine;

/////////////////////////////////////////////////////
// 主角的网络消息
/////////////////////////////////////////////////////
public class MasterMessage : MonoBehaviour
{
	static MasterMessage mInstance;

	public static MasterMessage Instance
	{
		get
		{
			// A destroyed instance compares equal to null in Unity, so a new host object is made
			// on the next use.
			if (mInstance == null)
				mInstance = new GameObject("MasterMessage").AddComponent<MasterMessage>();
			return mInstance;
		}
	}

	public static void Send(string name, object arg)
	{
		Instance.SendMessage(name, arg);
	}

	// iCost 为负数：花费的钻石
	void SendBuyStamina(int iCost)
	{
		CMD_G_BuyStamina msg = new CMD_G_BuyStamina();
		msg.iCost = iCost;
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(msg), CMD_GAME.MAIN_G_MASTER, CMD_GAME.SUB_G_BUY_STAMINA);
	}

	void SendBuyGoods(BuyDialog.ST_BuyInfo info)
	{
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(info), CMD_GAME.MAIN_G_MARKET, CMD_GAME.SUB_G_BUY_GOODS);
	}

	// iIndex 是宝石孔
	void SendEmbedGem(CMD_G_ItemData data)
	{
		HandleGameNetMessage.SendNetData(Converter.Struct2Bytes(data), CMD_GAME.MAIN_G_ITEM, CMD_GAME.SUB_G_EMBED_GEM);
	}
}
