// Replacement for the third-party IPAddressControlLib control, which no registry serves: a text
// box that reads and shows an IPv4 address, with only the members that Pronect uses.
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;

namespace IPAddressControlLib
{
    public class IPAddressControl : TextBox
    {
        public bool AllowInternalTab { get; set; }

        public bool AutoHeight { get; set; }

        /// <summary>
        /// The address typed in, or null when the text is not an IPv4 address of four numbers: a
        /// shorter text such as "192.168.0" would otherwise be read as 192.168.0.0.
        /// </summary>
        public IPAddress IPAddress
        {
            get => Text.Split('.').Length == 4 && IPAddress.TryParse(Text, out var address) && address.AddressFamily == AddressFamily.InterNetwork ? address : null;
            set => Text = value?.ToString();
        }
    }
}
