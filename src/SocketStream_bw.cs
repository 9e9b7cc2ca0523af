/// <summary>
/// 接收数据流: two streams used in turn. Unparsed bytes stay in the active one; MoveStream copies
/// what is left after the consumed bytes into the other stream and makes that one active.
/// </summary>
public class SocketStream_bw
{
    private MemoryStream_bw[] _Streams = new MemoryStream_bw[] { new MemoryStream_bw(), new MemoryStream_bw() };
    private int _ActiveIndex = 0;

    public MemoryStream_bw GetActivedStream()
    {
        return _Streams[_ActiveIndex];
    }

    /// <summary>
    /// Drops the first count bytes of the active stream and returns the stream that now holds the
    /// rest, positioned at its end so new data is appended.
    /// </summary>
    public MemoryStream_bw MoveStream(int count)
    {
        MemoryStream_bw from = _Streams[_ActiveIndex];
        MemoryStream_bw to = _Streams[1 - _ActiveIndex];
        to.Clear();
        int left = (int)from.Length - count;
        if (left > 0)
        {
            to.Write(from.GetBuffer(), count, left);
        }
        from.Clear();
        _ActiveIndex = 1 - _ActiveIndex;
        return to;
    }

    public void Reset()
    {
        _Streams[0].Clear();
        _Streams[1].Clear();
        _ActiveIndex = 0;
    }
}
