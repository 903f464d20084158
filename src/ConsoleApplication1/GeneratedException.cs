using System;
using System.Collections.Generic;

namespace ConsoleApplication1
{
	/// <summary>
	/// The server's error codes and their text; ManagedException adds its own local codes after
	/// these.
	/// </summary>
	public class GeneratedException
	{
		public static void Add(Dictionary<int, String> dict)
		{
			dict.Add(10001, "账号已封停");
			dict.Add(10002, "登录状态已过期");
			dict.Add(10007, "金币不足");
			dict.Add(10009, "钻石不足");
			dict.Add(30002, "爱心不足");
			dict.Add(30006, "星星不足");
		}
	}
}
