// Stand-in for the JSONObject class for Unity (global namespace; the fields type, list, keys, str, n, b): parsing
// is handed on to System.Text.Json. An object keeps its keys in document order; invalid JSON gives a NULL object.
using System.Collections;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public ArrayList list;
	public ArrayList keys;
	public string str;
	public double n;
	public bool b;

	public JSONObject(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				Fill(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			type = Type.NULL;
		}
	}

	JSONObject(JsonElement e)
	{
		Fill(e);
	}

	void Fill(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			list = new ArrayList();
			keys = new ArrayList();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			list = new ArrayList();
			foreach (JsonElement item in e.EnumerateArray()) list.Add(new JSONObject(item));
			break;
		case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
		case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
		case JsonValueKind.True: type = Type.BOOL; b = true; break;
		case JsonValueKind.False: type = Type.BOOL; b = false; break;
		default: type = Type.NULL; break;
		}
	}
}
