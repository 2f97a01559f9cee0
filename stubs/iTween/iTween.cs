// Stand-in for iTween (MoveTo, ScaleTo, ShakePosition, ValueTo, Hash), written from this game's calls.
using System.Collections;
using UnityEngine;

// Tweens run on game time (Time.deltaTime) by an iTweenRunner added to the target. Moves, scales and shakes are
// applied as changes since the previous frame, so they add up with each other and with other movement.
// Eased tweens use iTween's default ease (easeOutExpo); shakes fade out linearly and leave no offset.
// Keys read: "time", "delay", "x"/"y"/"z" (ScaleTo), "amount" (ShakePosition), "from"/"to"/"onupdate" (ValueTo).
public static class iTween
{
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2)
		{
			table[args[i]] = args[i + 1];
		}
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTweenRunner tween = Add(target, iTweenRunner.Kind.Move, Hash("time", time));
		tween.to = position;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		iTweenRunner tween = Add(target, iTweenRunner.Kind.Scale, args);
		tween.axes = new float?[] { Number(args, "x"), Number(args, "y"), Number(args, "z") };
	}

	public static void ShakePosition(GameObject target, Hashtable args)
	{
		iTweenRunner tween = Add(target, iTweenRunner.Kind.Shake, args);
		tween.to = args["amount"] is Vector3 ? (Vector3)args["amount"] : Vector3.zero;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTweenRunner tween = Add(target, iTweenRunner.Kind.Value, args);
		tween.from = new Vector3(Number(args, "from") ?? 0, 0, 0);
		tween.to = new Vector3(Number(args, "to") ?? 0, 0, 0);
		tween.onUpdate = args["onupdate"] as string;
	}

	private static float? Number(Hashtable args, string key)
	{
		object value = args[key];
		return value == null ? (float?)null : System.Convert.ToSingle(value);
	}

	private static iTweenRunner Add(GameObject target, iTweenRunner.Kind kind, Hashtable args)
	{
		iTweenRunner tween = target.AddComponent<iTweenRunner>();
		tween.kind = kind;
		tween.time = Number(args, "time") ?? 1f;
		tween.delay = Number(args, "delay") ?? 0f;
		return tween;
	}
}

// One running tween (added by iTween; removes itself when done).
public class iTweenRunner : MonoBehaviour
{
	public enum Kind
	{
		Move,
		Scale,
		Shake,
		Value
	}

	public Kind kind;
	public float time;
	public float delay;
	public Vector3 from;
	public Vector3 to;
	public float?[] axes;
	public string onUpdate;
	private bool _started;
	private float _elapsed;
	private Vector3 _applied;

	protected void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!_started)
		{
			Begin();
			_started = true;
		}
		_elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(_elapsed / time) : 1;
		Vector3 value;
		if (kind == Kind.Shake)
		{
			float fade = 1 - t;
			value = t >= 1 ? Vector3.zero : new Vector3(Random.Range(-to.x, to.x), Random.Range(-to.y, to.y), Random.Range(-to.z, to.z)) * fade;
		}
		else
		{
			float eased = t >= 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
			value = from + (to - from) * eased;
		}
		Vector3 change = value - _applied;
		_applied = value;
		if (kind == Kind.Scale)
		{
			transform.localScale += change;
		}
		else if (kind == Kind.Value)
		{
			if (!string.IsNullOrEmpty(onUpdate))
			{
				gameObject.SendMessage(onUpdate, value.x, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			transform.position += change;
		}
		if (t >= 1)
		{
			Destroy(this);
		}
	}

	// Move and scale start from the transform's values when the delay is over; earlier tweens of the same kind stop.
	private void Begin()
	{
		if (kind == Kind.Move || kind == Kind.Scale)
		{
			foreach (iTweenRunner other in GetComponents<iTweenRunner>())
			{
				if (other != this && other.kind == kind && other._started)
				{
					Destroy(other);
					other.enabled = false;
				}
			}
			from = kind == Kind.Move ? transform.position : transform.localScale;
			if (kind == Kind.Scale)
			{
				to = new Vector3(axes[0] ?? from.x, axes[1] ?? from.y, axes[2] ?? from.z);
			}
		}
		_applied = kind == Kind.Shake ? Vector3.zero : from;
	}
}
