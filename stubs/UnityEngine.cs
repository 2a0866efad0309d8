// Stand-in for the Unity engine (UnityEngine): only the objects, components, values and the player
// loop that the game's scripts and the host call. Nothing is drawn and no sound is heard: components
// keep what they are told (a sprite, a trigger, a clip played) so that the host can show it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }

	public class Object
	{
		internal bool destroyed;
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		// 破棄済みのオブジェクトは null と同じに扱う（Unity と同じ）
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = !a, bn = !b;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && !this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Returns only the name, unlike Unity, which also appends the type in parentheses.
		/// </summary>
		public override string ToString() { return name; }
		/// <summary>
		/// Destruction happens at once, inside this call, unlike Unity, which delays it until after
		/// the current frame's Update loop.
		/// </summary>
		public static void Destroy(Object o) { if (o) o.OnDestroy(); }
		internal virtual void OnDestroy() { destroyed = true; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		readonly Transform myTransform;
		bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			myTransform = new Transform();
			Attach(myTransform);
			PlayerLoop.roots.Add(myTransform);
		}
		public Transform transform { get { return myTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (myTransform.parent == null || myTransform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) {
				if (value) PlayerLoop.Activate(this);
				else PlayerLoop.Deactivate(this);
			}
		}
		void Attach(Component c) { c.owner = this; components.Add(c); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			if (c is MonoBehaviour mb) mb.Wake();
			return c;
		}
		public T GetComponent<T>() { return components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject go in PlayerLoop.Tree(this))
				if (includeInactive || go.activeInHierarchy) found.AddRange(go.components.Where(c => !c.destroyed).OfType<T>());
			return found.ToArray();
		}
		/// <summary>
		/// An undefined tag gives an empty array here, unlike Unity, which throws for a tag that is
		/// not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return PlayerLoop.AllObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
		// 名前のメソッドを、この GameObject の全 MonoBehaviour に送る（private も）
		public void SendMessage(string methodName, object value = null)
		{
			// A method that no behaviour has is skipped silently, unlike Unity, whose default
			// SendMessage logs an error when there is no receiver.
			foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
				PlayerLoop.Send(mb, methodName, value == null ? new object[0] : new[] { value });
		}
		/// <summary>
		/// The behaviours get OnDisable but never an OnDestroy message, unlike Unity, which sends
		/// OnDestroy to them.
		/// </summary>
		internal override void OnDestroy()
		{
			if (activeInHierarchy) PlayerLoop.Deactivate(this);
			foreach (GameObject go in PlayerLoop.Tree(this).ToList()) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			myTransform.SetParent(null);
			PlayerLoop.roots.Remove(myTransform);
		}
	}

	public class Component : Object
	{
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
		internal override void OnDestroy()
		{
			// Destroying a Transform destroys its whole GameObject here, unlike Unity, which
			// refuses to destroy a Transform and logs an error.
			if (this is Transform) { Destroy(owner); return; }
			if (this is MonoBehaviour mb) mb.Sleep();
			destroyed = true;
			owner.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (this is MonoBehaviour mb) { if (value) mb.Wake(); else mb.Sleep(); }
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		internal void Wake()
		{
			if (!PlayerLoop.loaded || destroyed || !gameObject.activeInHierarchy) return;
			if (!awoken) { awoken = true; PlayerLoop.Send(this, "Awake"); }
			if (enabled && !live && !destroyed && gameObject.activeInHierarchy) { live = true; PlayerLoop.Send(this, "OnEnable"); }
		}
		internal void Sleep()
		{
			if (!live) return;
			live = false;
			// Disabling a behaviour also stops its coroutines here, unlike Unity, which stops them
			// only when the GameObject is deactivated or the behaviour is destroyed.
			PlayerLoop.routines.RemoveAll(r => r.owner == this);
			PlayerLoop.Send(this, "OnDisable");
		}

		public void Invoke(string methodName, float time) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.now + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { PlayerLoop.invokes.Add(new PlayerLoop.Invocation { owner = this, method = methodName, due = Time.now + time, rate = repeatRate }); }
		public void CancelInvoke(string methodName) { PlayerLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public void CancelInvoke() { PlayerLoop.invokes.RemoveAll(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return PlayerLoop.invokes.Any(i => i.owner == this && i.method == methodName); }

		// 名前で IEnumerator のメソッドを探して開始する（private も）
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = PlayerLoop.FindMethod(GetType(), methodName, value == null ? 0 : 1) ?? PlayerLoop.FindMethod(GetType(), methodName, 1);
			if (m == null) throw new MissingMethodException(GetType().Name, methodName);
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? new object[0] : new[] { value }));
		}
		/// <summary>
		/// Starts even on an inactive GameObject, unlike Unity, which refuses and logs an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			PlayerLoop.Routine r = new PlayerLoop.Routine { owner = this };
			r.stack.Push(routine);
			PlayerLoop.Advance(r);
			if (!r.done) PlayerLoop.routines.Add(r);
			return r.handle;
		}
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// World position is the parent's position plus the local position, ignoring the
			// parents' scale and rotation, unlike Unity.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>
		/// This setter keeps the local position, as SetParent does, unlike Unity, where both keep
		/// the world position by default.
		/// </summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		// 親を変えてもローカル座標はそのまま（シーン作成用）
		public void SetParent(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			else PlayerLoop.roots.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			else if (!destroyed) PlayerLoop.roots.Add(this);
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		// "a/b/c" の経路で子を探す
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform Find(string path) { return FindChild(path); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0f) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		/// <summary>
		/// Math.Clamp throws when min is greater than max, unlike Unity's Mathf.Clamp, which does
		/// not throw.
		/// </summary>
		public static float Clamp(float v, float min, float max) { return Math.Clamp(v, min, max); }
		public static float Abs(float v) { return Math.Abs(v); }
		public static int Abs(int v) { return Math.Abs(v); }
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Time
	{
		internal static double now;
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time { get { return (float)now; } }
	}

	public static class Input
	{
		public static Vector3 mousePosition;
		// ホストが届けたタップのフレームだけ true
		public static bool GetMouseButtonDown(int button) { return button == 0 && PlayerLoop.tapped; }
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		static string dataPath = "save";
		public static string persistentDataPath { get { return dataPath; } set { dataPath = value; PlayerPrefs.loadedFrom = null; } }
		public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>
		/// Always reports a local-area network, unlike Unity, which reflects the device's
		/// connection.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		// ホストがシーンを読み直す（今の呼び出しかフレームの後）
		public static void LoadLevel(int index) { PlayerLoop.reloadPending = true; }
	}

	// 値は persistentDataPath の一つのテキストファイルに保存する（1行 = キー、型、値）
	public static class PlayerPrefs
	{
		internal static string loadedFrom;
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		static Dictionary<string, object> Values()
		{
			if (loadedFrom == Application.persistentDataPath) return values;
			loadedFrom = Application.persistentDataPath;
			values.Clear();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					string[] f = line.Split('\t');
					if (f.Length < 3) continue;
					string v = Unescape(string.Join("\t", f.Skip(2)));
					values[f[0]] = f[1] == "int" ? int.Parse(v) : f[1] == "float" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
				}
			}
			return values;
		}
		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 't' ? '\t' : c);
			}
			return b.ToString();
		}
		static T Get<T>(string key, T defaultValue) { return Values().TryGetValue(key, out object v) && v is T t ? t : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Values()[key] = value; }
		public static void SetFloat(string key, float value) { Values()[key] = value; }
		public static void SetString(string key, string value) { Values()[key] = value; }
		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static void DeleteAll() { Values().Clear(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllLines(FilePath, Values().Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
				+ Escape(kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString()))); 
		}
	}

	// ローカルファイルを読む（無ければ空のバイト列、Unity と同じ）
	public class WWW
	{
		public readonly byte[] bytes;
		/// <summary>
		/// The file is read at once in the constructor, so bytes is ready immediately, unlike
		/// Unity's WWW, which loads asynchronously.
		/// </summary>
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring(7) : url;
			bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
		}
		public static string EscapeURL(string s, Encoding e)
		{
			StringBuilder b = new StringBuilder();
			foreach (byte c in e.GetBytes(s)) {
				if (char.IsAsciiLetterOrDigit((char)c) || c == '-' || c == '_' || c == '.') b.Append((char)c);
				else if (c == ' ') b.Append('+');
				else b.Append('%').Append(c.ToString("x2"));
			}
			return b.ToString();
		}
	}

	public class YieldInstruction { }
	public sealed class Coroutine : YieldInstruction { internal bool done; }
	public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class Camera : Behaviour
	{
		// 画面の座標をそのままワールド座標に（z は 0）
		public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x, p.y, 0f); }
	}

	public struct AnimatorStateInfo { public int nameHash; }
	public class Animator : Behaviour
	{
		// シーンが与える今のステート名
		public string state = "";
		public readonly List<string> triggers = new List<string>();
		/// <summary>
		/// Only records the trigger and never changes state, unlike Unity's Animator, which starts
		/// the matching transition.
		/// </summary>
		public void SetTrigger(string name) { triggers.Add(name); }
		/// <summary>
		/// The layer argument is ignored, unlike Unity, which reports the state of the given layer.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { nameHash = StringToHash(state) }; }
		public static int StringToHash(string name)
		{
			unchecked {
				int h = (int)2166136261;
				foreach (char c in name) h = (h ^ c) * 16777619;
				return h;
			}
		}
	}

	public class AudioClip : Object { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool isPlaying;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		/// <summary>
		/// isPlaying stays true until Pause, unlike Unity, where it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip, float volume = 1f) { oneShots.Add(clip); }
	}

	public class ParticleSystem : Component
	{
		public int emitted;
		public void Emit(int count) { emitted += count; }
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Behaviour { public Sprite sprite; }
	public class SphereCollider : Component { }
	public class Material : Object { public Color color = Color.white; }
	// 画像の代わりに、どのマテリアルを何回通したかを持つ
	public class RenderTexture : Object { public Material lastMaterial; public int blits; }
	public static class Graphics
	{
		public static readonly RenderTexture screen = new RenderTexture { name = "screen" };
		public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
		{
			RenderTexture target = dest ?? screen;
			target.lastMaterial = mat;
			target.blits++;
		}
	}

	// ホストのためのプレイヤーループ：シーンの読み込み、フレーム、一時停止と終了
	public static class PlayerLoop
	{
		public static float frameTime = 0.05f;
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static bool loaded, reloadPending, tapped;
		static Action builder;
		static int frame;
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
		internal class Routine
		{
			public MonoBehaviour owner;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public double resume;
			public int waitFrame;
			public bool done;
			public readonly Coroutine handle = new Coroutine();
		}

		public static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform c in go.transform.children.ToList())
				foreach (GameObject d in Tree(c.gameObject)) yield return d;
		}
		public static IEnumerable<GameObject> AllObjects() { return roots.ToList().SelectMany(r => Tree(r.gameObject)); }
		public static GameObject Find(string path)
		{
			string[] parts = path.Split(new[] { '/' }, 2);
			Transform root = roots.FirstOrDefault(r => r.name == parts[0]);
			Transform t = root == null || parts.Length == 1 ? root : root.FindChild(parts[1]);
			return t == null ? null : t.gameObject;
		}
		public static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
			return path;
		}
		static IEnumerable<MonoBehaviour> Behaviours() { return AllObjects().SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()); }

		// シーンを作って（メッセージなし）、動いているオブジェクトに Awake/OnEnable、そして Start
		public static void Load(Action build)
		{
			Unload();
			builder = build;
			build();
			loaded = true;
			foreach (GameObject go in AllObjects().ToList())
				foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) mb.Wake();
			RunStarts();
		}
		public static void Unload()
		{
			foreach (Transform r in roots.ToList()) Object.Destroy(r.gameObject);
			roots.Clear();
			invokes.Clear();
			routines.Clear();
			loaded = reloadPending = tapped = false;
		}
		internal static void Activate(GameObject go)
		{
			if (!loaded) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) mb.Wake();
			foreach (Transform c in go.transform.children.ToList()) if (c.gameObject.activeSelf) Activate(c.gameObject);
		}
		internal static void Deactivate(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) mb.Sleep();
			foreach (Transform c in go.transform.children.ToList()) if (c.gameObject.activeSelf) Deactivate(c.gameObject);
		}
		// ホストの呼び出しの後：シーンの読み直し、新しく動いたものの Start
		public static void AfterCall()
		{
			if (reloadPending) Load(builder);
			RunStarts();
		}
		public static void RunStarts()
		{
			foreach (MonoBehaviour mb in Behaviours().ToList())
				if (mb.live && !mb.started) { mb.started = true; Send(mb, "Start"); }
		}
		public static void Tap(Vector3 position) { Input.mousePosition = position; tapped = true; }

		// 1フレーム：Start、Update、時間の来た Invoke、コルーチン、カメラの OnRenderImage
		public static void Step()
		{
			if (reloadPending) Load(builder);
			frame++;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.now += Time.deltaTime;
			RunStarts();
			List<GameObject> objects = AllObjects().ToList();
			foreach (MonoBehaviour mb in objects.SelectMany(go => go.components.OfType<MonoBehaviour>().ToList()).ToList())
				if (mb.live && mb.started) Send(mb, "Update");
			foreach (Invocation i in invokes.Where(i => i.due <= Time.now + 1e-6).ToList()) {
				if (!invokes.Contains(i) || i.owner.destroyed) { invokes.Remove(i); continue; }
				if (i.rate < 0) invokes.Remove(i); else i.due += i.rate;
				Send(i.owner, i.method);
			}
			foreach (Routine r in routines.ToList())
				if (!r.done && frame > r.waitFrame && Time.now + 1e-6 >= r.resume) Advance(r);
			routines.RemoveAll(r => r.done);
			foreach (Camera cam in objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Camera>()).ToList())
				foreach (MonoBehaviour mb in cam.gameObject.components.OfType<MonoBehaviour>().ToList())
					if (mb.live) Send(mb, "OnRenderImage", new RenderTexture { name = cam.name }, null);
			tapped = false;
		}
		public static void Run(float seconds)
		{
			for (double end = Time.now + seconds - 1e-6; Time.now < end;) Step();
		}
		public static void Pause(bool paused) { foreach (MonoBehaviour mb in Behaviours().ToList()) if (mb.live) Send(mb, "OnApplicationPause", paused); }
		public static void Quit()
		{
			foreach (MonoBehaviour mb in Behaviours().ToList()) if (mb.live) Send(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		internal static void Advance(Routine r)
		{
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(r.owner, "coroutine", e); r.stack.Clear(); break; }
				if (!more) { r.stack.Pop(); continue; }
				object current = top.Current;
				if (current is IEnumerator sub) { r.stack.Push(sub); continue; }
				r.waitFrame = frame;
				// Any value other than WaitForSeconds, a Coroutine or WaitForEndOfFrame included,
				// waits one frame. In Unity, yielding a Coroutine waits for it to finish, and
				// WaitForEndOfFrame resumes in the same frame.
				r.resume = current is WaitForSeconds w ? Time.now + w.seconds : 0;
				return;
			}
			r.done = r.handle.done = true;
		}

		public static MethodInfo FindMethod(Type type, string name, int paramCount)
		{
			if (methods.TryGetValue((type, name, paramCount), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == paramCount);
			return methods[(type, name, paramCount)] = found;
		}
		// メッセージを送る。無ければ何もしない。例外は Unity と同じく記録して続ける
		internal static void Send(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, args.Length);
			if (m == null) return;
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Report(mb, name, e.InnerException); }
		}
		static void Report(MonoBehaviour mb, string where, Exception e)
		{
			Console.WriteLine("Exception in {0}.{1}: {2}: {3}", mb.GetType().Name, where, e.GetType().Name, e.Message);
		}
	}
}
