using System.Collections;
using System.Text.Json;

namespace Jalsato
{
	/// <summary>
	/// JSON for the bridge, written and parsed by System.Text.Json. Decoding gives Hashtable for an
	/// object, ArrayList for an array, string, bool, null, int for a whole number that fits and
	/// double for any other number.
	/// </summary>
	public static class MiniJSON
	{
		public static string JsonEncode(object value)
		{
			return JsonSerializer.Serialize(value);
		}

		/// <summary>
		/// Gives null for null or malformed JSON.
		/// </summary>
		public static object JsonDecode(string json)
		{
			if (json == null) {
				return null;
			}
			try {
				using (JsonDocument document = JsonDocument.Parse(json)) {
					return ToValue(document.RootElement);
				}
			} catch (JsonException) {
				return null;
			}
		}

		static object ToValue(JsonElement element)
		{
			switch (element.ValueKind) {
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in element.EnumerateObject()) {
					table[property.Name] = ToValue(property.Value);
				}
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in element.EnumerateArray()) {
					list.Add(ToValue(item));
				}
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				int whole;
				if (element.TryGetInt32(out whole)) {
					return whole;
				}
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
			}
		}
	}
}
