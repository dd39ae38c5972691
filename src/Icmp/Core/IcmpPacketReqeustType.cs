/*
 * Numbers the two ICMP request kinds: ping and trace route.
 */
namespace Icmp.Core
{
    public enum IcmpPacketReqeustType : sbyte
    {
        Ping = 1,
        TraceRoute = 2
    }
}
