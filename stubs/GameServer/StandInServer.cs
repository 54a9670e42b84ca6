// Stand-in for the game server: it listens on this machine and prints one line per message the
// client sends (main command, sub command, payload length, payload bytes). It answers, from who is
// connected, just the two messages whose answers the client waits for: a friend-line request (the ids
// of the users connected now) and a visit (its confirmation). A connection is known by the dwUserID
// that its messages carry at the start of their payload.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class Message
	{
		public int Main;
		public int Sub;
		public byte[] Payload;

		public override string ToString()
		{
			return "main=" + Main + " sub=" + Sub + " len=" + Payload.Length + " payload=" + BitConverter.ToString(Payload).Replace("-", " ");
		}
	}

	public class StandInServer
	{
		readonly TcpListener listener;
		readonly List<Message> messages = new List<Message>();
		readonly Dictionary<TcpClient, uint> users = new Dictionary<TcpClient, uint>();
		// Main commands whose payloads begin with the sender's dwUserID: clan, friend events, visits, VIP, team dungeon
		static readonly int[] userMains = { 8, 9, 10, 12, 15 };
		public event Action<Message> Received;

		public StandInServer(int port)
		{
			listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Accept) { IsBackground = true }.Start();
		}

		public int Port { get; private set; }

		public List<Message> Messages
		{
			get { lock (messages) return new List<Message>(messages); }
		}

		// Waits until at least count messages have come, or the timeout passes.
		public List<Message> WaitFor(int count, int timeoutMs = 3000)
		{
			DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
			while (Messages.Count < count && DateTime.Now < end)
				Thread.Sleep(10);
			return Messages;
		}

		public void Stop()
		{
			listener.Stop();
		}

		void Accept()
		{
			try
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					client.NoDelay = true;
					new Thread(() => Read(client)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { }
			catch (ObjectDisposedException) { }
			catch (InvalidOperationException) { }	// stopped before the first accept
		}

		void Read(TcpClient client)
		{
			try
			{
				BinaryReader reader = new BinaryReader(client.GetStream());
				while (true)
				{
					Message msg = new Message { Main = reader.ReadUInt16(), Sub = reader.ReadUInt16() };
					msg.Payload = reader.ReadBytes(reader.ReadInt32());
					if (msg.Payload.Length >= 4 && (userMains.Contains(msg.Main) || msg.Main == 2 && msg.Sub == 22))	// 2/22: a player's info
						lock (users) users[client] = BitConverter.ToUInt32(msg.Payload, 0);
					lock (messages) messages.Add(msg);
					if (Received != null)
						Received(msg);
					Answer(client, msg);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			lock (users) users.Remove(client);
			client.Close();
		}

		void Answer(TcpClient client, Message msg)
		{
			byte[] answer;
			if (msg.Main == 9 && msg.Sub == 1)
				lock (users) answer = users.Values.Distinct().SelectMany(BitConverter.GetBytes).ToArray();
			else if (msg.Main == 10)
				answer = msg.Payload;
			else
				return;
			Write(client.GetStream(), msg.Main, msg.Sub, answer);
		}

		// One message as the client writes it: main, sub, length, payload.
		public static void Write(Stream stream, int main, int sub, byte[] payload)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write((ushort)main);
			writer.Write((ushort)sub);
			writer.Write(payload.Length);
			writer.Write(payload);
			writer.Flush();
		}

		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 7000;
			StandInServer server = new StandInServer(port);
			server.Received += msg => Console.WriteLine(msg);
			Console.WriteLine("Game server stand-in listening on 127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
