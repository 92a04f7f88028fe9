using System;

namespace Ixdalin.AMCIPConfig.Contracts.Models
{
    /// <summary>
    ///     The various device capabilities.
    /// </summary>
    [Flags]
    public enum DeviceCapabilities: byte
    {
        /// <summary>
        ///     No capabilities.
        /// </summary>
        None            = 0,
        /// <summary>
        ///     The device supports DTLS.
        /// </summary>
        DTLS            = 1 << 0,
        /// <summary>
        ///     The device supports a gateway address.
        /// </summary>
        CanSetGateway   = 1 << 1,
        /// <summary>
        ///     The device supports a changeable port.
        /// </summary>
        CanChangePort   = 1 << 2
    }
}
