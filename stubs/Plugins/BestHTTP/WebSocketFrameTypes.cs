// Stands in for the BestHTTP plug-in's WebSocket frame kinds (named by src/BestHTTP's
// IWebSocketFrameWriter); the values are the frame opcodes of the WebSocket protocol (RFC 6455).
namespace BestHTTP.WebSocket.Frames
{
    public enum WebSocketFrameTypes : byte
    {
        Continuation = 0x0,
        Text = 0x1,
        Binary = 0x2,
        ConnectionClose = 0x8,
        Ping = 0x9,
        Pong = 0xA
    }
}
