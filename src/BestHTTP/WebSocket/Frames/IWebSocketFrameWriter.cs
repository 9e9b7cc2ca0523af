using System;

namespace BestHTTP.WebSocket.Frames
{
    /// <summary>
    /// The classes that implements this interface have the responsibility to serialize WebSocketFrame objects into byte arrays.
    /// </summary>
    public interface IWebSocketFrameWriter
    {
        /// <summary>
        /// Type reports which frame kind the bytes returned by Get encode.
        /// </summary>
        WebSocketFrameTypes Type            { get; }

        byte[] Get();
    }
}
