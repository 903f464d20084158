/*
 * Checks the wire format. A message written field by field must read back in the same order. A
 * false length must throw instead of reading past the buffer. Floats must travel with a dot in any
 * culture. A socket must assemble a packet sent in pieces and end the read when the peer closes
 * mid-packet.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using ConsoleApplication1;
using Xunit;

public class WireFormatTests
{
	static ReceiveMsg Reader(Message msg)
	{
		byte[] all = msg.Format();
		// The first four bytes hold the length of the whole packet, the prefix included; the
		// reader gets only the body after it.
		Assert.Equal(all.Length, BitConverter.ToInt32(all, 0));
		byte[] body = new byte[all.Length - 4];
		Array.Copy(all, 4, body, 0, body.Length);
		return new ReceiveMsg(body);
	}

	[Fact]
	public void ComplexWrittenWithMessageIsReadBackInFieldOrder()
	{
		var p = new Player { playerId = 9000000001L, name = "玩家一", energy = 4, head = 3, level = 7, gold = 1200, diamond = 35, serverTime = 1234567890123L };
		var msg = new Message();
		msg.Send(true);
		p.Write(msg);
		msg.Send(new List<string> { "a", "bc" });
		msg.Send(2.5f);
		msg.Send(false);
		var rm = Reader(msg);
		var back = (Player)rm.ReceiveObj(typeof(Player));
		Assert.Equal(p.playerId, back.playerId);
		Assert.Equal("玩家一", back.name);
		Assert.Equal(1200, back.gold);
		Assert.Equal(1234567890123L, back.serverTime);
		Assert.Equal(new List<string> { "a", "bc" }, (List<string>)rm.ReceiveList(typeof(string)));
		Assert.Equal(2.5f, rm.ReceiveFloat());
		// The trailing false is read as an absent object, matching the true written before
		// `p.Write`.
		Assert.Null(rm.ReceiveObj(typeof(Player)));
	}

	[Fact]
	public void BadLengthInStreamThrowsInsteadOfReadingPastTheBuffer()
	{
		var msg = new Message();
		// Read as a list, 1000 is taken as an element count far larger than the remaining bytes.
		msg.Send(1000);
		Assert.Throws<ArgumentOutOfRangeException>(() => Reader(msg).ReceiveList(typeof(int)));
	}

	[Fact]
	public void FloatsTravelWithADotWhateverTheDeviceCulture()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// de-DE uses a decimal comma, so a dot proves the format ignores the current culture.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			var msg = new Message();
			msg.Send(2.5f);
			msg.Send("0.5");
			var rm = Reader(msg);
			Assert.Equal("2.5", rm.ReceiveString());
			Assert.Equal(0.5f, rm.ReceiveFloat());
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	/// <summary>A connection to a loopback peer that writes the chunks a moment apart, then closes.</summary>
	static UnitySocket Peer(params byte[][] chunks)
	{
		// Port 0 lets the OS pick a free port, which is then read back from `LocalEndpoint`.
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		new Thread(() =>
		{
			using (Socket s = listener.AcceptSocket())
				foreach (byte[] c in chunks) { s.Send(c); Thread.Sleep(200); }
			listener.Stop();
		}) { IsBackground = true }.Start();
		return new UnitySocket("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
	}

	[Fact]
	public void APacketInPiecesIsReadWholeAndAPeerClosingInsideOneEndsTheRead()
	{
		var msg = new Message();
		msg.Send(7);
		msg.Send(8);
		byte[] all = msg.Format();
		// The peer sends one byte, then the rest 200 ms later; `ReadAll` must wait and join them.
		var rm = Peer(all.Take(1).ToArray(), all.Skip(1).ToArray()).ReadAll();
		Assert.Equal(new[] { 7, 8 }, new[] { rm.ReceiveInt(), rm.ReceiveInt() });

		UnitySocket cut = Peer(all.Take(8).ToArray());
		Task<ReceiveMsg> read = Task.Run(() => cut.ReadAll());
		// The continuation completes whether the read fails or not, so the wait only times out if
		// the read hangs longer than 5 seconds.
		bool ended = read.ContinueWith(t => { }).Wait(5000);
		cut.Close();
		Assert.True(ended && read.Exception.InnerException is SocketConnectionReadException);
	}
}
