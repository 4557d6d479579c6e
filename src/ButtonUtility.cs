using UnityEngine;

public static class ButtonUtility
{
	const float PressedScale = 1.1f;
	const float Duration = 0.1f;

	// A builder setting: while pressed the button grows a little, and it goes back when released.
	public static void PressedScaleUpEffect(GameObject gameObject)
	{
		Vector3 normalScale = gameObject.transform.localScale;
		UIEventListener.Get(gameObject).onPress += (go, isPressed) =>
			TweenScale.Begin(go, Duration, isPressed ? normalScale * PressedScale : normalScale);
	}
}
