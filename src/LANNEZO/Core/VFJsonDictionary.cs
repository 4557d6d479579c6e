using System;
using System.Collections;
using System.Collections.Generic;

namespace LANNEZO.Core
{
	/// <summary>
	/// A JSON object as a dictionary: request parameters, a reply read by key, or one database row.
	/// </summary>
	public class VFJsonDictionary : Dictionary<string, object>
	{
		public VFJsonDictionary()
		{
		}

		// Null or empty text gives an empty dictionary.
		public VFJsonDictionary(string json)
		{
			var dic = string.IsNullOrEmpty(json) ? null : MiniJson.Deserialize(json) as IDictionary<string, object>;
			if (dic == null) return;
			foreach (var pair in dic) this[pair.Key] = pair.Value;
		}

		public string Json { get { return MiniJson.Serialize(this); } }

		// The enum member's name is the key; a missing or unreadable value gives the default.
		public int GetInt(Enum key, int defaultValue)
		{
			object value;
			if (!TryGetValue(key.ToString(), out value) || value == null) return defaultValue;
			int result;
			return int.TryParse(Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), out result) ? result : defaultValue;
		}

		// The enum member's name is the key.
		public object this[Enum key]
		{
			get { return this[key.ToString()]; }
			set { this[key.ToString()] = value; }
		}

		// A missing value reads as false.
		public bool GetBool(Enum key)
		{
			object value;
			return TryGetValue(key.ToString(), out value) && value != null && Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture);
		}

		public string GetString(Enum key, string defaultValue)
		{
			object value;
			if (!TryGetValue(key.ToString(), out value) || value == null) return defaultValue;
			return Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A JSON array reply.
	/// </summary>
	public class VFJsonArray : List<object>
	{
		public VFJsonArray(string json)
		{
			var list = MiniJson.Deserialize(json) as IList;
			if (list == null) return;
			foreach (var item in list) Add(item);
		}
	}
}
