/*
 * Keeps one set of login details (server, account, token, user name, auto-login flag, address and
 * port) both in a static cached instance and in PlayerPrefs. save writes to both, load builds a
 * fresh instance from PlayerPrefs alone, and getModel prefers the cache and falls back to load.
 * Clear blanks the stored keys and drops the cache, so later reads come from the blanked prefs.
 */
using UnityEngine;

public class AccountModel
{
	public bool isAutoLogin;

	public string serverId;
	public long accountId;
	public string token;
	public string username;

	public string ip;
	public int port;
	
	static AccountModel model;
	static bool ischange;
	
	public AccountModel ()
	{

	}

	/// <summary>
	/// Replaces the cached instance and writes every field to PlayerPrefs under its own key,
	/// storing the bool as 1 or 0 and the id as a string.
	/// </summary>
	public static void save(string serverId, long accountId, string token, string username, bool isAutoLogin, int port, string ip)
	{
		Debug.Log("--------save--"+isAutoLogin);
		model = new AccountModel();
		model.accountId = accountId;
		model.serverId = serverId;
		model.token = token;
		model.username = username;
		model.isAutoLogin = isAutoLogin;
		model.ip = ip;
		model.port = port;
		PlayerPrefs.SetString("serverId",serverId);
		PlayerPrefs.SetString("accountId",accountId.ToString());
		PlayerPrefs.SetString("token",token);
		PlayerPrefs.SetString("username",username);
		PlayerPrefs.SetInt("isAutoLogin",isAutoLogin?1:0);	
		PlayerPrefs.SetString("ip",ip);	
		PlayerPrefs.SetInt("port",port);	
	}

	public static AccountModel load()
	{
		AccountModel model = new AccountModel();
		// A missing or blank key fails to parse, which leaves accountId at 0.
		long.TryParse(PlayerPrefs.GetString("accountId"), out model.accountId);
		model.serverId = PlayerPrefs.GetString("serverId");
		model.token = PlayerPrefs.GetString("token");
		model.username = PlayerPrefs.GetString("username");
		// Only a stored 1 reads as true, and an absent key gives 0, so the flag defaults to false.
		model.isAutoLogin =PlayerPrefs.GetInt("isAutoLogin")==1;
		model.ip=PlayerPrefs.GetString("ip");
		model.port=PlayerPrefs.GetInt("port");
		Debug.Log("--------load--"+model.isAutoLogin);
		return model;
	}
	public static void Log(){
		AccountModel model = load();
		Debug.Log("AccountModel accountId--"+model.accountId);
		Debug.Log("AccountModel serverId--"+model.serverId);
		// Prints *** instead of the token whenever one is set.
		Debug.Log("AccountModel token--"+(string.IsNullOrEmpty(model.token)?string.Empty:"***"));
		Debug.Log("AccountModel username--"+model.username);
		Debug.Log("AccountModel isAutoLogin--"+model.isAutoLogin);
	}
	/// <summary>
	/// Blanks five of the keys, while the ip and port keys keep their stored values.
	/// </summary>
	public static void Clear(){
		PlayerPrefs.SetString("serverId",string.Empty);
		PlayerPrefs.SetString("accountId",string.Empty);
		PlayerPrefs.SetString("token",string.Empty);
		PlayerPrefs.SetString("username",string.Empty);
		PlayerPrefs.SetInt("isAutoLogin",0);
		
		model = null;
	}
	public static AccountModel getModel()
	{
		// The loaded result is not kept in the static field, so each call reads PlayerPrefs again
		// until save runs.
		if(model == null)
		{
			return load();
		}
		else
		{
			Debug.Log("--------load--"+model.isAutoLogin);
			return model;
		}
	}
	public static AccountModel getModelForThread()
	{
		return getModel();
	}
}
