/*
 * A string-keyed map that writes itself out as JSON text. Entries live in _dict. ContainsKey,
 * Count and the indexer use _dict and hide the inherited Dictionary members, so they apply only
 * through a JSONObject-typed reference. ToString recurses into nested JSONObject and JSONArray
 * values.
 */
using System.Collections.Generic;
using System.Text;



public class JSONObject:Dictionary<string,object>
{
	public Dictionary<string, object> _dict = new Dictionary<string, object>();

	public JSONObject ()
	{
	}

	public bool ContainsKey(string name)
	{
		return _dict.ContainsKey (name);
	}
	
	public int Count
	{
		get{ return _dict.Count;}
	}
	
	public override string ToString()
	{
		StringBuilder builder = new StringBuilder ();
		builder.Append ("{");
		foreach(KeyValuePair<string,object> pair in _dict)
		{
			if( pair.Value is JSONObject )
			{
				builder.Append (string.Format ("\"{0}\":{1},", Escape(pair.Key), ((JSONObject)pair.Value).ToString()));
			}
			else if(pair.Value is JSONArray)
			{
				builder.Append (string.Format ("\"{0}\":{1},", Escape(pair.Key), ((JSONArray)pair.Value).ToString()));
			}
			else if( pair.Value is string)
			{
				builder.Append (string.Format ("\"{0}\":\"{1}\",", Escape(pair.Key), Escape((string)pair.Value)));
			}
			else
			{
				// Any non-string value, including numbers, booleans and null, is written as an
				// empty string.
				builder.Append (string.Format ("\"{0}\":\"{1}\",", Escape(pair.Key), string.Empty));
			}
		}
		// Drops the trailing comma; with no entries nothing is removed and the result is {}.
		if(builder.Length > 1)
		{
			builder.Remove(builder.Length - 1,1);
		}
		builder.Append ("}");
		return builder.ToString ();
	}

	private static string Escape(string s)
	{
		// Backslashes are doubled first, so the ones added in front of quotes are not doubled
		// again.
		return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
	}
	
	public object this[string key]
	{
		get
		{
			if(_dict.ContainsKey(key))
			{
				return _dict[key];
			}
			return null;
		}
		set
		{
			// Null or empty keys are ignored. A null value removes an existing key but is stored
			// as the value of a new one.
			if(!string.IsNullOrEmpty(key))
			{
				if(_dict.ContainsKey(key))
				{
					if( value == null )
					{
						this._dict.Remove(key);
					}
					else
					{
						_dict[key] = value;
					}
				}
				else
				{
					_dict.Add(key,value);
				}
			}
		}
	}
}
