/*
 * Holds a list of mail info messages that starts empty, plus an int open flag that starts at zero.
 */
using System.Collections.Generic;

public class MailSpeacialGroupInfo
{
    private List<net_pb.S2CMaillInfo> _speacialGroupMail = new List<net_pb.S2CMaillInfo>();

    private int _isOpened = 0;

    public List<net_pb.S2CMaillInfo> SpeacialGroupMail
    {
        get { return _speacialGroupMail; }
        set { _speacialGroupMail = value; }
    }

    public int IsOpened
    {
        get { return _isOpened; }
        set { _isOpened = value; }
    }
}
