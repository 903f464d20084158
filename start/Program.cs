// The start: plays the engine's part. It starts the servers' stand-in on loopback, points the game's server
// addresses at it, registers the scenes that Application.LoadLevel starts, loads MainGame and runs the frame loop.
using System.Threading;
using UnityEngine;

public static class Scenes
{
	/// <summary>Starts the servers' stand-in and points the addresses the game names at it.</summary>
	public static GameServer.Server StartServers()
	{
		GameServer.Server server = GameServer.Server.Start();
		WWW.hosts["login.example:8980"] = "127.0.0.1:" + server.HttpPort;
		WWW.hosts["feedback.example:8980"] = "127.0.0.1:" + server.HttpPort;
		Route.ReloadDefault("127.0.0.1", server.TcpPort);
		return server;
	}

	public static void Register()
	{
		EngineLoop.RegisterScene("MainGame", MainGame);
		EngineLoop.RegisterScene(Global.Stage_TypePVE, () => StageScene<PVEScenceInit>());
		EngineLoop.RegisterScene(Global.Stage_TypePVP, () => StageScene<PVPScenceInit>());
	}

	/// <summary>A stage scene: the camera and the SceneInit wired to the scene's pause page (its data: Resources/Scene/).</summary>
	static void StageScene<T>() where T : SceneInit
	{
		MainCamera();
		var pagePause = (GameObject)Object.Instantiate(Resources.Load("Scene/PagePause"));
		pagePause.name = "PagePause";
		new GameObject("SceneInit").AddComponent<T>().pagePause = pagePause.GetComponent<PagePause>();
	}

	static void MainCamera()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>().orthographicSize = Screen.height / 2;
		cam.transform.position = new Vector3(0, 0, -1000);
	}

	/// <summary>The MainGame scene's root objects with the components the code finds there.</summary>
	static void MainGame()
	{
		MainCamera();
		GameObject sound = new GameObject("SoundManager");
		AudioSource music = sound.AddComponent<AudioSource>();
		music.clip = new AudioClip();
		music.loop = true;
		sound.AddComponent<SoundManager>().sourceList.Add(music);
		new GameObject("HeartCountdown").AddComponent<HeartCountdown>();
		new GameObject("ServerListener").AddComponent<ServerListenerView>();
		new GameObject("SysAndroidListenter").AddComponent<SysAndroidListenter>();
		GameObject ui = new GameObject("UIManager");
		ui.SetActive(false);
		ui.AddComponent<UIManager>().isInitView = true;
		ui.SetActive(true);
	}
}

public static class Program
{
	public static void Main()
	{
		Scenes.StartServers();
		Scenes.Register();
		EngineLoop.LoadScene("MainGame");
		while (!EngineLoop.QuitRequested)
		{
			EngineLoop.Step();
			Thread.Sleep((int)(Time.fixedDeltaTime * 1000));
		}
	}
}
