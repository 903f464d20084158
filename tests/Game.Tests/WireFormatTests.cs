using System;
using System.Collections.Generic;
using Xunit;

public class WireFormatTests
{
	static ReceiveMsg Reader(Message msg)
	{
		byte[] all = msg.Format();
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
		Assert.Null(rm.ReceiveObj(typeof(Player)));
	}

	[Fact]
	public void BadLengthInStreamThrowsInsteadOfReadingPastTheBuffer()
	{
		var msg = new Message();
		msg.Send(1000);
		Assert.Throws<ArgumentOutOfRangeException>(() => Reader(msg).ReceiveList(typeof(int)));
	}
}
