using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's texts by key, read on first use from Resources/external_text.json beside the program
/// (a flat JSON object of key and text). A key that is not there gives the key itself, logged once.
/// </summary>
public class ExternalTextController : SingletonBehaviour<ExternalTextController>
{
	public static string FilePath { get { return Path.Combine(AppContext.BaseDirectory, "Resources", "external_text.json"); } }

	Dictionary<string, object> texts;
	readonly HashSet<string> missingKeys = new HashSet<string>();

	public string GetText(string key)
	{
		if (texts == null)
			texts = (File.Exists(FilePath) ? MiniJson.Deserialize(File.ReadAllText(FilePath)) as Dictionary<string, object> : null) ?? new Dictionary<string, object>();
		object text;
		if (key != null && texts.TryGetValue(key, out text) && text != null) return text.ToString();
		if (missingKeys.Add(key ?? string.Empty)) Debug.LogWarning("ExternalTextController: no text for key " + key);
		return key;
	}
}
