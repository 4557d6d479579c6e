using System;
using LANNEZO.Core;
using UnityEngine;

/// <summary>The way a guide finger points.</summary>
public enum FingerDirection
{
	Right,
	TopLeft,
}

/// <summary>A guide finger: where it stands and the way it points (NameAndDepth as a builder's).</summary>
public class FingerDto
{
	public Enum NameAndDepth { get; set; }
	public FingerDirection Direction { get; set; }
	public VFPosition LocalPosition { get; set; }
}

/// <summary>
/// A finger that points at something on the screen and keeps tapping toward it.
/// </summary>
public static class FingerBuildHelper
{
	const float TapDistance = 15f;
	const float TapDuration = 0.5f;

	public static IVFGameObjectBuilder CreateBuilder(FingerDto dto)
	{
		var builder = new VFGameObjectBuilder
		{
			Sprite = CommonAtlas.Finger,
			LocalPosition = dto.LocalPosition,
		};
		if (dto.NameAndDepth != null) builder.NameAndDepth = dto.NameAndDepth;
		else builder.Name = "Finger";

		// The finger's art points up; it is turned to its direction and moves to and fro along it.
		float angle = dto.Direction == FingerDirection.Right ? -90f : 45f;
		builder.LocalEulerAngles = new Vector3(0f, 0f, angle);
		builder.AddSetting += gameObject =>
		{
			float radian = (angle + 90f) * (float)Math.PI / 180f;
			Vector3 position = gameObject.transform.localPosition;
			var tween = TweenPosition.Begin(gameObject, TapDuration, position + new Vector3((float)Math.Cos(radian), (float)Math.Sin(radian), 0f) * TapDistance);
			tween.from = position;
			tween.style = UITweener.Style.PingPong;
		};
		return builder;
	}
}
