using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.AMCIPConfig.Contracts.Models;

namespace Ixdalin.AMCIPConfig.Contracts
{
    /// <summary>
    ///     The contextual information for a plugin which includes information about
    ///     the selected devices (AMC).
    /// </summary>
    public sealed class PluginViewModelContext
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="PluginViewModelContext" />
        ///     class.
        /// </summary>
        /// <param name="devices">All devices which are currently selected.</param>
        /// <exception cref="System.ArgumentNullException">devices</exception>
        /// <exception cref="System.ArgumentException">No devices are provided</exception>
        public PluginViewModelContext(IEnumerable<Device> devices)
        {
            // The input is copied once, so later changes to the source sequence do not affect this
            // context.
            this.Devices = devices?.ToList() ?? throw new ArgumentNullException(nameof(devices));
            // The list is assigned before the empty check, but the exception still leaves no
            // usable instance.
            if(this.Devices.Count == 0)
            {
                throw new ArgumentException("No devices are provided", nameof(devices));
            }
        }

        /// <summary>
        ///     Gets the selected devices.
        /// </summary>
        public IReadOnlyList<Device> Devices { get; }
    }
}
