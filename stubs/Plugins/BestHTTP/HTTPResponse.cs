// Stands in for the BestHTTP plug-in's HTTPResponse: the body of a finished request, as bytes,
// as UTF-8 text, or decoded into a texture.
using System.Text;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPResponse
    {
        private string dataAsText;

        private Texture2D texture;

        public byte[] Data { get; private set; }

        public HTTPResponse(byte[] data)
        {
            Data = data;
        }

        public string DataAsText
        {
            get
            {
                if (dataAsText == null && Data != null)
                {
                    dataAsText = Encoding.UTF8.GetString(Data);
                }
                return dataAsText;
            }
        }

        public Texture2D DataAsTexture2D
        {
            get
            {
                if (texture == null && Data != null)
                {
                    texture = new Texture2D(0, 0);
                    texture.LoadImage(Data);
                }
                return texture;
            }
        }
    }
}
