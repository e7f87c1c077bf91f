// A small replacement for the iTween tweening library: MoveTo, RotateTo and ScaleTo ease an object's
// position, rotation (Euler angles) or scale to a target; PunchScale and PunchRotation shake its scale
// or rotation by an amount and settle back. Each runs over the given seconds, frame by frame, as a
// component of the object; a newer tween of the same kind on that object replaces the older one.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	enum Kind { Move, Rotate, Scale, PunchScale, PunchRotation }

	Kind kind;
	Vector3 amount, fromVector;
	Quaternion fromRotation;
	float time, elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time) => Launch(target, Kind.Move, position, time);
	public static void RotateTo(GameObject target, Vector3 rotation, float time) => Launch(target, Kind.Rotate, rotation, time);
	public static void ScaleTo(GameObject target, Vector3 scale, float time) => Launch(target, Kind.Scale, scale, time);
	public static void PunchScale(GameObject target, Vector3 amount, float time) => Launch(target, Kind.PunchScale, amount, time);
	public static void PunchRotation(GameObject target, Vector3 amount, float time) => Launch(target, Kind.PunchRotation, amount, time);

	static void Launch(GameObject target, Kind kind, Vector3 amount, float time)
	{
		foreach (iTween older in target.GetComponents(typeof(iTween)))
			if (older.kind == kind) Destroy(older);
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.amount = amount;
		tween.time = time;
	}

	void Start()
	{
		fromVector = kind == Kind.Move ? transform.position : transform.localScale;
		fromRotation = transform.rotation;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = time > 0 ? Mathf.Clamp01(elapsed / time) : 1;
		float eased = Mathf.SmoothStep(0, 1, t);
		float shake = (float)(Math.Sin(t * Math.PI * 4) * (1 - t));
		switch (kind)
		{
			case Kind.Move: transform.position = Vector3.Lerp(fromVector, amount, eased); break;
			case Kind.Scale: transform.localScale = Vector3.Lerp(fromVector, amount, eased); break;
			case Kind.Rotate: transform.rotation = Quaternion.Lerp(fromRotation, Quaternion.Euler(amount), eased); break;
			case Kind.PunchScale: transform.localScale = fromVector + amount * shake; break;
			case Kind.PunchRotation: transform.rotation = fromRotation * Quaternion.Euler(amount * shake); break;
		}
		if (t >= 1) Destroy(this);
	}
}
