/*
 * Maps error codes to the text shown to the player, and declares the local error codes and
 * exception types the network layer uses. ManagedException builds its table on the first get:
 * GeneratedException.Add fills it first, then the fixed entries are added. For codes missing from
 * the table, get returns a fixed fallback text.
 */
using System;
using System.Collections.Generic;

namespace ConsoleApplication1
{
	class ManagedException//管理异常  使用时  先设置
	{
		private static ManagedException instance;
		public Dictionary<int, String> dict = new Dictionary<int, string>();
		
		private ManagedException()
		{
			// This runs first, so if it adds any code that is also added below, Dictionary.Add
			// throws and the table is never built.
			GeneratedException.Add(dict);
			dict.Add(1, "背包错误");
			dict.Add(2, "登录错误");
			dict.Add(3, "神马错误");
			dict.Add(998, "智商不足无法操作");

			dict.Add(ExceptionInfo.UnkownLocalException,"未知错误");
			dict.Add(ExceptionInfo.UndefinedResponseType,"未定义返回类型");
			dict.Add(ExceptionInfo.ResponseResolveError,"解析错误");
		}
		
		/// <summary>
		/// Creates the table on the first lookup.
		/// </summary>
		private static ManagedException getInstance()
		{
			if (instance == null)
			{
				instance = new ManagedException();
			}
			return instance;
		}
		
		public static String get(int id)
		{
			string ret = "未定义异常";
			string found;
			if (getInstance().dict.TryGetValue(id, out found))
			{
				ret = found;
			}
			return ret;
		}
	}
	
	public class ExceptionInfo
	{
		/// <summary>
		/// Local codes, each mapped to its text by ManagedException. For example,
		/// RemoteHandler.CallBack reports any exception thrown while handling a reply as 100.
		/// </summary>
		public const int UnkownLocalException = 100;
		public const int UndefinedResponseType = 101;
		public const int ResponseResolveError = 102;
	}
	
	public class SocketConnectionReadException : Exception
	{
		public SocketConnectionReadException()
		{
			
		}
	}

	class MinaPackageSizeException : Exception
	{
		public MinaPackageSizeException()
		{
			
		}
	}
	
	/// <summary>
	/// 和服务器建立连接失败
	/// </summary>
	class ServerConnectionException : Exception
	{
		public ServerConnectionException()
		{
			
		}
	}
}
