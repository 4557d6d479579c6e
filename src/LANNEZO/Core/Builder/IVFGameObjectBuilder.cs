using System;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// Describes a GameObject; Create makes it (and its children) under the parent, or under
	/// VFSceneManager.MainCamera when the parent is null, then hands it to the callback.
	/// </summary>
	public interface IVFGameObjectBuilder
	{
		GameObject Create(Action<GameObject> callback = null);
		GameObject Create(GameObject parent, Action<GameObject> callback = null);
	}

	/// <summary>A builder whose object carries a UIPanel (a scene's or popup's layer).</summary>
	public interface IVFPanelBuilder : IVFGameObjectBuilder
	{
	}

	/// <summary>An effect a builder starts on the object it has just made (its Animation member).</summary>
	public interface IVFAnimation
	{
		void Play(GameObject gameObject);
	}

	/// <summary>Which flicks a builder's object reports through OnFlick.</summary>
	public enum VFFlickType
	{
		None,
		EightWay,
	}

	/// <summary>The way the finger moved.</summary>
	public enum VFFlickDirection
	{
		Up,
		UpRight,
		Right,
		DownRight,
		Down,
		DownLeft,
		Left,
		UpLeft,
	}
}
