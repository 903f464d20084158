/*
 * Reads values back, in order, from one received byte array, keeping a read cursor. Fixed-size
 * numbers take 2, 4, 8 or 1 bytes; strings and lists carry an Int32 count first; floats travel as
 * strings. ReceiveObj picks the reader from a requested Type. That is how RemoteHandler turns
 * reply bytes into callback arguments and how Complex objects fill their own fields.
 */
using System;
using ConsoleApplication1;
using System.Collections;
using UnityEngine;
/// <summary>
/// 记录服务器返回的信息
/// </summary>
public class ReceiveMsg
{
	public byte[] raw;
    /// <summary>
    /// The cursor into raw. Every reader advances it, so values must be read in exactly the order
    /// they were written.
    /// </summary>
    private int read = 0;


    public ReceiveMsg(byte[] raw)
	{
		this.raw = raw;
		Log.d ("READ:");
		Log.dl (raw);

	}
	
	/// <summary>
	/// 读出固定长度的byte数组
	/// </summary>
	private byte[] ReadSize(int v)
	{
		// Rejects negative sizes and reads past the end. For example, a string claiming 100 bytes
		// with only 10 left throws ArgumentOutOfRangeException.
		if (v < 0 || v > raw.Length - read)
		{
			throw new ArgumentOutOfRangeException("v");
		}
		byte[] bytes = new byte[v];
	
		Array.Copy(raw, read, bytes, 0, v);

		read += v;
		return bytes;
	}
	
	/// <summary>
	/// 接收浮点数类型
	/// 使用字符串来传输Float类型
	/// </summary>
	public float ReceiveFloat()
	{
		String s = ReceiveString ();
		// Parsed with a dot, as Message writes it, whatever the device's culture.
		return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
	}
	
	/// <summary>
	/// 接收短整型
	/// </summary>
	public short ReceiveShort()
	{
		byte[] b = ReadSize(2);
        return TypeConvert.getShort(b, false);
    }

    /// <summary>
    /// 接收整形，四个字节
    /// </summary>
    public int ReceiveInt()
    {
        byte[] b = ReadSize(4);
        return TypeConvert.getInt(b, false);
    }

    /// <summary>
    /// 接收长整型
    /// </summary>
    public long ReceiveLong()
    {
        byte[] b = ReadSize(8);
        return TypeConvert.getLong(b, false);
    }

    /// <summary>
    /// 接收布尔类型
    /// </summary>
    public bool ReceiveBool()
    {
        byte[] b = ReadSize(1);
        return TypeConvert.getBool(b, false);
    }

    /// <summary>
    /// 接收一个字节
    /// </summary>
    public byte ReceiveByte()
    {
        byte[] b = ReadSize(1);
        return TypeConvert.getByte(b, false);
    }

	
	/// <summary>
	/// 接收字符串类型
	/// </summary>
	public String ReceiveString()
	{
		//先读长度
		int len = ReceiveInt ();
		byte[] b = ReadSize(len);
		
		return System.Text.Encoding.UTF8.GetString (b);
	}
	
	public System.Object ReceiveObj(Type t)
	{
		if(t == typeof(Int32))
		{
			return ReceiveInt ();
		}
		else if(t == typeof(float))
		{
			return ReceiveFloat ();

		}
		else if(t == typeof(String))
		{
			return ReceiveString ();
		}
		else if(t == typeof(bool))
		{
			return ReceiveBool ();
		}
		else if(t == typeof(Int64))
		{
			return ReceiveLong ();
		}
		else if(t.IsSubclassOf (typeof(Complex)))
		{
			// Complex values are preceded by a presence flag; false yields null and nothing more
			// is read.
			bool present = ReceiveBool ();
			if(!present)
			{
				return null;
			}
			// Needs a public parameterless constructor on t.
			Complex c =(Complex) Activator.CreateInstance(t);
			c.Read (this);
			return c;
		}
		else if(t.Name == typeof(System.Collections.Generic.List<>).Name)
		{
            System.Type a = t.GetGenericArguments()[0];
            return ReceiveList(a);
        }
		// Types not handled above, such as short and byte, return null and consume no bytes.
		return null;
	}
	
	public IList ReceiveList(Type t)
	{
		int len = ReceiveInt ();
		// A list cannot have more elements than there are bytes left, because each supported
		// element takes at least one byte; this check caps the loop for a corrupt count.
		if (len < 0 || len > raw.Length - read)
		{
			throw new ArgumentOutOfRangeException("len");
		}
		// Builds a real List<t> so callers can cast the result to that list type, as ScoreInfo
		// does.
		Type listType = typeof(System.Collections.Generic.List<>).MakeGenericType (new Type[]{t});
		object o = Activator.CreateInstance (listType);
		IList list = o as IList;
		for (int i=0; i<len;i++)
		{
			object obj= ReceiveObj(t);		
			list.Add(obj);
        }
		return list;
	}

	/// <summary>
	/// 取出收到的全部数据
	/// </summary>
	/// <returns>The all.</returns>
	public byte[] GetAll(){
		return raw;
	}
}
