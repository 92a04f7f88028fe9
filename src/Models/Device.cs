using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Security;

namespace Ixdalin.AMCIPConfig.Contracts.Models
{
    /// <summary>
    ///     Represents an Automation and Control Module.
    /// </summary>
    public sealed class Device
    {

        /// <summary>
        ///     Initializes a new instance of the <see cref="Device" /> class.
        /// </summary>
        /// <param name="macAddress">The MAC address.</param>
        /// <param name="serialNo">The serial number.</param>
        /// <param name="endpoint">The endpoint address and port.</param>
        /// <param name="networkSettings">The network settings.</param>
        /// <param name="capabilities">The <see cref="DeviceCapabilities" /> that are supported.</param>
        /// <param name="legacyPassword">The optional custom password.</param>
        /// <param name="requiresCustomKey">Flag indicator that specifies if a custom key is required.</param>
        /// <exception cref="System.ArgumentNullException">serialNo</exception>
        public Device(PhysicalAddress macAddress,
                      string          serialNo,
                      IPEndPoint      endpoint,
                      NetworkSettings networkSettings,
                      DeviceCapabilities capabilities   = DeviceCapabilities.None,
                      SecureString    legacyPassword    = null,
                      bool            requiresCustomKey = false)
        {
            // An empty serial number is rejected as well, because it serves as the identity in Id,
            // Equals and GetHashCode.
            if(string.IsNullOrEmpty(serialNo))
                throw new ArgumentNullException(nameof(serialNo));
            if(networkSettings == null)
                throw new ArgumentNullException(nameof(networkSettings));
            if(macAddress == null)
                throw new ArgumentNullException(nameof(macAddress));

            NetworkSettings = networkSettings;
            MacAddress     = macAddress;
            SerialNo       = serialNo;
            Capabilities   = capabilities;
            // The endpoint is checked after the earlier fields are set, but an exception still
            // leaves no object, so the order does not matter.
            EndPoint       = endpoint ?? throw new ArgumentNullException(nameof(endpoint));
            LegacyPassword = legacyPassword;
            RequiresCustomKey = requiresCustomKey;
            // A DTLS-capable device never keeps a legacy password, even if one is passed in.
            if(IsDTLS && LegacyPassword != null)
            {
                // The instance only drops its reference; the SecureString passed in is not
                // disposed here.
                LegacyPassword = null;
            }
        }

        /// <summary>
        ///     Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public string Id => SerialNo;

        /// <summary>
        ///     Gets a flag indicator that specifies if a credential is required for access.
        /// </summary>
        /// <value><c>true</c> if a credential is required; otherwise, <c>false</c>.</value>
        public bool CredentialRequired => IsDTLS || LegacyPassword != null;

        /// <summary>
        ///     Gets the serial number.
        /// </summary>
        /// <value>The serial no.</value>
        public string SerialNo { get; }

        /// <summary>
        ///     Gets the MAC address.
        /// </summary>
        /// <value>The MAC address.</value>
        public PhysicalAddress MacAddress { get; }

        /// <summary>
        ///     Gets the network settings.
        /// </summary>
        /// <value>The network settings.</value>
        public NetworkSettings NetworkSettings { get; }

        /// <summary>
        ///     Gets the end point information.
        /// </summary>
        /// <value>The end point information.</value>
        public IPEndPoint EndPoint { get; }

        /// <summary>
        ///     Gets the device capabilities.
        /// </summary>
        /// <value>The <see cref="DeviceCapabilities" />.</value>
        public DeviceCapabilities Capabilities { get; }

        /// <summary>
        ///     Gets the password that was utilized for access when a legacy protocol
        ///     was in use.
        /// </summary>
        /// <value>The password or <c>null</c> if not set.</value>
        public SecureString LegacyPassword { get; }

        /// <summary>
        ///     Gets a flag indicator that specifies if a custom key is required for access.
        /// </summary>
        /// <value><c>true</c> if a custom key is required; otherwise, <c>false</c>.</value>
        public bool RequiresCustomKey { get; }

        #region Public Methods

            /// <summary>
            ///     Gets the hash code.
            /// </summary>
            /// <returns>The hash code.</returns>
        public override int GetHashCode()
        {
            // Hash and equality use only the serial number, so two devices with the same serial
            // but different addresses or settings count as equal.
            return Id.GetHashCode();
        }

        /// <summary>
        ///     Returns a <see cref="String" /> that contains the display string.
        /// </summary>
        /// <returns>A <see cref="String" /> that contains the display string.</returns>
        public override string ToString()
        {
            // A NetworkSettings is always present here because the constructor requires one.
            return
                $"AMC (Hostname: {NetworkSettings.Hostname}; SerialNo: {SerialNo}; MAC: {MacAddress}; Endpoint: {EndPoint.Address}:{EndPoint.Port})";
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

            // Reference comparison, since Device does not overload ==.
            if(this == obj)
            {
                return true;
            }

            // Serial numbers are compared with ordinal, case-sensitive string equality.
            return obj is Device other && Equals(Id, other.Id);
        }

        #endregion Public Methods

        /// <summary>
        ///     Gets a value indicating whether this instance supports datagram transport layer
        ///     security.
        /// </summary>
        /// <value><c>true</c> if this instance supports DTLS; otherwise, <c>false</c>.</value>
        private bool IsDTLS => (Capabilities & DeviceCapabilities.DTLS) != 0;
    }
}
