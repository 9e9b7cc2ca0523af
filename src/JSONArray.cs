/*
 * A JSON array type built on List<object> that keeps its elements in a separate _list field. Add,
 * Count and the indexer are declared new and work on _list, and ToString serializes _list. Because
 * these members hide the List members rather than override them, code that holds the object as a
 * List<object> reaches the inherited storage instead.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// json数组对象类
/// </summary>
public class JSONArray:List<object>
{
    /// <summary>
    /// 引用类联
    /// </summary>
    public List<object> _list = new List<object>();
    /// <summary>
    /// 构造方法
    /// </summary>
    public JSONArray()
    { }


    /// <summary>
    /// 将对象读为字符串
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
        // Each element is written with a trailing comma, and the last comma is dropped; an empty
        // array gives "[]".
        StringBuilder result = new StringBuilder();
        result.Append("[");
        for (int i = 0; i < _list.Count; i++)
        {
            // Nested JSONObject and JSONArray values are serialized recursively and strings are
            // quoted. Every other value, including numbers, booleans and null, is written as "",
            // so 5 becomes "".
            if (_list[i] is JSONObject)
                result.Append(string.Format("{0},", ((JSONObject)_list[i]).ToString()));
            else if (_list[i] is JSONArray)
                result.Append(string.Format("{0},", ((JSONArray)_list[i]).ToString()));
            else if (_list[i] is string)
                result.Append(string.Format("\"{0}\",", EscapeString((string)_list[i])));
            else
                result.Append(string.Format("\"{0}\",", string.Empty));
        }
        if (result.Length > 1)
            result.Remove(result.Length - 1, 1);
        result.Append("]");
        return result.ToString();
    }



    private static string EscapeString(string s)
    {
        // Backslashes are doubled before quotes are escaped, so the backslashes added for quotes
        // are not doubled again; a"b becomes a\"b, while newlines pass through unchanged.
        return s.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    /// <summary>
    /// 数组长度
    /// </summary>
    public new int Count
    {
        get
        {
            return _list.Count;
        }
    }
    /// <summary>
    /// 对于数组下边访问重构
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public new object this[int index]
    {
        get
        {
            // An index at or past Count returns null. A negative index passes this check, and List
            // then throws ArgumentOutOfRangeException.
            if (index < _list.Count)
                return _list[index];
            return null;
        }
        set
        {
            // Setting past the end appends at the end whatever the index; setting index 5 on a
            // two-element array stores the value at index 2.
            if (index < _list.Count)
                _list[index] = value;
            else
                _list.Add(value);
        }
    }
    
    /// <summary>
    /// 增加对象到json数组中
    /// </summary>
    /// <param name="obj"></param>
    public new void Add(object obj)
    {
        this._list.Add(obj);
    }
}
