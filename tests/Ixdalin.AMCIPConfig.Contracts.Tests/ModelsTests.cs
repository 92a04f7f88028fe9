/*
 * Checks the model contracts by building values and asserting on them: argument checks and
 * equality rules for Device and NetworkSettings, Device's text form and credential rule, and
 * PluginViewModelContext's copy of the selection. Every device that CreateDevice builds shares the
 * static Mac, EndPoint and Settings. Those devices differ only in serial number, capabilities and
 * password.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Security;
using Ixdalin.AMCIPConfig.Contracts.Models;
using Xunit;

namespace Ixdalin.AMCIPConfig.Contracts.Tests
{
    public class ModelsTests
    {
        private static readonly PhysicalAddress Mac = PhysicalAddress.Parse("00-11-22-33-44-55");
        private static readonly IPEndPoint EndPoint = new IPEndPoint(IPAddress.Parse("192.0.2.10"), 4711);
        private static readonly NetworkSettings Settings = new NetworkSettings("door01", 4711);

        private static Device CreateDevice(string serialNo,
                                           DeviceCapabilities capabilities = DeviceCapabilities.None,
                                           SecureString legacyPassword = null)
        {
            return new Device(Mac, serialNo, EndPoint, Settings, capabilities, legacyPassword);
        }

        [Fact]
        public void ContextCopiesTheSelectedDevicesOnceAndRejectsNoSelection()
        {
            var devices = new List<Device> { CreateDevice("SN1") };
            var context = new PluginViewModelContext(devices);
            // After construction the list gains SN2, but the context still holds only SN1, so it
            // keeps its own copy.
            devices.Add(CreateDevice("SN2"));

            // A new SN1 device compares equal because Device equality uses only the serial number.
            Assert.Equal(new[] { CreateDevice("SN1") }, context.Devices);
            Assert.Throws<ArgumentNullException>(() => new PluginViewModelContext(null));
            // xUnit's Assert.Throws demands the exact type: null must throw ArgumentNullException,
            // and an empty array must throw plain ArgumentException.
            Assert.Throws<ArgumentException>(() => new PluginViewModelContext(new Device[0]));
        }

        [Fact]
        public void DeviceDescribesItself()
        {
            // The hostname comes from the shared Settings, and the MAC appears as PhysicalAddress
            // formats it: twelve hex digits without dashes.
            Assert.Equal("AMC (Hostname: door01; SerialNo: SN1; MAC: 001122334455; Endpoint: 192.0.2.10:4711)",
                         CreateDevice("SN1").ToString());
        }

        [Fact]
        public void DeviceRejectsMissingArguments()
        {
            Assert.Throws<ArgumentNullException>(() => CreateDevice(null));
            // An empty serial number is rejected like null, with ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => CreateDevice(""));
            Assert.Throws<ArgumentNullException>(() => new Device(null, "SN1", EndPoint, Settings));
            Assert.Throws<ArgumentNullException>(() => new Device(Mac, "SN1", null, Settings));
            Assert.Throws<ArgumentNullException>(() => new Device(Mac, "SN1", EndPoint, null));
        }

        [Fact]
        public void DeviceIdentityIsTheSerialNumber()
        {
            var device = CreateDevice("SN1");
            // Every field but the serial number differs here, yet the devices are equal and have
            // equal hashes.
            var same = new Device(PhysicalAddress.None, "SN1", new IPEndPoint(IPAddress.Loopback, 1),
                                  new NetworkSettings("other", 1));

            Assert.Equal("SN1", device.Id);
            Assert.True(device.Equals(same));
            Assert.Equal(device.GetHashCode(), same.GetHashCode());
            Assert.False(device.Equals(CreateDevice("SN2")));
            // The serial comparison is case-sensitive, so "sn1" is another device.
            Assert.False(device.Equals(CreateDevice("sn1")));
        }

        [Fact]
        public void DeviceCredentialComesFromDtlsOrLegacyPassword()
        {
            var password = new SecureString();
            var dtls = CreateDevice("SN1", DeviceCapabilities.DTLS, password);
            var legacy = CreateDevice("SN2", DeviceCapabilities.CanChangePort, password);

            // DTLS alone makes a credential required, and the given password is then dropped:
            // LegacyPassword is null.
            Assert.True(dtls.CredentialRequired);
            Assert.Null(dtls.LegacyPassword);
            Assert.True(legacy.CredentialRequired);
            // Without DTLS, the password is kept as the same instance and makes a credential
            // required; with neither, no credential is required.
            Assert.Same(password, legacy.LegacyPassword);
            Assert.False(CreateDevice("SN3", DeviceCapabilities.CanSetGateway).CredentialRequired);
        }

        [Fact]
        public void NetworkSettingsRejectInvalidHostnameAndPort()
        {
            Assert.Throws<ArgumentNullException>(() => new NetworkSettings(null, 1));
            Assert.Throws<ArgumentNullException>(() => new NetworkSettings("", 1));
            // Hostnames take 1 to 14 characters: the 15-letter one throws ArgumentException, and
            // the 14-letter one is kept.
            Assert.Throws<ArgumentException>(() => new NetworkSettings("abcdefghijklmno", 1));
            Assert.Equal("abcdefghijklmn", new NetworkSettings("abcdefghijklmn", 1).Hostname);
            // Ports run from 1 to 65535 inclusive: both ends are accepted, while 0 and 65536
            // throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => new NetworkSettings("door01", 0));
            Assert.Throws<ArgumentOutOfRangeException>(() => new NetworkSettings("door01", 65536));
            Assert.Equal(1, new NetworkSettings("door01", 1).Port);
            Assert.Equal(65535, new NetworkSettings("door01", 65535).Port);
        }

        [Fact]
        public void NetworkSettingsEqualityFollowsDhcpAndGateway()
        {
            var address = IPAddress.Parse("192.0.2.1");
            var other = IPAddress.Parse("192.0.2.2");
            var dhcp = new NetworkSettings("door01", 80, true, address);

            // Hostname comparison ignores case, and when the third argument is true the fourth
            // address takes no part, so "other" still matches.
            Assert.Equal(dhcp, new NetworkSettings("DOOR01", 80, true, other));
            // A value built from only "DOOR01" and port 80 hashes the same, so hashing ignores the
            // hostname's case.
            Assert.Equal(dhcp.GetHashCode(), new NetworkSettings("DOOR01", 80).GetHashCode());
            Assert.NotEqual(dhcp, new NetworkSettings("door02", 80));
            Assert.NotEqual(dhcp, new NetworkSettings("door01", 81));
            Assert.NotEqual(dhcp, new NetworkSettings("door01", 80, true, address, true));
            // When the third argument is false the address counts, and a different one makes the
            // values unequal.
            Assert.NotEqual(new NetworkSettings("door01", 80, false, address),
                            new NetworkSettings("door01", 80, false, other));
            Assert.NotEqual(dhcp, new NetworkSettings("door01", 80, false, address));

            // When the fifth argument is false the last two addresses are ignored; when it is true
            // both are compared, and a difference in either breaks equality.
            var noGateway = new NetworkSettings("door01", 80, true, null, false, address, address);
            Assert.Equal(noGateway, new NetworkSettings("door01", 80, true, null, false, other, other));
            var gateway = new NetworkSettings("door01", 80, true, null, true, address, address);
            Assert.NotEqual(gateway, new NetworkSettings("door01", 80, true, null, true, other, address));
            Assert.NotEqual(gateway, new NetworkSettings("door01", 80, true, null, true, address, other));
            Assert.Equal(gateway, new NetworkSettings("door01", 80, true, null, true, address, address));
        }
    }
}
