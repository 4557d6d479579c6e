using System.Collections.Generic;
using UnityEngine;

namespace SolteDor
{
	/// <summary>
	/// Plays sounds by file name or clip. There is no audio here: Play only records the sound in
	/// the log ("SE se_01.mp3"), and the volume of each sound type is kept.
	/// </summary>
	public static class VCSoundUtility
	{
		public enum SoundType { SE }

		static readonly Dictionary<SoundType, float> Volumes = new Dictionary<SoundType, float>();

		public static void Play(string fileName, SoundType type)
		{
			Debug.Log(type + " " + fileName);
		}

		public static void Play(AudioClip clip, SoundType type)
		{
			Debug.Log(type + " " + clip.name + " volume " + GetVolume(type));
		}

		public static void SetVolume(SoundType type, float volume)
		{
			Volumes[type] = volume;
		}

		static float GetVolume(SoundType type)
		{
			float volume;
			return Volumes.TryGetValue(type, out volume) ? volume : 1f;
		}
	}
}
