using System;
using UnityEngine;

/// <summary>
/// A button that tells a tap from a long tap: a press held for LongTapSeconds raises OnLongTap
/// (and no tap when it is let go); a shorter press raises OnTap on the click.
/// </summary>
public class LongTapButton : MonoBehaviour
{
	private const float LongTapSeconds = 0.5f;

	public event Action OnTap;
	public event Action OnLongTap;

	private float pressTime = -1f;
	private bool longTapped;

	private void OnPress(bool isPressed)
	{
		pressTime = isPressed ? Time.time : -1f;
		if (isPressed) longTapped = false;
	}

	private void Update()
	{
		if (pressTime < 0f || Time.time - pressTime < LongTapSeconds) return;
		pressTime = -1f;
		longTapped = true;
		if (OnLongTap != null) OnLongTap();
	}

	private void OnClick()
	{
		if (longTapped) return;
		if (OnTap != null) OnTap();
	}
}
