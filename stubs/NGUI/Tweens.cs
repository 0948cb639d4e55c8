// Stand-in for NGUI: tweens (UITweener, TweenScale, TweenColor) and SpringPosition, moving toward their target each Update.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	float mFactor;
	float mDirection = 1f;

	// Plays once: at either end the tween stops.
	public void Update()
	{
		mFactor += mDirection * (duration > 0f ? Time.deltaTime / duration : 1f);
		bool end = mFactor > 1f || mFactor < 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor);
		if (end) enabled = false;
	}

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor);
	}

	protected abstract void OnUpdate(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = (T)go.GetComponent(typeof(T));
		if (comp == null) comp = (T)go.AddComponent(typeof(T));
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor)
	{
		transform.localScale = Vector3.Lerp(from, to, factor);
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.OnUpdate(1f);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	/// <summary>
	/// Tints only a UIWidget on this object; NGUI's TweenColor also tints a renderer's material or
	/// a light.
	/// </summary>
	protected override void OnUpdate(float factor)
	{
		UIWidget widget = (UIWidget)GetComponent(typeof(UIWidget));
		if (widget != null) widget.color = Color.Lerp(from, to, factor);
	}
}

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	public void Update()
	{
		float t = 1f - Mathf.Pow(1f - 0.001f * strength, Mathf.Min(Time.deltaTime, 1f) * 1000f);
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, t);
		if ((target - transform.localPosition).magnitude < 0.01f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}

	public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPosition sp = (SpringPosition)go.GetComponent(typeof(SpringPosition));
		if (sp == null) sp = (SpringPosition)go.AddComponent(typeof(SpringPosition));
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
