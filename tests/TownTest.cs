using System;
using System.IO;
using GameServer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test: a fresh engine, the example's login data and a stand-in server on a free port.
public abstract class TownTest : IDisposable
{
	/// <summary>
	/// Port 0 lets the system pick a free port, which is read back through Server.Port.
	/// </summary>
	protected readonly StandInServer Server = new StandInServer(0);

	protected TownTest()
	{
		EngineLoop.Reset();
		UICamera.Reset();
		MasterWnd.lastWindow = null;
		// Deleting the saved activity notice files keeps one test's files from changing what the
		// next test sees.
		foreach (string f in new[] { "ActivityNoticeInfo", "ActivityNoticeDesc" })
			File.Delete(Path.Combine(Application.persistentDataPath, f));
		// Set before Login so the login connects to this test's server.
		HandleGameNetMessage.ServerAddress = "localhost:" + Server.Port;
		Host.Login();
	}

	public void Dispose()
	{
		HandleGameNetMessage.Close();
		Server.Stop();
	}

	protected static GameObject Find(string path)
	{
		return Host.Find(path);
	}

	protected static T Get<T>(string path) where T : Component
	{
		return Find(path).GetComponent<T>();
	}

	protected static string Text(string path)
	{
		return Get<UILabel>(path).text;
	}

	// The text of the newest toast on screen.
	protected static string LastToast()
	{
		// Walks the roots from newest to oldest, skipping destroyed entries. Returns null when no
		// toast is open.
		for (int i = EngineLoop.Roots.Count - 1; i >= 0; i--)
			if (EngineLoop.Roots[i] != null && EngineLoop.Roots[i].GetComponent<Toast>() != null)
				return EngineLoop.Roots[i].GetComponent<Toast>().lbText.text;
		return null;
	}

	protected static void SetMe(Func<CMD_G_MasterData, CMD_G_MasterData> change)
	{
		// change gets the current master info and returns the value stored under the ME slot.
		PlayerData.MyData[(int)DATA_ID_INDEX.ME] = change(TownMain.GetMasterInfo());
	}
}
