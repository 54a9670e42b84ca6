/*
 * Sends game messages over one TCP connection and hands the server's messages to the main thread.
 * Each message is an 8-byte header, the main and sub numbers as ushorts and the body length as an
 * int, followed by the body. SendNetData opens the connection when needed and starts a background
 * thread that reads whole messages into a locked queue. Update, called on the main thread each
 * frame, drains the queue, updates SocialData or PlayerData.GlobalData for friend-online and visit
 * messages, then calls SocialWnd.UpdateDisplay or BtSeekItem.SetSeekedState. Close drops the
 * connection and anything still queued.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/////////////////////////////////////////////////////
// 网络消息：消息头（主命令、子命令、长度）加内容，经TCP发给游戏服务器；
// 服务器的消息在同一连接上按同样格式收到，由主线程每帧交给处理函数
/////////////////////////////////////////////////////
public static class HandleGameNetMessage
{
	// 服务器地址，默认本机；环境变量 GAME_SERVER 可改为 host:port
	public static string ServerAddress = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "localhost:7000";

	static TcpClient client;
	/// <summary>
	/// The address of the open connection; a changed ServerAddress makes the next send reconnect.
	/// </summary>
	static string connected;
	/// <summary>
	/// Filled by the receive thread and emptied by the main thread, always under its own lock.
	/// </summary>
	static readonly Queue<byte[]> received = new Queue<byte[]>();

	public static bool SendNetData(byte[] data, int main, int sub)
	{
		try
		{
			if (client == null || !client.Connected || connected != ServerAddress)
			{
				Close();
				string[] parts = ServerAddress.Split(':');
				// A bad address, a port that does not parse or a refused connection throws into
				// the catch below, which returns false.
				client = new TcpClient(parts[0], int.Parse(parts[1]));
				client.NoDelay = true;
				connected = ServerAddress;
				// One receive thread per connection, given its own client so it can tell later
				// whether that client is still current.
				new Thread(Receive) { IsBackground = true }.Start(client);
			}
			// The writer is not disposed, since disposing it would close the network stream.
			BinaryWriter writer = new BinaryWriter(client.GetStream());
			writer.Write((ushort)main);
			writer.Write((ushort)sub);
			writer.Write(data.Length);
			// BinaryWriter writes little-endian: main 8, sub 3 with a 4-byte body go out as 08 00
			// 03 00 04 00 00 00 and then the body.
			writer.Write(data);
			writer.Flush();
			return true;
		}
		catch (Exception e)
		{
			Debug.LogError("Send " + main + "/" + sub + " failed: " + e.Message);
			// A failed send drops the connection so the next one reconnects.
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
		// Messages already queued from the closed connection are dropped.
		lock (received) received.Clear();
	}

	// 收消息的线程：整条消息（头和内容）放进队列
	static void Receive(object from)
	{
		try
		{
			NetworkStream stream = ((TcpClient)from).GetStream();
			while (true)
			{
				byte[] msg = new byte[8];
				// ReadExactly throws when the connection ends, which ends the thread through the
				// catch.
				stream.ReadExactly(msg, 0, 8);
				// Bytes 4 to 7 hold the body length: 12 gives a 20-byte message with the header
				// kept in front.
				Array.Resize(ref msg, 8 + BitConverter.ToInt32(msg, 4));
				stream.ReadExactly(msg, 8, msg.Length - 8);
				lock (received)
					if (from == client)		// 已关闭的连接的消息不再处理
						received.Enqueue(msg);
			}
		}
		catch (Exception) { }	// 连接已关闭
	}

	// 主线程每帧调用：处理收到的消息
	public static void Update()
	{
		while (true)
		{
			byte[] msg;
			lock (received)
			{
				if (received.Count == 0)
					return;
				// One message is taken per lock and handled outside it, so handlers never hold up
				// the receive thread.
				msg = received.Dequeue();
			}
			int main = BitConverter.ToUInt16(msg, 0), sub = BitConverter.ToUInt16(msg, 2);
			// Messages with other numbers are taken off the queue and ignored.
			if (main == CMD_GAME.MAIN_G_FRIEND_EVENT && sub == CMD_GAME.SUB_G_FRIEND_LINE)
				OnFriendLine(msg);
			else if (main == CMD_GAME.MAIN_G_SEEK)
				OnSeek(sub);
		}
	}

	// 在线好友：内容是在线玩家的ID
	static void OnFriendLine(byte[] msg)
	{
		// The keys are copied first so the dictionary can be written while walking them.
		foreach (uint id in new List<uint>(SocialData.mFriends.Keys))
		{
			// Unboxing gives a copy of the struct, so the changed copy has to be written back
			// below.
			CMD_G_FriendData friend = (CMD_G_FriendData)SocialData.mFriends[id];
			friend.iF_Status = 0;
			// The body is a run of 4-byte IDs from offset 8; a friend whose ID is absent stays at
			// 0, offline.
			for (int i = 8; i < msg.Length; i += 4)
				if (BitConverter.ToUInt32(msg, i) == id)
					friend.iF_Status = 1;
			SocialData.mFriends[id] = friend;
		}
		SocialWnd.UpdateDisplay<WndSocial>(SocialType.Friend);
	}

	// 服务器确认了探访：记入今天的次数，隐藏探访过的一行
	static void OnSeek(int sub)
	{
		// Any sub other than goodwill counts as a spite visit; the unboxed copy is written back
		// after the change.
		C_SeekData seekData = (C_SeekData)PlayerData.GlobalData[(int)DATA_ID_INDEX.SEEK];
		if (sub == CMD_GAME.SUB_G_SEEK_GOODWILL)
			seekData.iGoodWillTimes++;
		else
			seekData.iSpiteTimes++;
		PlayerData.GlobalData[(int)DATA_ID_INDEX.SEEK] = seekData;
		BtSeekItem.SetSeekedState();
	}
}
