using System.Net.NetworkInformation;

/// <summary>
/// 本机网络信息
/// </summary>
public class NetWorkInfo
{
	/// <summary>
	/// The MAC address of the first network interface that has one (not the loopback), or an empty
	/// string.
	/// </summary>
	public static string GetMacAddress()
	{
		foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
		{
			if (ni.NetworkInterfaceType == NetworkInterfaceType.Loopback)
			{
				continue;
			}
			string mac = ni.GetPhysicalAddress().ToString();
			if (mac.Length > 0)
			{
				return mac;
			}
		}
		return string.Empty;
	}
}
