// Stand-in for the game's TCP server: its own codec of the client's wire format (src/Message.cs, src/ReceiveMsg.cs).
// Little-endian ints and longs, a bool is one byte, a string is an int length and UTF-8 bytes, a float is its
// string form, a list is its count and items, a record is a presence bool and its fields in declaration order.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace GameServer
{
	/// <summary>A wire record: its public fields, in declaration order, are its layout (as the client's Complex.Read).</summary>
	public abstract class Rec
	{
		public void Write(Out o)
		{
			foreach (FieldInfo f in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken))
				o.Value(f.GetValue(this), f.FieldType);
		}
	}

	public sealed class Out
	{
		readonly List<byte> b = new List<byte>();
		public Out Int(int v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
		public Out Long(long v) { b.AddRange(BitConverter.GetBytes(v)); return this; }
		public Out Bool(bool v) { b.Add(v ? (byte)1 : (byte)0); return this; }
		public Out Str(string v) { byte[] s = Encoding.UTF8.GetBytes(v ?? ""); Int(s.Length); b.AddRange(s); return this; }
		public Out Float(float v) { return Str(v + ""); }

		/// <summary>Writes one value; t is the declared type, so a null list goes out empty and a null record as absent.</summary>
		public Out Value(object v, Type t = null)
		{
			t = v?.GetType() ?? t;
			if (v is int i) return Int(i);
			if (v is long l) return Long(l);
			if (v is bool x) return Bool(x);
			if (v is float f) return Float(f);
			if (v is string || t == typeof(string)) return Str((string)v);
			if (v is Rec r) { Bool(true); r.Write(this); return this; }
			if (v is IEnumerable e) { var items = e.Cast<object>().ToList(); Int(items.Count); foreach (object o in items) Value(o); return this; }
			if (t != null && typeof(IEnumerable).IsAssignableFrom(t)) return Int(0);
			return Bool(false);
		}

		/// <summary>The frame: a 4-byte length that counts itself, then the body.</summary>
		public byte[] Frame()
		{
			byte[] f = new byte[b.Count + 4];
			BitConverter.GetBytes(f.Length).CopyTo(f, 0);
			b.CopyTo(f, 4);
			return f;
		}
	}

	public sealed class In
	{
		readonly byte[] raw;
		int pos;
		public In(byte[] raw) { this.raw = raw; }
		byte[] Take(int n)
		{
			if (n < 0 || n > raw.Length - pos) throw new FormatException("frame too short");
			byte[] r = new byte[n];
			Array.Copy(raw, pos, r, 0, n);
			pos += n;
			return r;
		}
		public int Int() { return BitConverter.ToInt32(Take(4), 0); }
		public long Long() { return BitConverter.ToInt64(Take(8), 0); }
		public bool Bool() { return Take(1)[0] != 0; }
		public string Str() { return Encoding.UTF8.GetString(Take(Int())); }
		public List<T> List<T>(Func<In, T> item)
		{
			int n = Int();
			if (n < 0 || n > raw.Length - pos) throw new FormatException("bad list count");
			var l = new List<T>();
			for (int k = 0; k < n; k++) l.Add(item(this));
			return l;
		}
		public List<int> Ints() { return List(r => r.Int()); }
		public List<string> Strs() { return List(r => r.Str()); }
	}

	/// <summary>A business error, answered with success=false and read by the client as BizException (code, info).</summary>
	public class BizError : Exception
	{
		public readonly int Code;
		public readonly string Info;
		public BizError(int code, string info = "") : base(code + ":" + info) { Code = code; Info = info; }
	}
}
