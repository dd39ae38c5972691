/*
 * Empty serializable class; it has no members yet.
 */
using System;

using Weiqi.Info;

namespace netclient
{
    [Serializable]
    public class WeiqiRuleUserSelect
    {
    }
}
