// Stand-in for the SimpleJSON script (it can't be had here), handing on to System.Text.Json: only
// what Request reads. A missing member reads as an empty node.
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string json) { return new JSONNode(JsonDocument.Parse(json).RootElement.Clone()); }
	}

	public class JSONNode
	{
		readonly JsonElement element;

		internal JSONNode(JsonElement element) { this.element = element; }

		public JSONNode this[string key]
		{
			get
			{
				JsonElement child;
				return new JSONNode(element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child) ? child : default(JsonElement));
			}
		}

		public JSONNode this[int index]
		{
			get { return new JSONNode(index >= 0 && index < Count && element.ValueKind == JsonValueKind.Array ? element[index] : default(JsonElement)); }
		}

		public int Count
		{
			get
			{
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				return element.ValueKind == JsonValueKind.Object ? element.EnumerateObject().Count() : 0;
			}
		}

		// A string's value, or the JSON text of anything else.
		public override string ToString()
		{
			if (element.ValueKind == JsonValueKind.String) return element.GetString();
			return element.ValueKind == JsonValueKind.Undefined ? "" : element.GetRawText();
		}

		public static implicit operator string(JSONNode node) { return (object)node == null ? null : node.ToString(); }
	}
}
