// Stand-in for the MiniJson helper (no package serves it): JSON text to and from plain
// dictionaries, lists, strings, numbers and bools, handed on to .NET's System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJson
{
	// An object gives Dictionary<string, object>, an array List<object>, a whole number long,
	// other numbers double; text that is not JSON gives null.
	public static object Deserialize(string json)
	{
		if (json == null) return null;
		try
		{
			using (var document = JsonDocument.Parse(json)) return Read(document.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	public static string Serialize(object value)
	{
		return JsonSerializer.Serialize(value);
	}

	static object Read(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				var dic = new Dictionary<string, object>();
				foreach (var property in element.EnumerateObject()) dic[property.Name] = Read(property.Value);
				return dic;
			case JsonValueKind.Array:
				var list = new List<object>();
				foreach (var item in element.EnumerateArray()) list.Add(Read(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				long number;
				return element.TryGetInt64(out number) ? (object)number : element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
