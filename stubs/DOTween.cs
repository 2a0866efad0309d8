// Stand-in for DOTween (DG.Tweening): a small working tween engine written from the game's calls.
// Tweens start playing when made, read their start value when they begin (after any delay),
// interpolate each frame to the end value and fire OnComplete once. A hidden "[DOTween]" object
// ticks them from its Update; when a scene reload destroys it, the old tweens are dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {

public enum LogBehaviour { ErrorsOnly }
public enum Ease { Linear, OutQuad }
public enum LoopType { Restart, Yoyo }
public enum PathType { CatmullRom }
public enum PathMode { Full3D }

public delegate T DOGetter<out T>();
public delegate void DOSetter<in T>(T pNewValue);
public delegate void TweenCallback();

public abstract class Tween {
	internal object id;
	internal float delay, duration, time;
	internal int loops = 1;
	internal Ease ease = Ease.OutQuad;
	internal LoopType loopType;
	internal TweenCallback onComplete;
	internal bool playing = true, started, complete;
	internal Sequence parent;
	internal UnityEngine.Object target;

	internal float Full => delay + duration * Math.Max(loops, 1);
	internal abstract void Startup();
	internal abstract void Apply(float f);

	// Puts the tween at time t (delay included); loops < 0 never ends.
	internal void Goto(float t) {
		if (t < delay && !started) return;
		if (!started) { started = true; Startup(); }
		float p = Math.Max(0f, t - delay);
		bool end = loops >= 0 && p >= duration * Math.Max(loops, 1);
		if (end) Apply(loopType == LoopType.Yoyo && loops % 2 == 0 && loops > 0 ? 0f : 1f);
		else if (duration <= 0f) Apply(1f);
		else {
			int i = (int)(p / duration);
			float f = p / duration - i;
			if (loopType == LoopType.Yoyo && i % 2 == 1) f = 1f - f;
			Apply(ease == Ease.Linear ? f : f * (2f - f));
		}
		if (end && !complete) { complete = true; onComplete?.Invoke(); }
	}
}

public class Tweener : Tween {
	readonly Action start;
	readonly Action<float> apply;
	internal Tweener(float d, Action start, Action<float> apply, UnityEngine.Object target = null) {
		duration = d; this.start = start; this.apply = apply; this.target = target;
		DOTween.Add(this);
	}
	internal override void Startup() => start();
	internal override void Apply(float f) => apply(f);
}

public sealed class Sequence : Tween {
	readonly List<(Tween t, float at)> items = new List<(Tween, float)>();
	float last;
	internal Sequence() { ease = Ease.Linear; DOTween.Add(this); }
	void Put(Tween t, float at) {
		t.parent = this; last = at; items.Add((t, at));
		duration = Math.Max(duration, at + t.Full);
	}
	public Sequence Append(Tween t) { Put(t, duration); return this; }
	// Starts alongside the previous Append/Join.
	public Sequence Join(Tween t) { Put(t, last); return this; }
	internal override void Startup() { }
	internal override void Apply(float f) { foreach (var (t, at) in items) t.Goto(f * duration - at); }
}

public static class DOTween {
	static readonly List<Tween> tweens = new List<Tween>();
	static GameObject holder;

	class DOTweenComponent : MonoBehaviour {
		void Update() => Tick(Time.deltaTime);
	}

	public static void Init(bool recycleAllByDefault, bool useSafeMode, LogBehaviour logBehaviour) { }

	internal static void Add(Tween t) {
		if (!holder) {
			tweens.Clear();
			holder = new GameObject("[DOTween]");
			holder.AddComponent<DOTweenComponent>();
		}
		tweens.Add(t);
	}

	static bool Dead(Tween t) => t.parent != null || t.complete || (!(t.target is null) && !t.target);

	internal static void Tick(float dt) {
		foreach (var t in tweens.ToArray())
			if (t.playing && !Dead(t)) {
				// Safe mode, as DOTween's: a tween whose setter throws is killed.
				try { t.time += dt; t.Goto(t.time); }
				catch (Exception e) { t.complete = true; Console.WriteLine("[DOTween] tween killed: " + e.Message); }
			}
		tweens.RemoveAll(Dead);
	}

	public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
		float a = 0f;
		return new Tweener(duration, () => a = getter(), f => setter(a + (endValue - a) * f));
	}

	// The text grows letter by letter from the start text to endValue.
	public static Tweener To(DOGetter<string> getter, DOSetter<string> setter, string endValue, float duration) {
		string a = "", e = endValue ?? "";
		return new Tweener(duration, () => a = getter() ?? "", f => {
			int n = Math.Min(e.Length, (int)(e.Length * f));
			setter(e.Substring(0, n) + (a.Length > n ? a.Substring(n) : ""));
		});
	}

	public static Sequence Sequence() => new Sequence();

	public static void Pause(object id) {
		foreach (var t in tweens) if (Equals(t.id, id)) t.playing = false;
	}

	// Jumps the tweens with that id to their end and fires OnComplete (endless loops cannot complete).
	public static void Complete(object id) {
		foreach (var t in tweens.ToArray())
			if (Equals(t.id, id) && !Dead(t) && t.loops >= 0) t.Goto(t.time = t.Full);
		tweens.RemoveAll(Dead);
	}
}

public static class TweenSettingsExtensions {
	public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
	public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
	public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
	public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween {
		t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t;
	}
	public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	public static T Play<T>(this T t) where T : Tween { t.playing = true; return t; }
	public static T Pause<T>(this T t) where T : Tween { t.playing = false; return t; }
	// Stops the tween where it is, with no OnComplete; it is dropped on the next tick.
	public static void Kill(this Tween t) { t.complete = true; }
}

public static class ShortcutExtensions {
	public static Tweener DOScale(this Transform tr, Vector3 endValue, float duration) {
		Vector3 a = default;
		return new Tweener(duration, () => a = tr.localScale, f => tr.localScale = a + (endValue - a) * f, tr);
	}

	public static Tweener DOLocalMoveX(this Transform tr, float endValue, float duration) => Move(tr, true, endValue, duration, false);
	public static Tweener DOLocalMoveY(this Transform tr, float endValue, float duration, bool snapping = false) => Move(tr, false, endValue, duration, snapping);

	static Tweener Move(Transform tr, bool x, float end, float duration, bool snap) {
		float a = 0f;
		return new Tweener(duration, () => a = x ? tr.localPosition.x : tr.localPosition.y, f => {
			float v = a + (end - a) * f;
			if (snap) v = (float)Math.Round(v);
			Vector3 p = tr.localPosition;
			if (x) p.x = v; else p.y = v;
			tr.localPosition = p;
		}, tr);
	}

	public static Tweener DOFade(this Material m, float endValue, float duration) {
		float a = 0f;
		return new Tweener(duration, () => a = m.color.a, f => { Color c = m.color; c.a = a + (endValue - a) * f; m.color = c; }, m);
	}

	// A Catmull-Rom curve from the current local position through the points, travelled at an even
	// speed: each segment is measured in `resolution` steps.
	public static Tweener DOLocalPath(this Transform tr, Vector3[] path, float duration, PathType pathType, PathMode pathMode, int resolution) {
		Vector3[] p = null;
		float[] len = null;
		int res = Math.Max(resolution, 1);
		Vector3 At(float u) {
			int i = Math.Min((int)u, p.Length - 2);
			float t = u - i, t2 = t * t, t3 = t2 * t;
			Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Length - 1)];
			return (p1 * 2f + (p2 - p0) * t + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * t2 + (p1 * 3f - p0 - p2 * 3f + p3) * t3) * 0.5f;
		}
		return new Tweener(duration, () => {
			p = new Vector3[path.Length + 1];
			p[0] = tr.localPosition;
			path.CopyTo(p, 1);
			len = new float[(p.Length - 1) * res + 1];
			for (int k = 1; k < len.Length; k++) {
				Vector3 d = At((float)k / res) - At((k - 1f) / res);
				len[k] = len[k - 1] + (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
			}
		}, f => {
			if (len.Length < 2) return;
			float s = f * len[len.Length - 1];
			int k = 1;
			while (k < len.Length - 1 && len[k] < s) k++;
			float seg = len[k] - len[k - 1];
			tr.localPosition = At((k - 1 + (seg > 0f ? (s - len[k - 1]) / seg : 0f)) / res);
		}, tr);
	}
}
}
