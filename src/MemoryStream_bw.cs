using System.IO;

/// <summary>
/// 可清空重用的内存流: the socket reader keeps its receive buffer and message body in these and
/// clears them between packets instead of allocating new streams.
/// </summary>
public class MemoryStream_bw : MemoryStream
{
    public void Clear()
    {
        SetLength(0);
        Position = 0;
    }
}
