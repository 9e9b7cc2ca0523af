// Stands in for the OneSDK_Json helper of the OneSDK plug-in: the game only turns a string
// dictionary into JSON text with it, which is the same work as the ShareSDK MiniJSON encoder.
using System.Collections.Generic;

namespace OneSDK_Json
{
    public static class MiniJsonExtensions
    {
        public static string toJson(this Dictionary<string, string> obj)
        {
            return cn.sharesdk.unity3d.MiniJSON.jsonEncode(obj);
        }
    }
}
