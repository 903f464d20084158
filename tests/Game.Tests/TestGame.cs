using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Starts the game as start/ does: the servers' stand-in on loopback (one for the whole run) and a fresh MainGame scene.</summary>
public static class TestGame
{
	static GameServer.Server server;
	public static GameServer.Server Server { get { return server; } }

	/// <summary>A fresh engine, a new device unless one is given (so a new guest account) and the MainGame scene, as the start loads it.</summary>
	public static UIManager StartMainGame(string device = null)
	{
		if (server == null)
		{
			Environment.SetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
			server = Scenes.StartServers();
		}
		EngineLoop.Reset();
		Route.ReloadDefault("127.0.0.1", server.TcpPort);
		Global.USER_DATA = null;
		Clear(typeof(UIManager), "UIList", "nextSceneName", "_instance");
		Clear(typeof(SoundManager), "_instance");
		Clear(typeof(AccountManager), "_instance");
		Clear(typeof(AccountModel), "model");
		Clear(typeof(ServerObjectView), "instance", "isExit", "retryCount");
		Clear(typeof(GlobalManager), "_instance");
		Clear(typeof(ToastTaskContrller), "_listToast");
		Clear(typeof(Global), "CURR_RANKING", "pvpConfig", "isRefreshOpponentList");
		Clear(typeof(Global), "CURR_VITORYDATA", "CURR_GAMEENDMIDDLEDADA", "extra", "CURR_SECTIONDATA");
		Global.headCurrFloor = -1;
		Global.headCurrX = -99999;
		Global.DeviceId = device ?? Guid.NewGuid().ToString("N");
		Scenes.Register();
		EngineLoop.LoadScene("MainGame");
		EngineLoop.RunFrames(2);
		return UIManager.instance;
	}

	static void Clear(Type t, params string[] names)
	{
		foreach (string n in names) t.GetField(n, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, null);
	}

	public static T Current<T>() where T : BaseController
	{
		return UIManager.instance.getCurUIController() as T;
	}

	public static void Until(Func<bool> cond, float seconds = 10f)
	{
		Assert.True(EngineLoop.RunUntil(cond, seconds), "timed out");
	}

	/// <summary>Logs a new guest in and enters the game up to the main menu.</summary>
	public static UIMainMenuController EnterGame()
	{
		StartMainGame();
		Until(() => FindObject<StartGameServerView>() != null && FindObject<StartGameServerView>().gameObject.activeInHierarchy);
		FindObject<StartGameServerView>().SendMessage("ClickEnterGame");
		Until(() => FindObject<StartGameCreateNameView>() != null);
		var name = FindObject<StartGameCreateNameView>();
		do name.SendMessage("ClickRandomName");                                   // a name another test took is refused
		while (Server.State.Players.Exists(p => p.P.name == name.inputName.value));
		name.SendMessage("ClickCreateName");
		Until(() => Current<UIMainMenuController>() != null, 20f);
		return Current<UIMainMenuController>();
	}

	/// <summary>Restarts the game on the same device: the guest logs in again and enters its existing player.</summary>
	public static UIMainMenuController EnterGameAgain()
	{
		StartMainGame(Global.DeviceId);
		Until(() => FindObject<StartGameServerView>() != null && FindObject<StartGameServerView>().gameObject.activeInHierarchy);
		FindObject<StartGameServerView>().SendMessage("ClickEnterGame");
		Until(() => Current<UIMainMenuController>() != null, 20f);
		return Current<UIMainMenuController>();
	}

	/// <summary>A mouse click as the engine delivers it: the pointer over that world point, the button pressed one frame
	/// and released the next.</summary>
	public static void ClickAt(Vector3 world)
	{
		Input.mousePosition = Camera.main.WorldToScreenPoint(world);
		Input.mouseButtonDown[0] = true;
		EngineLoop.Step();
		Input.mouseButtonDown[0] = false;
		Input.mouseButtonUp[0] = true;
		EngineLoop.Step();
		Input.mouseButtonUp[0] = false;
	}

	public static T FindObject<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}
}
