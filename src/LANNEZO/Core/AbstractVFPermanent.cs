using System;
using System.Collections.Generic;
using UnityEngine;

namespace LANNEZO.Core
{
	/// <summary>
	/// A manager that lives for the whole run: one object per manager type, kept across scenes.
	/// </summary>
	public abstract class AbstractVFPermanent : MonoBehaviour
	{
		static readonly Dictionary<Type, AbstractVFPermanent> Instances = new Dictionary<Type, AbstractVFPermanent>();

		protected static T GetInstance<T>() where T : AbstractVFPermanent
		{
			AbstractVFPermanent instance;
			if (Instances.TryGetValue(typeof(T), out instance) && instance != null) return (T)instance;
			var gameObject = new GameObject(typeof(T).Name);
			DontDestroyOnLoad(gameObject);
			instance = gameObject.AddComponent<T>();
			Instances[typeof(T)] = instance;
			return (T)instance;
		}
	}

	public abstract class AbstractVFException : Exception
	{
	}

	public static class VFDebug
	{
		public static void LogError(string message)
		{
			Debug.LogError(message);
		}

		public static void LogError(string title, string message)
		{
			Debug.LogError(title + message);
		}
	}

	public static class JsonDisplay
	{
		public static void DisplayJson(string url, string json, Color color)
		{
			Debug.Log(url + " " + json);
		}
	}

	/// <summary>
	/// The loading indicator shown while a request runs; it counts Show and Hide calls.
	/// </summary>
	public static class VFLoadingIndicator
	{
		public static int ShowCount { get; private set; }

		public static void Show()
		{
			ShowCount++;
		}

		public static void Hide()
		{
			if (ShowCount > 0) ShowCount--;
		}
	}
}
