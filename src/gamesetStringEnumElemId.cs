/// <summary>
/// GameConfig table rows (Type column) holding string settings: whether the client shows its own
/// login (Arg2 1/0) and for which servers (Arg3 "id|start,end").
/// </summary>
public enum gamesetStringEnumElemId
{
    isclientshowclientlogin = 1646
}
