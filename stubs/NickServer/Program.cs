// Stands in for the game's nickname web service (miro.php): HTTP on 127.0.0.1, the form protocol
// NickButton speaks. POST type=check&name=N answers "exist" when N is taken, else an empty body;
// type=add&name=N records N. Names are kept one a line in a file, so they survive restarts.
// Usage: dotnet run --project stubs/NickServer [port] [file]
// (else MAZE_NICK_PORT / MAZE_NICK_FILE, else 5080 / nicknames.txt in the working folder).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

namespace NickServer
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			int port = int.Parse(args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("MAZE_NICK_PORT") ?? "5080");
			string file = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("MAZE_NICK_FILE") ?? "nicknames.txt";
			Serve(port, file);
			Console.WriteLine("NickServer on http://127.0.0.1:" + port + "/, names in " + Path.GetFullPath(file));
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>Starts answering on a background thread; Stop or Close the listener to end.</summary>
		public static HttpListener Serve(int port, string file)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			Thread loop = new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (Exception) { return; }
					Answer(context, file);
				}
			});
			loop.IsBackground = true;
			loop.Start();
			return listener;
		}

		static readonly object names = new object();

		static void Answer(HttpListenerContext context, string file)
		{
			string body;
			using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
			NameValueCollection form = HttpUtility.ParseQueryString(body);
			string name = form["name"], answer = "";
			if (name != null && name.IndexOfAny(new[] { '\r', '\n' }) < 0)
			{
				lock (names)
				{
					bool taken = File.Exists(file) && File.ReadLines(file).Contains(name);
					if (form["type"] == "check" && taken) answer = "exist";
					else if (form["type"] == "add" && !taken) File.AppendAllText(file, name + "\n");
				}
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}
}
