/*
 * Creates the main UI on Start and pumps network messages in Update, so handlers run on Unity's
 * main thread; MasterInfo and MasterName re-read the ME entry from PlayerData on every access.
 */
using UnityEngine;

/////////////////////////////////////////////////////
// 主城场景：创建主界面，每帧处理服务器的消息
/////////////////////////////////////////////////////
public class TownMain : MonoBehaviour
{
	public static CMD_G_MasterData GetMasterInfo()
	{
		return PlayerData.MyData.GetData<CMD_G_MasterData>((int)DATA_ID_INDEX.ME);
	}

	public static CMD_G_MasterData MasterInfo
	{
		get { return GetMasterInfo(); }
	}

	public static string MasterName
	{
		get { return GetMasterInfo().cNickName; }
	}

	void Start()
	{
		MainUI.Create(gameObject);
	}

	// 每帧处理服务器发来的消息
	void Update()
	{
		HandleGameNetMessage.Update();
	}
}
