// Stand-in for the ad service's server: answers the game's cross-promotion request
// (POST .../games/gamesWL) with a list read from an XML file, and serves the images
// named in that list from the file's folder. Plain HTTP/1.1 over TcpListener, one
// request per connection. Reach it through http_proxy=http://127.0.0.1:PORT.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using LitJson;

namespace AdServerStandIn
{
	public class AdServer
	{
		private readonly TcpListener listener;
		private readonly string listFile;
		private readonly string folder;
		private volatile bool stopped;

		public int Port { get; }

		private AdServer(TcpListener listener, string listFile)
		{
			this.listener = listener;
			this.listFile = Path.GetFullPath(listFile);
			folder = Path.GetDirectoryName(this.listFile);
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		/// <summary>Listens on 127.0.0.1:port (0 = any free port) and answers on a background thread.</summary>
		public static AdServer Start(int port, string listFile)
		{
			if (string.IsNullOrEmpty(listFile))
			{
				throw new ArgumentException("listFile is required", nameof(listFile));
			}
			TcpListener tcp = new TcpListener(IPAddress.Loopback, port);
			tcp.Start();
			AdServer server = new AdServer(tcp, listFile);
			Thread thread = new Thread(server.AcceptLoop) { IsBackground = true, Name = "AdServer" };
			thread.Start();
			return server;
		}

		public void Stop()
		{
			stopped = true;
			listener.Stop();
		}

		private void AcceptLoop()
		{
			while (!stopped)
			{
				TcpClient client;
				try
				{
					client = listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					if (stopped)
					{
						return;
					}
					continue;
				}
				Task.Run(() => Serve(client));
			}
		}

		private void Serve(TcpClient client)
		{
			using (client)
			{
				try
				{
					client.ReceiveTimeout = 10000;
					client.SendTimeout = 10000;
					NetworkStream stream = client.GetStream();
					Handle(stream);
				}
				catch (Exception)
				{
					// A broken or malformed connection only loses its own answer.
				}
			}
		}

		private void Handle(NetworkStream stream)
		{
			string[] lines = ReadHead(stream).Split("\r\n");
			string[] parts = lines[0].Split(' ');
			long contentLength = 0;
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon > 0 && lines[i].Substring(0, colon).Trim().Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
				{
					long.TryParse(lines[i].Substring(colon + 1).Trim(), out contentLength);
				}
			}
			// The body (the game's request JSON) is read and ignored: every POST gets the list.
			byte[] body = new byte[4096];
			long left = contentLength;
			while (left > 0)
			{
				int n = stream.Read(body, 0, (int)Math.Min(body.Length, left));
				if (n <= 0)
				{
					break;
				}
				left -= n;
			}

			if (parts[0] == "POST")
			{
				Send(stream, 200, "OK", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(ListAnswer()));
				return;
			}
			string path = FileFor(parts[1]);
			if (path == null)
			{
				Send(stream, 404, "Not Found", "text/plain", Encoding.ASCII.GetBytes("not found\n"));
			}
			else
			{
				Send(stream, 200, "OK", "application/octet-stream", File.ReadAllBytes(path));
			}
		}

		/// <summary>Reads up to the blank line ending the headers, or to the end of the stream.</summary>
		private static string ReadHead(NetworkStream stream)
		{
			StringBuilder head = new StringBuilder();
			int b;
			while ((b = stream.ReadByte()) >= 0)
			{
				head.Append((char)b);
				if (head.Length >= 4 && head.ToString(head.Length - 4, 4) == "\r\n\r\n")
				{
					break;
				}
			}
			return head.ToString().TrimStart('\r', '\n');
		}

		private string ListAnswer()
		{
			string xml = File.Exists(listFile) ? File.ReadAllText(listFile) : null;
			JsonWriter writer = new JsonWriter();
			writer.WriteObjectStart();
			writer.WritePropertyName("rc");
			writer.Write(xml == null ? 1 : 0);
			writer.WritePropertyName("msg");
			writer.Write(xml == null ? "no list" : "ok");
			writer.WritePropertyName("data");
			writer.Write(xml ?? "");
			writer.WriteObjectEnd();
			return writer.ToString();
		}

		/// <summary>The file named by the target's last path segment, in the list's folder, or null.</summary>
		private string FileFor(string target)
		{
			string path = Path.Combine(folder, target.Substring(target.LastIndexOf('/') + 1));
			return File.Exists(path) ? path : null;
		}

		private static void Send(NetworkStream stream, int status, string reason, string contentType, byte[] body)
		{
			string head = "HTTP/1.1 " + status + " " + reason + "\r\n"
				+ "Content-Type: " + contentType + "\r\n"
				+ "Content-Length: " + body.Length + "\r\n"
				+ "Connection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes(head);
			stream.Write(headBytes, 0, headBytes.Length);
			stream.Write(body, 0, body.Length);
			stream.Flush();
		}

		public static int Main(string[] args)
		{
			int port = 8808;
			string list = null;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out int p))
				{
					port = p;
					i++;
				}
				else if (args[i] == "--list" && i + 1 < args.Length)
				{
					list = args[++i];
				}
				else
				{
					list = null;
					break;
				}
			}
			if (list == null)
			{
				Console.Error.WriteLine("usage: AdServer [--port 8808] --list path/to/list.xml");
				return 2;
			}
			AdServer server = Start(port, list);
			Console.WriteLine("ad server stand-in on http://127.0.0.1:" + server.Port);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
