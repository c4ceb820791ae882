// Stand-in for the JSON reader that ships with the Facebook SDK (it can't be had here), handing on
// to System.Text.Json: objects become dictionaries, arrays lists, and numbers long or double.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			using (JsonDocument document = JsonDocument.Parse(json)) return Read(document.RootElement);
		}

		static object Read(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var members = new Dictionary<string, object>();
					foreach (JsonProperty property in element.EnumerateObject()) members[property.Name] = Read(property.Value);
					return members;
				case JsonValueKind.Array:
					var items = new List<object>();
					foreach (JsonElement item in element.EnumerateArray()) items.Add(Read(item));
					return items;
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number:
					long whole;
					return element.TryGetInt64(out whole) ? whole : (object)element.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
