// Stand-in for the iTween tweening plug-in: each tween is a component added to the tweened GameObject, eased over time in its own Update.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One running tween. The static methods add it to the tweened object; it waits "delay" seconds,
/// then eases the position, scale or rotation over "time" seconds of scaled time, sends
/// "oncomplete" and removes itself. Hash keys are read without regard to case, as the game writes
/// both "easetype" and "easeType".
/// </summary>
public class iTween : MonoBehaviour {

	public enum EaseType {
		linear,
		easeInSine,
		easeOutSine,
		easeOutQuad,
		easeOutExpo,
		easeInBack,
		easeOutBack,
		easeOutElastic
	}

	enum Kind { MoveTo, ScaleTo, RotateTo, RotateBy, ShakePosition }

	// Every live tween, so Pause() can reach them all.
	static List<iTween> tweens = new List<iTween>();

	Kind kind;
	Vector3 target;
	float duration = 1f;
	float delay;
	EaseType easeType = EaseType.easeOutExpo;
	bool isLocal;
	string onComplete;
	GameObject onCompleteTarget;

	float elapsed;
	bool started, finished;
	Vector3 from, change, shakeOffset;

	/// <summary>
	/// Pairs the arguments up as key, value, key, value...
	/// </summary>
	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	/// <summary>
	/// "position" (world, or local with "islocal").
	/// </summary>
	public static void MoveTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.MoveTo);
	}

	/// <summary>
	/// "scale" (local scale).
	/// </summary>
	public static void ScaleTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.ScaleTo);
	}

	/// <summary>
	/// "rotation" in Euler angles, each axis the short way round (world, or local with "islocal").
	/// </summary>
	public static void RotateTo(GameObject target, Hashtable args) {
		Launch(target, args, Kind.RotateTo);
	}

	/// <summary>
	/// "x", "y", "z" in whole turns, added to the current rotation.
	/// </summary>
	public static void RotateBy(GameObject target, Hashtable args) {
		Launch(target, args, Kind.RotateBy);
	}

	/// <summary>
	/// "amount" (or "x", "y", "z"): a random offset up to that size each frame, fading to nothing
	/// by the end. The offset is added on top of wherever other code puts the object.
	/// </summary>
	public static void ShakePosition(GameObject target, Hashtable args) {
		Launch(target, args, Kind.ShakePosition);
	}

	/// <summary>
	/// Removes every tween on the object, leaving it where it is.
	/// </summary>
	public static void Stop(GameObject target) {
		if (target == null) return;
		foreach (iTween tween in target.GetComponents<iTween>()) {
			if (!tween.finished) tween.Halt();
		}
	}

	/// <summary>
	/// Freezes every tween in the scene where it is.
	/// </summary>
	public static void Pause() {
		foreach (iTween tween in tweens.ToArray()) {
			if (tween != null && !tween.finished) tween.enabled = false;
		}
	}

	/// <summary>
	/// Lets every paused tween in the scene go on.
	/// </summary>
	public static void Resume() {
		foreach (iTween tween in tweens.ToArray()) {
			if (tween != null && !tween.finished) tween.enabled = true;
		}
	}

	/// <summary>
	/// The tweens on the object that have not finished, paused ones included.
	/// </summary>
	public static int Count(GameObject target) {
		if (target == null) return 0;
		int count = 0;
		foreach (iTween tween in target.GetComponents<iTween>()) {
			if (!tween.finished) count++;
		}
		return count;
	}

	static void Launch(GameObject target, Hashtable args, Kind kind) {
		if (target == null) return;
		iTween tween = target.AddComponent<iTween>();
		tween.Setup(kind, args);
		tween.Register();
	}

	// A tween is listed when added, and again (once) when a copy of its object wakes up.
	void Register() {
		if (!tweens.Contains(this)) tweens.Add(this);
	}

	void Setup(Kind tweenKind, Hashtable args) {
		kind = tweenKind;
		Dictionary<string, object> values = new Dictionary<string, object>();
		foreach (DictionaryEntry entry in args) {
			if (entry.Key != null) values[entry.Key.ToString().ToLowerInvariant()] = entry.Value;
		}
		object value;
		if (values.TryGetValue("time", out value)) duration = System.Convert.ToSingle(value);
		if (values.TryGetValue("delay", out value)) delay = System.Convert.ToSingle(value);
		if (values.TryGetValue("easetype", out value)) easeType = (EaseType)value;
		if (values.TryGetValue("islocal", out value)) isLocal = (bool)value;
		if (values.TryGetValue("oncomplete", out value)) onComplete = (string)value;
		if (values.TryGetValue("oncompletetarget", out value)) onCompleteTarget = value as GameObject;
		switch (kind) {
		case Kind.MoveTo:
			if (values.TryGetValue("position", out value)) target = (Vector3)value;
			else target = CurrentPosition();
			break;
		case Kind.ScaleTo:
			if (values.TryGetValue("scale", out value)) target = (Vector3)value;
			else target = transform.localScale;
			break;
		case Kind.RotateTo:
			if (values.TryGetValue("rotation", out value)) target = (Vector3)value;
			else target = CurrentAngles();
			break;
		default:
			// RotateBy and ShakePosition: a size per axis.
			if (values.TryGetValue("amount", out value)) target = (Vector3)value;
			if (values.TryGetValue("x", out value)) target.x = System.Convert.ToSingle(value);
			if (values.TryGetValue("y", out value)) target.y = System.Convert.ToSingle(value);
			if (values.TryGetValue("z", out value)) target.z = System.Convert.ToSingle(value);
			break;
		}
	}

	void Awake () {
		Register();
	}

	void Update () {
		if (finished) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!started) Begin();
		float t = duration > 0f ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
		Apply(t);
		if (t >= 1f) Finish();
	}

	void OnDestroy () {
		tweens.Remove(this);
	}

	/// <summary>
	/// Runs when the delay is over: a newer tween of the same kind takes over from an older one
	/// still running on the object, and the start values are read now.
	/// </summary>
	void Begin() {
		started = true;
		foreach (iTween other in GetComponents<iTween>()) {
			if (other != this && other.started && !other.finished && SameProperty(other.kind, kind)) other.Halt();
		}
		switch (kind) {
		case Kind.MoveTo:
			from = CurrentPosition();
			change = target - from;
			break;
		case Kind.ScaleTo:
			from = transform.localScale;
			change = target - from;
			break;
		case Kind.RotateTo:
			from = CurrentAngles();
			change = new Vector3(ShortAngle(from.x, target.x), ShortAngle(from.y, target.y), ShortAngle(from.z, target.z));
			break;
		case Kind.RotateBy:
			from = CurrentAngles();
			change = target * 360f;
			break;
		case Kind.ShakePosition:
			shakeOffset = Vector3.zero;
			break;
		}
	}

	void Apply(float t) {
		if (kind == Kind.ShakePosition) {
			float fade = 1f - t;
			Vector3 offset = new Vector3(Random.Range(-target.x, target.x) * fade, Random.Range(-target.y, target.y) * fade, Random.Range(-target.z, target.z) * fade);
			SetPosition(CurrentPosition() - shakeOffset + offset);
			shakeOffset = offset;
			return;
		}
		float eased = Ease(easeType, t);
		Vector3 value = t >= 1f && (kind == Kind.MoveTo || kind == Kind.ScaleTo) ? target : from + change * eased;
		switch (kind) {
		case Kind.MoveTo:
			SetPosition(value);
			break;
		case Kind.ScaleTo:
			transform.localScale = value;
			break;
		default:
			SetAngles(value);
			break;
		}
	}

	void Finish() {
		finished = true;
		tweens.Remove(this);
		if (onComplete != null) {
			GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
			receiver.SendMessage(onComplete);
		}
		if (this != null) Destroy(this);
	}

	/// <summary>
	/// Ends the tween where it is; a shake takes its last offset back.
	/// </summary>
	void Halt() {
		if (kind == Kind.ShakePosition && started) SetPosition(CurrentPosition() - shakeOffset);
		finished = true;
		enabled = false;
		tweens.Remove(this);
		Destroy(this);
	}

	static bool SameProperty(Kind a, Kind b) {
		if (a == Kind.RotateBy) a = Kind.RotateTo;
		if (b == Kind.RotateBy) b = Kind.RotateTo;
		return a == b;
	}

	Vector3 CurrentPosition() {
		return isLocal ? transform.localPosition : transform.position;
	}

	void SetPosition(Vector3 position) {
		if (isLocal) transform.localPosition = position;
		else transform.position = position;
	}

	Vector3 CurrentAngles() {
		return isLocal ? transform.localEulerAngles : transform.eulerAngles;
	}

	void SetAngles(Vector3 angles) {
		if (isLocal) transform.localEulerAngles = angles;
		else transform.eulerAngles = angles;
	}

	/// <summary>
	/// The turn from one angle to another, between -180 and 180 degrees.
	/// </summary>
	static float ShortAngle(float from, float to) {
		float turn = (to - from) % 360f;
		if (turn > 180f) turn -= 360f;
		if (turn < -180f) turn += 360f;
		return turn;
	}

	/// <summary>
	/// Progress along the curve for time t from 0 to 1: 0 at the start, 1 at the end; the back
	/// and elastic curves overshoot in between.
	/// </summary>
	static float Ease(EaseType type, float t) {
		const float back = 1.70158f;
		switch (type) {
		case EaseType.easeInSine:
			return 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case EaseType.easeOutSine:
			return Mathf.Sin(t * Mathf.PI / 2f);
		case EaseType.easeOutQuad:
			return 1f - (1f - t) * (1f - t);
		case EaseType.easeOutExpo:
			return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		case EaseType.easeInBack:
			// Pulls back a little before leaving.
			return t * t * ((back + 1f) * t - back);
		case EaseType.easeOutBack: {
			// Overshoots a little, then settles.
			float u = t - 1f;
			return 1f + u * u * ((back + 1f) * u + back);
		}
		case EaseType.easeOutElastic:
			// A wave that dies away onto the end value, one swing every 0.3 of the tween's length.
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			return 1f + Mathf.Pow(2f, -10f * t) * Mathf.Sin((t * 10f - 0.75f) * (2f * Mathf.PI / 3f));
		default:
			return t;
		}
	}
}
