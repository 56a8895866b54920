/*
 * Checks HotSpotAddon.IsHotSpot against fake adapters that differ only in their description. A
 * virtual adapter's description counts as a hot spot; a normal adapter, a null description and a
 * null adapter do not.
 */
using System.Net.NetworkInformation;
using FenleNix;
using Xunit;

namespace Program.Tests.SmallPrograms
{
    public class FenleNixTests
    {
        /// <summary>
        /// Overrides only Description; the base class's other members throw NotImplementedException
        /// if read.
        /// </summary>
        private class Nic : NetworkInterface
        {
            private readonly string _description;
            public Nic(string description) { _description = description; }
            public override string Description => _description;
        }

        [Fact]
        public void IsHotSpotMatchesVirtualAdapterDescription()
        {
            var addon = HotSpotAddon.Instance();
            Assert.True(addon.IsHotSpot(new Nic("Microsoft Wi-Fi Direct Virtual Adapter #2")));
            Assert.False(addon.IsHotSpot(new Nic("Intel(R) Wi-Fi 6 AX201")));
            Assert.False(addon.IsHotSpot(new Nic(null)));
            Assert.False(addon.IsHotSpot(null));
        }
    }
}
