// Stand-in for the MiniJSON plug-in: objects as Hashtable, arrays as ArrayList, numbers as double,
// null for bad JSON; the parsing is System.Text.Json's.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
				return Decode(document.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Decode(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Decode(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray()) list.Add(Decode(item));
				return list;
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
