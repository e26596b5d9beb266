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
		private const int MaxHeaderBytes = 64 * 1024;
		private const int MaxBodyBytes = 1024 * 1024;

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
			string head = ReadHead(stream);
			if (head == null)
			{
				Send(stream, 400, "Bad Request", "text/plain", Encoding.ASCII.GetBytes("bad request\n"));
				return;
			}
			string[] lines = head.Split("\r\n");
			string[] parts = lines[0].Split(' ');
			if (parts.Length != 3 || !parts[2].StartsWith("HTTP/1.", StringComparison.Ordinal))
			{
				Send(stream, 400, "Bad Request", "text/plain", Encoding.ASCII.GetBytes("bad request\n"));
				return;
			}
			string method = parts[0];
			string target = parts[1];
			long contentLength = 0;
			bool expectContinue = false;
			for (int i = 1; i < lines.Length; i++)
			{
				int colon = lines[i].IndexOf(':');
				if (colon <= 0)
				{
					continue;
				}
				string name = lines[i].Substring(0, colon).Trim();
				string value = lines[i].Substring(colon + 1).Trim();
				if (name.Equals("Content-Length", StringComparison.OrdinalIgnoreCase))
				{
					long.TryParse(value, out contentLength);
				}
				else if (name.Equals("Expect", StringComparison.OrdinalIgnoreCase) && value.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
				{
					expectContinue = true;
				}
			}
			if (contentLength < 0 || contentLength > MaxBodyBytes)
			{
				Send(stream, 413, "Payload Too Large", "text/plain", Encoding.ASCII.GetBytes("too large\n"));
				return;
			}
			if (expectContinue && contentLength > 0)
			{
				byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
				stream.Write(cont, 0, cont.Length);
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

			if (method == "POST")
			{
				Send(stream, 200, "OK", "application/json; charset=utf-8", Encoding.UTF8.GetBytes(ListAnswer()));
			}
			else if (method == "GET")
			{
				string path = FileFor(target);
				if (path == null)
				{
					Send(stream, 404, "Not Found", "text/plain", Encoding.ASCII.GetBytes("not found\n"));
				}
				else
				{
					Send(stream, 200, "OK", ContentType(path), File.ReadAllBytes(path));
				}
			}
			else
			{
				Send(stream, 405, "Method Not Allowed", "text/plain", Encoding.ASCII.GetBytes("method not allowed\n"));
			}
		}

		/// <summary>Reads up to the blank line ending the headers; null if it never comes.</summary>
		private static string ReadHead(NetworkStream stream)
		{
			byte[] buffer = new byte[MaxHeaderBytes];
			int length = 0;
			while (length < buffer.Length)
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					return null;
				}
				buffer[length++] = (byte)b;
				if (length >= 4 && buffer[length - 4] == '\r' && buffer[length - 3] == '\n' && buffer[length - 2] == '\r' && buffer[length - 1] == '\n')
				{
					return Encoding.ASCII.GetString(buffer, 0, length - 4).TrimStart('\r', '\n');
				}
			}
			return null;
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

		/// <summary>The file named by the target's last path segment, inside the list's folder, or null.</summary>
		private string FileFor(string target)
		{
			string path;
			if (target.StartsWith("/", StringComparison.Ordinal))
			{
				path = target;
			}
			else if (Uri.TryCreate(target, UriKind.Absolute, out Uri uri) && (uri.Scheme == "http" || uri.Scheme == "https"))
			{
				path = uri.AbsolutePath;
			}
			else
			{
				return null;
			}
			int query = path.IndexOfAny(new[] { '?', '#' });
			if (query >= 0)
			{
				path = path.Substring(0, query);
			}
			string name = Uri.UnescapeDataString(path.Substring(path.LastIndexOf('/') + 1));
			if (name.Length == 0 || name == "." || name == ".." || name.IndexOfAny(new[] { '/', '\\', ':', '\0' }) >= 0
				|| name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
			{
				return null;
			}
			string full = Path.GetFullPath(Path.Combine(folder, name));
			if (!string.Equals(Path.GetDirectoryName(full), folder, StringComparison.Ordinal) || !File.Exists(full))
			{
				return null;
			}
			return full;
		}

		private static string ContentType(string path)
		{
			switch (Path.GetExtension(path).ToLowerInvariant())
			{
				case ".png":
					return "image/png";
				case ".jpg":
				case ".jpeg":
					return "image/jpeg";
				default:
					return "application/octet-stream";
			}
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
				if (args[i] == "--port" && i + 1 < args.Length && int.TryParse(args[i + 1], out int p) && p >= 0 && p <= 65535)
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
