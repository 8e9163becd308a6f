// Stand-in for the iTween tweening library: a small working replacement, written from the game's calls, that moves, scales and punches an object over the frames.
using System;
using System.Collections;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each MoveTo, ScaleTo or PunchScale call adds one iTween component that waits out its delay, then
/// sets position or local scale every frame and destroys itself when done, unless it ping-pongs.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType {
		easeInOutBounce,
		linear
	}

	public enum LoopType {
		none,
		pingPong
	}

	string kind;
	Hashtable args;
	Vector3 from, to;
	float time, delay, elapsed;
	bool running;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, "move", args);
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, "scale", args);
	}

	public static void PunchScale(GameObject target, Hashtable args) {
		Launch(target, "punch", args);
	}

	public static void Stop(GameObject target) {
		foreach (var tween in target.components.OfType<iTween>().ToList()) {
			tween.Drop();
		}
	}

	static void Launch(GameObject target, string kind, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = tween.Arg("time", 1);
		tween.delay = tween.Arg("delay", 0);
		if (tween.delay <= 0) tween.Begin();
	}

	float Arg(string key, float fallback) {
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	bool pingPong {
		get { return Equals(args["looptype"], LoopType.pingPong); }
	}

	Vector3 current {
		get { return kind != "move" ? transform.localScale : Equals(args["islocal"], true) ? transform.localPosition : transform.position; }
		set {
			if (kind != "move") transform.localScale = value;
			else if (Equals(args["islocal"], true)) transform.localPosition = value;
			else transform.position = value;
		}
	}

	// Replaces a running tween of the same kind, unless that one asks for the same values: then it goes on and this one ends.
	void Begin() {
		from = current;
		to = kind == "punch" ? new Vector3(Arg("x", 0), Arg("y", 0), Arg("z", 0)) : new Vector3(Arg("x", from.x), Arg("y", from.y), Arg("z", from.z));
		foreach (var other in gameObject.components.OfType<iTween>().Where(other => other.running && other.kind == kind).ToList()) {
			if (other.to.Equals(to) && other.pingPong == pingPong) {
				Drop();
				return;
			}
			other.Drop();
		}
		running = true;
	}

	void Drop() {
		running = false;
		enabled = false;
		Destroy(this);
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (!running && elapsed >= delay) Begin();
		if (!running) return;
		float t = (elapsed - delay) / time;
		t = pingPong ? 1 - Math.Abs(t % 2 - 1) : Math.Min(t, 1);
		if (kind == "punch") {
			current = from + to * (MathF.Sin(t * MathF.PI * 4) * (1 - t));
		} else {
			// Any easetype other than easeInOutBounce, and a missing one, runs linearly in this
			// stub, unlike iTween, whose default ease is easeOutExpo.
			current = from + (to - from) * (Equals(args["easetype"], EaseType.easeInOutBounce) ? EaseInOutBounce(t) : t);
		}
		if (t >= 1 && !pingPong) Drop();
	}

	static float EaseInOutBounce(float t) {
		return t < 0.5f ? (1 - Bounce(1 - 2 * t)) / 2 : (1 + Bounce(2 * t - 1)) / 2;
	}

	static float Bounce(float t) {
		if (t < 1 / 2.75f) return 7.5625f * t * t;
		if (t < 2 / 2.75f) return 7.5625f * (t -= 1.5f / 2.75f) * t + 0.75f;
		if (t < 2.5f / 2.75f) return 7.5625f * (t -= 2.25f / 2.75f) * t + 0.9375f;
		return 7.5625f * (t -= 2.625f / 2.75f) * t + 0.984375f;
	}
}
