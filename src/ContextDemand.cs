/*
 * Bit flags that IPlugin exposes as ContextDemand; members combine with bitwise OR, and Nothing
 * (0) sets no bit.
 */
using System;

namespace Ixdalin.AMCIPConfig.Contracts
{
    [Flags]
    public enum ContextDemand: int
    {
        Nothing         = 0,
        Unlocked        = 1 << 0,
        Locked          = 1 << 1,
        SingleDevice    = 1 << 2,
        MultipleDevices = 1 << 3,
        Legacy          = 1 << 4,
        SmartSEC        = 1 << 5
    }
}
