// Stand-in for the game server: it listens on this machine and prints one line per message the
// client sends (main command, sub command, payload length, payload bytes). It sends no replies.
using System;
using System.Collections.Generic;
using System.IO;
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
					lock (messages) messages.Add(msg);
					if (Received != null)
						Received(msg);
				}
			}
			catch (IOException) { }
			catch (ObjectDisposedException) { }
			client.Close();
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
