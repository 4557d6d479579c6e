using LANNEZO.Core;

/// <summary>
/// Plays the sound effects that effect animations ask for at their keyed moments.
/// </summary>
public static class AnimationSoundPlayer
{
	public static void PlaySE(IVFResourceSE se)
	{
		se.Play();
	}
}
