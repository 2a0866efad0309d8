using System;
using System.IO;
using UnityEngine;

// Drives the example's host as a user would: the same scene, typed lines, printed output.
public class Game
{
	public readonly string SaveDir;

	public Game(string saveDir = null)
	{
		SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-" + Path.GetRandomFileName());
		UnityEngine.Random.InitState(1);
		Time.timeScale = 1f; // a new launch
		Run(() => Host.Start(SaveDir));
	}

	// Types the lines; returns what the game printed.
	public string Do(params string[] lines)
	{
		return Run(() => { foreach (string l in lines) Host.Run(l); });
	}

	public GameManager GM { get { return GameManager.Instance; } }
	public T Get<T>(string path) where T : Component { return PlayerLoop.Find(path).GetComponent<T>(); }
	public bool Active(string path) { GameObject go = PlayerLoop.Find(path); return go != null && go.activeInHierarchy; }

	// A second launch on the same save folder.
	public Game Restart()
	{
		Do("quit");
		PlayerLoop.Quit();
		return new Game(SaveDir);
	}

	// The first launch through to the end of the tutorial: home, 500 BP, one of each item.
	public static Game AfterTutorial()
	{
		Game g = new Game();
		g.Do("GameManager.EndOP", "GameManager.TutorialEnd", "DialogManager.OnCloseDialog");
		return g;
	}

	static string Run(Action a)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try { a(); } finally { Console.SetOut(old); }
		return w.ToString();
	}
}
