/*
 * Checks small rules one at a time: enum descriptions, saving the selected adapter index between
 * runs, comparing subnets under a mask, and how the adapter view model treats an interface that
 * reports Up but has been removed.
 */
using System.Net;
using System.Net.NetworkInformation;
using Fortress.Pronect.NetworkAdapter;
using Xunit;

namespace Fortress.Pronect.Tests
{
    public class RuleTests
    {
        [Fact]
        public void GetDescription_IsTheDescriptionWhereThereIsOneElseTheName()
        {
            Assert.Equal("Ethernet/IP", ModuleType.EIP.GetDescription());
            Assert.Equal("Profinet", ModuleType.Profinet.GetDescription());
            // Ok is expected to give an empty string, not its name.
            Assert.Equal("", ModuleStatus.Ok.GetDescription());
            Assert.Equal("Rescan Required", ModuleStatus.RescanRequired.GetDescription());
        }

        [Fact]
        public void SelectedAdapterIndex_IsSavedForTheNextRun()
        {
            var saved = new UserSettings().SelectedAdapterIndex;
            try
            {
                new UserSettings().SelectedAdapterIndex = saved + 1;
                // Reload drops the values held in memory and reads the stored ones, so the next
                // read shows the index was saved; finally puts the old value back.
                Properties.Settings.Default.Reload();

                Assert.Equal(saved + 1, new UserSettings().SelectedAdapterIndex);
            }
            finally
            {
                new UserSettings().SelectedAdapterIndex = saved;
            }
        }

        [Fact]
        public void IsInSameSubnet_ComparesTheNetworksUnderTheMask()
        {
            var mask = IPAddress.Parse("255.255.255.0");

            Assert.True(IPAddress.Parse("192.168.0.100").IsInSameSubnet(IPAddress.Parse("192.168.0.1"), mask));
            Assert.False(IPAddress.Parse("10.0.0.5").IsInSameSubnet(IPAddress.Parse("192.168.0.1"), mask));
        }

        [Fact]
        public void IsOperational_IsFalseOnceTheAdapterIsGone()
        {
            var adapter = new NetworkInterfaceViewModel(new RemovedInterface());

            Assert.False(adapter.IsOperational);
            // Read a second time to show the result is still false on a repeated read.
            Assert.False(adapter.IsOperational);
            Assert.Equal("removed", adapter.Interface.Name);
        }

        /// <summary>
        /// Overrides only Id, Name and OperationalStatus; the test expects IsOperational to be
        /// false even though this status says Up.
        /// </summary>
        private class RemovedInterface : NetworkInterface
        {
            public override string Id => "removed";

            public override string Name => "removed";

            public override OperationalStatus OperationalStatus => OperationalStatus.Up;
        }
    }
}
