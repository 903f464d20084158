/*
 * Level-gated wrappers around MonoBehaviour.print. Each flag is computed once from debugLevel when
 * the class initializes, so with the default of 3, business, error, warn and info print while
 * debug and exdebug stay off.
 */
using UnityEngine;

public class Log {
	
	public static int debugLevel = 3;
	
	public static bool exdebug = debugLevel >= 5;
	//调试方式的 debug将会打印程序开发过程中碰到的情况
	
	public static bool debug = debugLevel >= 4;
	
	public static bool info = debugLevel >= 3;

	public static bool warn = debugLevel >= 2;
	
	public static bool error = debugLevel >= 1;
	
	public static bool business = debugLevel >= 0;

	
	//直接打印 是当前游戏发现了一些数值的溢出之类
	public static void b(object s)
	{
		if(business)
			MonoBehaviour.print(s);
	}

	public static void e(object s)
	{
		if(error)
			MonoBehaviour.print(s);
	}
	
	public static void w(object s)
	{
		if(warn)
			MonoBehaviour.print(s);
	}
	
	public static void i(object s)
	{
		if(info)
			MonoBehaviour.print(s);
	}


	public static void d(object s)
	{
		if(debug)
			MonoBehaviour.print(s);
	}
	//字节数组专门打印
	public static void dl(byte[] s)
	{
		if((debug && s.Length < 300) || exdebug)
		{
			string ss = string.Empty;
			foreach(byte bt in s)
			{
				// Joins the bytes as decimals, each followed by a comma, so {1,2} prints "1,2,".
				ss = ss + bt + ",";
			}
			MonoBehaviour.print(ss);
		}
	}
}
