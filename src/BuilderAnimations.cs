using LANNEZO.Core;
using UnityEngine;

/// <summary>A popup opens by growing from 80% to its size.</summary>
public class PopupAnimation : IVFAnimation
{
	public void Play(GameObject gameObject)
	{
		Vector3 scale = gameObject.transform.localScale;
		gameObject.transform.localScale = scale * 0.8f;
		TweenScale.Begin(gameObject, 0.15f, scale).method = UITweener.Method.EaseOut;
	}
}

/// <summary>A popup spins in: it turns half a circle while growing from nothing.</summary>
public class PopupRotateAnimation : IVFAnimation
{
	public void Play(GameObject gameObject)
	{
		Vector3 scale = gameObject.transform.localScale;
		gameObject.transform.localScale = Vector3.zero;
		TweenScale.Begin(gameObject, 0.3f, scale).method = UITweener.Method.EaseOut;
		gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
		TweenRotation.Begin(gameObject, 0.3f, Quaternion.identity).method = UITweener.Method.EaseOut;
	}
}

/// <summary>A charm hanging on a popup's right corner swings to and fro.</summary>
public class CharmRightAnimation : IVFAnimation
{
	public void Play(GameObject gameObject)
	{
		CharmAnimation.Swing(gameObject, 8f);
	}
}

/// <summary>A charm hanging on a popup's left corner swings to and fro.</summary>
public class CharmLeftAnimation : IVFAnimation
{
	public void Play(GameObject gameObject)
	{
		CharmAnimation.Swing(gameObject, -8f);
	}
}

static class CharmAnimation
{
	public static void Swing(GameObject gameObject, float angle)
	{
		Vector3 rotation = gameObject.transform.localEulerAngles;
		var tween = TweenRotation.Begin(gameObject, 1f, Quaternion.Euler(rotation + new Vector3(0f, 0f, angle)));
		tween.from = rotation - new Vector3(0f, 0f, angle);
		tween.style = UITweener.Style.PingPong;
		tween.method = UITweener.Method.EaseInOut;
	}
}

/// <summary>An attention badge keeps pulsing.</summary>
public class BadgeAttentionEffectAnimation : IVFAnimation
{
	public void Play(GameObject gameObject)
	{
		Vector3 scale = gameObject.transform.localScale;
		var tween = TweenScale.Begin(gameObject, 0.5f, scale * 1.2f);
		tween.from = scale;
		tween.style = UITweener.Style.PingPong;
	}
}

/// <summary>A ranking balloon keeps bobbing up and down.</summary>
public class EventRankingBalloonEffectAnimation : IVFAnimation
{
	public void Play(GameObject gameObject)
	{
		Vector3 position = gameObject.transform.localPosition;
		var tween = TweenPosition.Begin(gameObject, 0.8f, position + new Vector3(0f, 6f, 0f));
		tween.from = position;
		tween.style = UITweener.Style.PingPong;
		tween.method = UITweener.Method.EaseInOut;
	}
}
