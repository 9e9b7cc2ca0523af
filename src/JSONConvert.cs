using LitJson;

/// <summary>
/// Reads JSON text into the game's JSONObject / JSONArray (objects, arrays; strings, numbers and
/// true/false as their .NET values, null as null). Text that is not JSON throws, as the callers
/// expect (they catch it).
/// </summary>
public static class JSONConvert
{
	public static JSONObject DeserializeObject(string text)
	{
		return (JSONObject)FromJsonData(JsonMapper.ToObject(text));
	}

	static object FromJsonData(JsonData data)
	{
		if (data == null)
		{
			return null;
		}
		if (data.IsObject)
		{
			JSONObject obj = new JSONObject();
			foreach (string key in data.Keys)
			{
				obj[key] = FromJsonData(data[key]);
			}
			return obj;
		}
		if (data.IsArray)
		{
			JSONArray jsonArray = new JSONArray();
			for (int i = 0; i < data.Count; i++)
			{
				jsonArray.Add(FromJsonData(data[i]));
			}
			return jsonArray;
		}
		if (data.IsString) return (string)data;
		if (data.IsInt) return (int)data;
		if (data.IsLong) return (long)data;
		if (data.IsDouble) return (double)data;
		return (bool)data;
	}
}
