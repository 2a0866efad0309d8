// The host: plays Unity's and the phone's part. It loads the scene (Scene.cs), then reads typed
// lines from stdin and delivers them: taps and events, frames, pause/resume and quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Host
{
	public static void Start(string saveDir)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Application.persistentDataPath = saveDir;
		PlayerLoop.Load(Scene.Build);
	}

	public static void Main(string[] args)
	{
		Start(args.Length > 0 ? args[0] : "save/");
		string line;
		while ((line = Console.ReadLine()) != null && Run(line)) { }
		PlayerLoop.Quit();
	}

	// One typed line; false after quit.
	public static bool Run(string line)
	{
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try {
			switch (words[0]) {
			case "quit": return false;
			case "wait": PlayerLoop.Run(float.Parse(words[1])); break;
			case "show": Show(); break;
			case "pause": PlayerLoop.Pause(true); break;
			case "resume": PlayerLoop.Pause(false); break;
			default: Deliver(words); break;
			}
		} catch (Exception e) {
			if (e is TargetInvocationException) e = e.InnerException;
			Console.WriteLine("error: " + e.Message);
		}
		return true;
	}

	// Type.Method [args] [@path]: as a button's onClick or an animation event would; with @path, to the
	// component on that object or its nearest parent that has one, else to the scene's
	static void Deliver(string[] words)
	{
		string path = words.Length > 1 && words[^1].StartsWith("@") ? words[^1].Substring(1) : null;
		string[] args = words.Skip(1).Take(words.Length - 1 - (path == null ? 0 : 1)).ToArray();
		int dot = words[0].LastIndexOf('.');
		if (dot <= 0) throw new ArgumentException("unknown command " + words[0]);
		string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
		Type type = new[] { typeof(GameManager).Assembly, typeof(GameObject).Assembly }
			.Select(a => a.GetType(typeName)).FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t))
			?? throw new ArgumentException("unknown type " + typeName);
		// the store answers unpaid: only a test's own call grants a purchase
		if (type == typeof(GameManager) && methodName.StartsWith("OnBuyNonConsume")) throw new ArgumentException("the store refuses " + methodName + ": not paid");
		GameObject tapped = null;
		if (path != null) {
			tapped = PlayerLoop.Find(path) ?? throw new ArgumentException("no object at " + path);
			// NGUI gives no click to a hidden object or a disabled button
			if (!tapped.activeInHierarchy) throw new ArgumentException(path + " is hidden");
			if (tapped.GetComponent<UIButton>() is UIButton b && !b.isEnabled) throw new ArgumentException(path + " is disabled");
		}
		GameObject target = tapped;
		while (target != null && target.GetComponent(type) == null) target = target.transform.parent != null ? target.transform.parent.gameObject : null;
		// on no parent: an onClick may name any object in the scene
		Component c = target != null ? target.GetComponent(type)
			: PlayerLoop.AllObjects().OrderBy(go => !go.activeInHierarchy).Select(go => go.GetComponent(type)).FirstOrDefault(x => x != null);
		if (c == null) throw new ArgumentException("no " + typeName + " in the scene");
		MethodInfo m = PlayerLoop.FindMethod(type, methodName, args.Length)
			?? throw new ArgumentException(typeName + " has no " + methodName + " taking " + args.Length + " argument(s)");
		object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i])
			: Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
		UIButton.current = tapped != null ? tapped.GetComponent<UIButton>() : null;
		PlayerLoop.Tap(c.transform.position);
		try { m.Invoke(c, values); }
		finally {
			UIButton.current = null;
			PlayerLoop.AfterCall();
		}
	}

	// each active label's text and each active sprite's name, alpha and fill, with its path
	static void Show()
	{
		foreach (GameObject go in PlayerLoop.AllObjects().Where(go => go.activeInHierarchy)) {
			UILabel l = go.GetComponent<UILabel>();
			UISprite s = go.GetComponent<UISprite>();
			if (l && l.enabled) Console.WriteLine("{0}: \"{1}\"", PlayerLoop.PathOf(go), (l.text ?? "").Replace("\n", "\\n"));
			UIButton b = go.GetComponent<UIButton>();
			if (s && s.enabled) Console.WriteLine("{0}: [{1}] alpha {2:0.##} fill {3:0.##}{4}", PlayerLoop.PathOf(go), s.spriteName, s.alpha, s.fillAmount, b && !b.isEnabled ? " disabled" : "");
		}
	}
}
