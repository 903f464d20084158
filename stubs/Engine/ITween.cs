// Stand-in for the iTween plug-in: MoveTo, ValueTo and ShakePosition add an iTween component to the
// object that runs the tween on game time (after its "delay"), calls "onupdate" each frame and, at
// the end, "oncomplete" on "oncompletetarget" (default: the tweened object) through SendMessage.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Each launch adds one iTween component that times its own tween from Update and removes itself at
/// the end; unlike iTween, whose default ease is easeOutExpo, a tween with no easetype runs
/// linearly here, an easetype given as a string is ignored, and only four of iTween's ease names
/// exist.
/// </summary>
public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInCubic, easeInOutQuart, spring }

	enum Kind { Move, Value, Shake }

	Kind kind;
	Hashtable args;
	float duration, delay, elapsed;
	bool started;
	Vector3 fromPos, toPos;
	float fromValue, toValue;
	EaseType ease = EaseType.linear;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		Launch(target, Kind.Move, args);
	}

	public static void ValueTo (GameObject target, Hashtable args) {
		Launch(target, Kind.Value, args);
	}

	public static void ShakePosition (GameObject target, Vector3 amount, float time) {
		Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
	}

	static void Launch (GameObject target, Kind kind, Hashtable args) {
		Hashtable lower = new Hashtable();
		foreach (DictionaryEntry entry in args) lower[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = lower;
		tween.delay = lower.Contains("delay") ? Convert.ToSingle(lower["delay"]) : 0f;
		if (lower["easetype"] is EaseType) tween.ease = (EaseType)lower["easetype"];
	}

	/// <summary>Takes the start values when the delay is over, as the tween begins.</summary>
	void Begin () {
		started = true;
		float distance = 0;
		if (kind == Kind.Move) {
			fromPos = transform.position;
			toPos = (Vector3)args["position"];
			distance = Vector3.Distance(fromPos, toPos);
		} else if (kind == Kind.Value) {
			fromValue = Convert.ToSingle(args["from"]);
			toValue = Convert.ToSingle(args["to"]);
			distance = Math.Abs(toValue - fromValue);
		} else {
			fromPos = transform.position;
		}
		if (args.Contains("time")) duration = Convert.ToSingle(args["time"]);
		else if (args.Contains("speed")) duration = distance / Convert.ToSingle(args["speed"]);
		else duration = 1f;
	}

	void Update () {
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float t = duration > 0 ? Math.Min(1f, (elapsed - delay) / duration) : 1f;
		Apply(t);
		if (t < 1f) return;
		Destroy(this);
		if (args["oncomplete"] is string) {
			GameObject receiver = args["oncompletetarget"] as GameObject ?? gameObject;
			receiver.SendMessage((string)args["oncomplete"], SendMessageOptions.DontRequireReceiver);
		}
	}

	void Apply (float t) {
		float k = Ease(t);
		if (kind == Kind.Move) {
			transform.position = fromPos + (toPos - fromPos) * k;
		} else if (kind == Kind.Value) {
			float v = fromValue + (toValue - fromValue) * k;
			if (args["onupdate"] is string) gameObject.SendMessage((string)args["onupdate"], v, SendMessageOptions.DontRequireReceiver);
		} else {
			Vector3 amount = (Vector3)args["amount"] * (1f - t);
			transform.position = t < 1f ? fromPos + new Vector3(UnityEngine.Random.Range(-amount.x, amount.x), UnityEngine.Random.Range(-amount.y, amount.y), UnityEngine.Random.Range(-amount.z, amount.z)) : fromPos;
		}
	}

	float Ease (float t) {
		if (t >= 1f) return 1f;
		switch (ease) {
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeInOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - 8 * (float)Math.Pow(1 - t, 4);
			case EaseType.spring: return 1f + (float)(Math.Exp(-6 * t) * -Math.Cos(t * Math.PI * 2.5));
			default: return t;
		}
	}
}
