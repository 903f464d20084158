/*
 * Builds an outgoing message as a list of byte chunks and flattens it into one length-prefixed
 * buffer. Each Send overload appends its bytes and adds their size to len. Format then prepends
 * the total length, including the 4-byte prefix itself, and copies every chunk into buff. After
 * Format the message is cached, so later calls return the same buffer.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 消息体，代表此次传输的所有内容
/// </summary>
public class Message
{
	
	public List<byte[]> chunks = new List<byte[]>();
	
	/// <summary>
	/// 记录此消息发往的路由
	/// </summary>
	public Route route;
	
	/// <summary>
	/// 每个消息都有一个独有的id
	/// </summary>
	public int msgId;

    /// <summary>
    /// 记录第几次发送此消息-发送第一次出错会重发
    /// </summary>
    public int resendCount;
	/// <summary>
	/// 记录此消息的长度
	/// </summary>
	private int len = 0;
	
	private bool cached = false;
	
	private byte[] buff;
	
	public Message()
	{
		
	}
	
	
	public void Send(bool v)
	{
		if (v)
		{
			// A bool is one byte, 1 or 0.
			Send((byte)1);
		}
		else
		{
			Send((byte)0);
		}
	}

	public void Send(byte v)
	{
		byte[] bytes = new byte[] {v};
		chunks.Add(bytes);
		len += bytes.Length;
	}
	
	public void Send(float v){
		// Floats travel as their string form with a dot, whatever the device's culture, so the
		// reader must parse text.
		Send (v.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}
	
	public void Send(short v)
	{
		// Integers go through TypeConvert.getBytes with the same false flag that ReceiveMsg uses
		// to read them back.
		byte[] bytes = TypeConvert.getBytes(v, false);
		chunks.Add(bytes);
		len += bytes.Length;
	}
	
	public void Send(long v)
	{
		byte[] bytes = TypeConvert.getBytes(v, false);
		chunks.Add(bytes);
		len += bytes.Length;
	}

    public void Send(Int32 v)
    {
        byte[] bytes = TypeConvert.getBytes(v, false);
        chunks.Add(bytes);
        len += bytes.Length;
    }

    /// <summary>
    /// For example, "ab" adds two chunks: the length 2 as an Int32, then the 2 UTF-8 bytes.
    /// </summary>
    public void Send(string v)
    {
		byte[] bytes = Encoding.UTF8.GetBytes (v);
		//发送前先发送字符串长度
		Send (bytes.Length);

        chunks.Add(bytes);
        len += bytes.Length;
    }
	
	/// <summary>
	/// Dispatches on the runtime type. Types not listed here, such as short, byte and Complex
	/// objects, write nothing. Any List&lt;T&gt; matches by name, and each of its elements goes
	/// through this same dispatch.
	/// </summary>
	public void Send(object o)
	{
		Type t = o.GetType ();
		if (t == typeof(Int32))
		{
			Send ((Int32)o);
		}
		else if (t == typeof(float))
		{
			Send ((float)o);
		}
		else if (t == typeof(string))
		{
			Send ((string)o);
		}
		else if (t == typeof(bool))
		{
			Send ((bool)o);
		}
		else if (t == typeof(Int64))
		{
			Send ((Int64)o);
		}
		else if (t.Name == typeof(System.Collections.Generic.List<>).Name)
		{
			SendList ((System.Collections.IList)o);
		}

	}
	
	public void SendList(System.Collections.IList v)
	{
		Send (v.Count);
		foreach(object o in v)
		{
			Send(o);
		}
	}
	
	public byte[] Format()
	{
		if(this.cached)
		{
			return buff;
		}
		// For example, a message holding one Int32 has len 4. Adding the prefix gives 8, so the
		// prefix value is 8 and buff is 8 bytes long.
		len += 4;
		
		byte[] b = TypeConvert.getBytes(len, false);
		chunks.Insert(0, b);

		int pos = 0;
		buff = new byte[len];
		
		
		foreach (byte[] chunk in chunks)
		{
			foreach (byte value in chunk)
			{
				buff[pos] = value;
				pos++;
			}
		}
		
		// Chunks and len are cleared and cached is set, so Send calls made after Format do not
		// change the returned buffer.
		len = 0;
		chunks.Clear();
		cached = true;
		
		return buff;
	}
}
