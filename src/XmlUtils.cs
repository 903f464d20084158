using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// XML 序列化存取：Save/AESSave 写到 persistentDataPath，LoadByStreamingAssetsPath 读随包文件。
/// Every file is "<name>.xml"; the AES ones hold the same XML encrypted with the game's key.
/// A load that fails (no file, bad content) gives null, so callers can fall back or retry.
/// </summary>
public class XmlUtils
{
	// 本地缓存的 AES 密钥 (32 bytes) 与向量 (16 bytes)
	private const string AES_KEY = "MatchGameSysConfigCacheKeyAES256";
	private const string AES_IV = "MatchGameCacheIV";

	public static void Save<T>(string name, T obj)
	{
		File.WriteAllBytes(PersistentPath(name), Serialize(obj));
	}

	public static T LoadByStreamingAssetsPath<T>(string name)
	{
		return Load<T>(StreamingAssetsPath(name), false);
	}

	public static void AESSave<T>(string name, T obj)
	{
		File.WriteAllBytes(PersistentPath(name), Crypt(Serialize(obj), true));
	}

	public static T AESLoad<T>(string name)
	{
		return Load<T>(PersistentPath(name), true);
	}

	public static T AESLoadByStreamingAssetsPath<T>(string name)
	{
		return Load<T>(StreamingAssetsPath(name), true);
	}

	private static string PersistentPath(string name)
	{
		return Application.persistentDataPath + "/" + name + ".xml";
	}

	private static string StreamingAssetsPath(string name)
	{
		return Application.streamingAssetsPath + "/" + name + ".xml";
	}

	private static byte[] Serialize<T>(T obj)
	{
		XmlSerializer xs = new XmlSerializer(typeof(T));
		using (MemoryStream stream = new MemoryStream())
		{
			xs.Serialize(stream, obj);
			return stream.ToArray();
		}
	}

	private static T Load<T>(string path, bool aes)
	{
		try
		{
			if (!File.Exists(path))
			{
				return default(T);
			}
			byte[] bytes = File.ReadAllBytes(path);
			if (aes)
			{
				bytes = Crypt(bytes, false);
			}
			XmlSerializer xs = new XmlSerializer(typeof(T));
			using (MemoryStream stream = new MemoryStream(bytes))
			{
				return (T)xs.Deserialize(stream);
			}
		}
		catch (Exception e)
		{
			Log.e("XmlUtils load " + path + " failed: " + e.Message);
			return default(T);
		}
	}

	private static byte[] Crypt(byte[] data, bool encrypt)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = Encoding.UTF8.GetBytes(AES_KEY);
			aes.IV = Encoding.UTF8.GetBytes(AES_IV);
			using (ICryptoTransform t = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
			{
				return t.TransformFinalBlock(data, 0, data.Length);
			}
		}
	}
}
