using System;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

/////////////////////////////////////////////////////
// 网络消息：消息头（主命令、子命令、长度）加内容，经TCP发给游戏服务器
/////////////////////////////////////////////////////
public static class HandleGameNetMessage
{
	// 服务器地址，默认本机；环境变量 GAME_SERVER 可改为 host:port
	public static string ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "localhost:7000";

	static TcpClient client;
	static string connected;

	public static bool SendNetData(byte[] data, int main, int sub)
	{
		try
		{
			if (client == null || !client.Connected || connected != ServerAddress)
			{
				Close();
				string[] parts = ServerAddress.Split(':');
				client = new TcpClient(parts[0], int.Parse(parts[1]));
				connected = ServerAddress;
			}
			BinaryWriter writer = new BinaryWriter(client.GetStream());
			writer.Write((ushort)main);
			writer.Write((ushort)sub);
			writer.Write(data.Length);
			writer.Write(data);
			writer.Flush();
			return true;
		}
		catch (Exception e)
		{
			Debug.LogError("Send " + main + "/" + sub + " failed: " + e.Message);
			Close();
			return false;
		}
	}

	public static bool PostNetData(byte[] data, int main, int sub)
	{
		return SendNetData(data, main, sub);
	}

	public static void Close()
	{
		if (client != null)
			client.Close();
		client = null;
	}
}
