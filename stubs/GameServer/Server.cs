// Stand-in for the game's servers: the HTTP login server (account.do, feedback.do) and the TCP game server
// (request frames 196608, replies 196609, pushes 196611), both on 127.0.0.1 and both in memory.
// Start it in-process with GameServer.Server.Start().
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameServer
{
	/// <summary>One TCP connection of a client; after ReqLogin.FastEnterGame it is bound to an account and a player.</summary>
	public class Session
	{
		internal NetworkStream stream;
		public Account Account;
		public PlayerState Player;
		internal readonly List<byte[]> pending = new List<byte[]>();
		internal void Send(byte[] frame)
		{
			lock (this)
			{
				try { stream.Write(frame, 0, frame.Length); }
				catch (Exception) { }
			}
		}
	}

	public partial class Server
	{
		public int HttpPort { get; private set; }
		public int TcpPort { get; private set; }
		public readonly State State = new State();
		/// <summary>Feedback posted to feedback.do: serverId, playerId, nickName, info.</summary>
		public readonly List<Dictionary<string, string>> Feedback = new List<Dictionary<string, string>>();

		TcpListener tcp, http;
		readonly Dictionary<string, Func<Session, In, object[]>> functions = new Dictionary<string, Func<Session, In, object[]>>();

		/// <summary>Starts both servers on 127.0.0.1; port 0 takes any free port (see HttpPort and TcpPort).</summary>
		public static Server Start(int httpPort = 0, int tcpPort = 0)
		{
			Server s = new Server();
			s.RegisterFunctions();
			s.tcp = new TcpListener(IPAddress.Loopback, tcpPort);
			s.tcp.Start();
			s.TcpPort = ((IPEndPoint)s.tcp.LocalEndpoint).Port;
			s.http = new TcpListener(IPAddress.Loopback, httpPort);
			s.http.Start();
			s.HttpPort = ((IPEndPoint)s.http.LocalEndpoint).Port;
			s.Loop(s.tcp, s.ServeTcp);
			s.Loop(s.http, s.ServeHttp);
			return s;
		}

		void Loop(TcpListener l, Action<TcpClient> serve)
		{
			Thread t = new Thread(() =>
			{
				while (true)
				{
					TcpClient c;
					try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
					new Thread(() => serve(c)) { IsBackground = true }.Start();
				}
			});
			t.IsBackground = true;
			t.Start();
		}

		// ---------------------------------------------------------------- TCP

		void ServeTcp(TcpClient c)
		{
			Session s = new Session { stream = c.GetStream() };
			try
			{
				byte[] len = new byte[4];
				while (true)
				{
					ReadFull(s.stream, len);
					int n = BitConverter.ToInt32(len, 0) - 4;
					if (n < 0 || n > 4 * 1024 * 1024) break;
					byte[] body = new byte[n];
					ReadFull(s.stream, body);
					Handle(s, new In(body));
				}
			}
			catch (Exception) { }
			finally
			{
				lock (State) { if (s.Player != null && s.Player.Session == s) s.Player.Session = null; }
				c.Close();
			}
		}

		static void ReadFull(Stream st, byte[] b)
		{
			int got = 0;
			while (got < b.Length)
			{
				int k = st.Read(b, got, b.Length - got);
				if (k <= 0) throw new EndOfStreamException();
				got += k;
			}
		}

		/// <summary>Request: 196608, message id, function name, arguments. Reply: 196609, message id, success, log, values.</summary>
		void Handle(Session s, In r)
		{
			if (r.Int() != 196608) return;
			int msgId = r.Int();
			string func = r.Str();
			Out o = new Out().Int(196609).Int(msgId);
			List<byte[]> pushes;
			lock (State)
			{
				try
				{
					Func<Session, In, object[]> f;
					if (!functions.TryGetValue(func, out f)) throw new BizError(ErrServer, "no function " + func);
					if (s.Player == null && !func.StartsWith("ReqLogin.")) throw new BizError(ErrToken, "not logged in");
					object[] values = f(s, r);
					o.Bool(true).Str(func);
					foreach (object v in values) o.Value(v);
				}
				catch (Exception e)
				{
					BizError b = e as BizError ?? new BizError(ErrServer, e.Message);
					o = new Out().Int(196609).Int(msgId).Bool(false).Str(func).Bool(true).Int(b.Code).Str(b.Info);
				}
				pushes = new List<byte[]>(s.pending);
				s.pending.Clear();
			}
			s.Send(o.Frame());
			foreach (byte[] p in pushes) s.Send(p);
		}

		/// <summary>Push: 196611, message id 0, success, the PushDefault function name, its arguments.
		/// Sent after the reply when the player is the caller, at once otherwise.</summary>
		internal void Push(PlayerState p, string func, params object[] args)
		{
			Session s = p?.Session;
			if (s == null) return;
			Out o = new Out().Int(196611).Int(0).Bool(true).Str(func);
			foreach (object a in args) o.Value(a);
			if (current == s) s.pending.Add(o.Frame());
			else s.Send(o.Frame());
		}

		[ThreadStatic] static Session current;

		void On(string name, Func<Session, In, object[]> f)
		{
			functions[name] = (s, r) => { current = s; try { return f(s, r); } finally { current = null; } };
		}

		static object[] V(params object[] v) { return v; }

		// ---------------------------------------------------------------- HTTP

		void ServeHttp(TcpClient c)
		{
			try
			{
				using (c)
				{
					NetworkStream st = c.GetStream();
					string head = ReadHead(st);
					string[] lines = head.Split(new[] { "\r\n" }, StringSplitOptions.None);
					string[] req = lines[0].Split(' ');
					var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (string l in lines.Skip(1))
					{
						int k = l.IndexOf(':');
						if (k > 0) headers[l.Substring(0, k).Trim()] = l.Substring(k + 1).Trim();
					}
					string cl;
					byte[] body = new byte[headers.TryGetValue("Content-Length", out cl) ? int.Parse(cl) : 0];
					ReadFull(st, body);
					string path = req.Length > 1 ? req[1] : "/";
					var form = new Dictionary<string, string>();
					int q = path.IndexOf('?');
					if (q >= 0) { ParseUrlForm(path.Substring(q + 1), form); path = path.Substring(0, q); }
					ParseUrlForm(Encoding.UTF8.GetString(body).Trim(), form);
					string json;
					int status = 200;
					lock (State)
					{
						if (path.EndsWith("/account.do")) json = AccountDo(form);
						else if (path.EndsWith("/feedback.do")) json = FeedbackDo(form);
						else { status = 404; json = "{}"; }
					}
					byte[] rb = Encoding.UTF8.GetBytes(json);
					string rh = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\nContent-Type: application/json; charset=utf-8\r\nContent-Length: " + rb.Length + "\r\nConnection: close\r\n\r\n";
					byte[] hb = Encoding.ASCII.GetBytes(rh);
					st.Write(hb, 0, hb.Length);
					st.Write(rb, 0, rb.Length);
				}
			}
			catch (Exception) { }
		}

		/// <summary>Reads up to the blank line after the headers.</summary>
		static string ReadHead(Stream st)
		{
			const string end = "\r\n\r\n";
			var b = new List<byte>();
			while (!(b.Count >= end.Length && Encoding.ASCII.GetString(b.ToArray(), b.Count - end.Length, end.Length) == end))
			{
				int k = st.ReadByte();
				if (k < 0) throw new EndOfStreamException();
				b.Add((byte)k);
			}
			return Encoding.UTF8.GetString(b.ToArray(), 0, b.Count - end.Length);
		}

		static void ParseUrlForm(string s, Dictionary<string, string> form)
		{
			foreach (string kv in s.Split('&'))
			{
				if (kv.Length == 0) continue;
				int k = kv.IndexOf('=');
				string key = WebUtility.UrlDecode(k < 0 ? kv : kv.Substring(0, k));
				form[key] = k < 0 ? "" : WebUtility.UrlDecode(kv.Substring(k + 1));
			}
		}

		static string Json(params object[] kv)
		{
			var sb = new StringBuilder("{");
			for (int i = 0; i < kv.Length; i += 2)
			{
				if (i > 0) sb.Append(',');
				sb.Append('"').Append(kv[i]).Append("\":\"").Append(JsonEscape(kv[i + 1] + "")).Append('"');
			}
			return sb.Append('}').ToString();
		}

		static string JsonEscape(string s)
		{
			var sb = new StringBuilder();
			foreach (char ch in s)
			{
				if (ch == '"' || ch == '\\') sb.Append('\\').Append(ch);
				else if (ch < ' ') sb.Append("\\u").Append(((int)ch).ToString("x4"));
				else sb.Append(ch);
			}
			return sb.ToString();
		}

		static string F(Dictionary<string, string> form, string k)
		{
			string v;
			return form.TryGetValue(k, out v) ? v : "";
		}

		/// <summary>account.do: fastLogin finds or makes the guest account of the device id; fullLogin checks name and
		/// password (the client's MD5). The reply points Route at this server's TCP port.</summary>
		string AccountDo(Dictionary<string, string> form)
		{
			string method = F(form, "method"), name = F(form, "username"), password = F(form, "password");
			Account a;
			if (method == "fastLogin")
			{
				string device = name.Length > 0 ? name : F(form, "imei");
				if (device.Length == 0) return Json("status", 0, "errorInfo", "设备号为空");
				a = State.Accounts.FirstOrDefault(x => x.DeviceId == device && x.Guest) ?? State.NewAccount(device, "", device, true);
			}
			else if (method == "fullLogin")
			{
				a = State.Accounts.FirstOrDefault(x => !x.Guest && x.Name == name);
				if (a == null || a.Password != password) return Json("status", 0, "errorInfo", "账号或密码错误");
			}
			else return Json("status", 0, "errorInfo", "未知的登录方式");
			a.Token = Guid.NewGuid().ToString("N");
			return Json("status", 1, "id", a.Id, "username", a.Name, "token", a.Token, "ip", "127.0.0.1", "port", TcpPort, "errorInfo", "");
		}

		/// <summary>feedback.do?method=submitFeedback: keeps the form; the client shows its message on success "true".</summary>
		string FeedbackDo(Dictionary<string, string> form)
		{
			if (F(form, "method") != "submitFeedback" || F(form, "info").Length == 0) return Json("success", "false");
			Feedback.Add(form);
			return Json("success", "true");
		}
	}
}
