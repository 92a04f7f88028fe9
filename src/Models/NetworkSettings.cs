using System;
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace Ixdalin.AMCIPConfig.Contracts.Models
{
    /// <summary>
    ///     The network settings which contains information for an interface.
    /// </summary>
    public sealed class NetworkSettings: IEquatable<NetworkSettings>
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="NetworkSettings" /> class.
        /// </summary>
        /// <param name="hostname">The hostname.</param>
        /// <param name="port">The listen port.</param>
        /// <param name="useDHCP">Flag indicating if DHCP should be used.</param>
        /// <param name="staticAddress">The assigned static IP address.</param>
        /// <param name="useGateway">Flag indicating if gateway address should be used.</param>
        /// <param name="subnetMask">The assigned subnet mask address.</param>
        /// <param name="gatewayAddress">The assigned gateway address.</param>
        /// <exception cref="System.ArgumentNullException">hostname</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">port</exception>
        /// <exception cref="System.ArgumentException">Name exceeds max. length of 14 chars - hostname</exception>
        public NetworkSettings([MaxLength(14)] string hostname,
                               [Range(1, IPEndPoint.MaxPort)] int port,
                               bool                   useDHCP        = true,
                               IPAddress              staticAddress = null,
                               bool                   useGateway    = false,
                               IPAddress              subnetMask    = null,
                               IPAddress              gatewayAddress=null)
        {
            // An empty hostname throws ArgumentNullException, not ArgumentException.
            if(string.IsNullOrEmpty(hostname))
                throw new ArgumentNullException(nameof(hostname));
            if(1>port || port>IPEndPoint.MaxPort)
                throw new ArgumentOutOfRangeException(nameof(port));
            // Length counts UTF-16 characters; for example a 15-character name throws.
            if(hostname.Length > 14)
                throw new ArgumentException("Name exceeds max. length of 14 chars", nameof(hostname));
            // Addresses are stored without checks, so with DHCP or gateway use they may be null.
            Hostname       = hostname;
            UseDHCP        = useDHCP;
            StaticAddress  = staticAddress;
            Port           = port;
            UseGateway     = useGateway;
            SubnetMask     = subnetMask;
            GatewayAddress = gatewayAddress;
        }

        /// <summary>
        ///     Gets the name of the host.
        /// </summary>
        /// <value>The hostname.</value>
        public string Hostname { get; }

        /// <summary>
        ///     Gets the UseDHCP flag.
        /// </summary>
        /// <value>The UseDHCP flag.</value>
        public bool UseDHCP { get; }

        /// <summary>
        ///     Gets the assigned static IP address.
        /// </summary>
        /// <value>The assigned IP address.</value>
        public IPAddress StaticAddress { get; }

        /// <summary>
        ///     Gets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port { get; }

        /// <summary>
        ///     Gets the flag indicating if gateway address should be used.
        /// </summary>
        /// <value>The use gateway flag.</value>
        public bool UseGateway { get; }

        /// <summary>
        ///     Gets the assigned subnet mask.
        /// </summary>
        /// <value>The assigned subnet mask.</value>
        public IPAddress SubnetMask { get; }

        /// <summary>
        ///     Gets the assigned gateway address.
        /// </summary>
        /// <value>The assigned gateway address.</value>
        public IPAddress GatewayAddress { get; }

        /// <summary>
        ///     Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Hashes only the hostname, without regard to case, which fits Equals, because equal
            // settings always have hostnames that differ at most in case.
            return StringComparer.InvariantCultureIgnoreCase.GetHashCode(Hostname);
        }

        /// <summary>
        ///     Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String" /> that represents this instance.</returns>
        public override string ToString()
        {
            return Hostname;
        }

        /// <summary>
        ///     Determines whether the specified System.Object is equal to the current
        ///     System.Object.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current System.Object.</param>
        /// <returns>
        ///     true if the specified System.Object is equal to the current System.Object;
        ///     otherwise, false.
        /// </returns>
        public override bool Equals(object obj)
        {
            if(obj == null)
            {
                return false;
            }

            // Reference comparison, since == is not overloaded.
            if(this == obj)
            {
                return true;
            }

            return this.Equals(obj as NetworkSettings);
        }

        /// <inheritdoc />
        public bool Equals(NetworkSettings other)
        {
            if(other == null)
            {
                return false;
            }

            if(this == other)
            {
                return true;
            }

            // Uses the same case-insensitive invariant comparison as GetHashCode, so the two stay
            // consistent.
            if(!string.Equals(Hostname, other.Hostname, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            if(!Equals(UseDHCP, other.UseDHCP))
            {
                return false;
            }

            // The static address counts only without DHCP; for example, two DHCP settings with
            // different stored addresses are equal.
            if(!UseDHCP && !Equals(StaticAddress, other.StaticAddress))
            {
                return false;
            }

            // Equals(object, object) boxes the ints but still compares their values.
            if(!Equals(Port, other.Port))
            {
                return false;
            }

            if(!Equals(UseGateway, other.UseGateway))
            {
                return false;
            }

            // Mask and gateway count only when a gateway is used; the subnet mask is ignored
            // otherwise.
            if(UseGateway)
            {
                if(!Equals(SubnetMask, other.SubnetMask))
                {
                    return false;
                }

                if(!Equals(GatewayAddress, other.GatewayAddress))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
