/*
 * Bundles a server confirm-member message with two avatar strings.
 */
using UnityEngine;
using net_pb;

public class BattleConfirmMember
{
    public S2CBattleConfirmMember member;
    public string avatar;
    public string customAvatar;
}
