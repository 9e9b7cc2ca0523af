// Stands in for the JSON writer that ships with the ShareSDK plug-in (cn.sharesdk.unity3d.MiniJSON);
// the game only encodes with it, and the encoding is handed on to LitJson.
namespace cn.sharesdk.unity3d
{
    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return LitJson.JsonMapper.ToJson(json);
        }
    }
}
