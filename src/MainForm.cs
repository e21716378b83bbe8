/*
 * Runs the window that finds modules on a chosen network adapter and acts on one of them. The user
 * picks an adapter, and a scan lists the found modules with one row per MAC address. The selected
 * row decides which buttons are enabled and fills the IP fields. A scan is asynchronous:
 * BtnScan_Click subscribes to ScanComplete and starts discovery, and the handler moves itself onto
 * the UI thread, fills the list, unsubscribes and closes the wait dialog. The module actions share
 * RunTaskWithProgress, which checks the adapter, runs the action on a worker thread behind the
 * wait dialog, rebuilds the row and logs the result.
 */
namespace Fortress.Pronect
{
	using Fortress.EnIPStack;
	using Fortress.Pronect.NetworkAdapter;
	using Hms.Net.Module;
	using NLog;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	public partial class MainForm : Form
	{
		private static readonly ILogger Logger = LogManager.GetCurrentClassLogger();
		private readonly IDiscovery _discovery;
		private readonly NetworkInterfaceList _networkInterfaceList;
		private readonly IApplicationSettings _applicationSettings;
		private readonly IUserSettings _userSettings;
		private readonly StatusInfo _statusInfo;
		private readonly WaitDialog _waitDialog;
		/// <summary>
		/// Holds the task from the most recent ShowDialogAsync, shared by scans and module actions;
		/// it is awaited after Close so the dialog has finished before the controls are refreshed.
		/// </summary>
		private Task _waitDialogTask;

		public MainForm(IDiscovery discovery, NetworkInterfaceList networkInterfaceList, IApplicationSettings applicationSettings, IUserSettings userSettings, StatusInfo statusInfo, WaitDialog waitDialog)
		{
			_discovery = discovery;
			_networkInterfaceList = networkInterfaceList;
			_applicationSettings = applicationSettings;
			_userSettings = userSettings;
			this._statusInfo = statusInfo;
			// Log lines raised on any thread reach TxtLog through StatusInfoLogged, which marshals
			// onto the UI thread.
			this._statusInfo.Logged += this.StatusInfoLogged;
			_waitDialog = waitDialog;
			InitializeComponent();
			Logger.Info(@"MainForm ctor");
		}

		private void MainForm_Load(object sender, EventArgs e)
		{
			PopulateAdapterCombo();

			this.Text += $" - {this._applicationSettings.SoftwareVersion}";
			// No module is selected yet, so this leaves the device buttons and IP fields disabled.
			ClearResults();
		}

		private void PopulateAdapterCombo()
		{
			Logger.Info(@"PopulateAdapterCombo");
			try
			{
				cmbAdapter.Items.Clear();
				_networkInterfaceList.Refresh();
				cmbAdapter.Items.AddRange(_networkInterfaceList.Interfaces.ToArray());

				// The saved adapter index is reused only while it is still in range; for example,
				// a saved 3 with two adapters falls back to index 0.
				if (cmbAdapter.Items.Count > _userSettings.SelectedAdapterIndex)
				{
					cmbAdapter.SelectedIndex = _userSettings.SelectedAdapterIndex;
				}
				else if (cmbAdapter.Items.Count > 0)
				{
					cmbAdapter.SelectedIndex = 0;
				}
			}
			catch (Exception ex)
			{
				// A failure while listing adapters is only logged, leaving the combo empty or
				// partly filled.
				Logger.Error(ex);
			}
		}

		private void CmbAdapter_SelectedIndexChanged(object sender, EventArgs e)
		{
			ClearResults();
			// Persisted so that PopulateAdapterCombo can restore the same adapter on the next
			// refresh.
			_userSettings.SelectedAdapterIndex = cmbAdapter.SelectedIndex;
		}

		private void ClearResults()
		{
			listView1.Items.Clear();
			SetButtonState();
			SetIpControls();
		}

		private void BtnScan_Click(object sender, EventArgs e)
		{
			ClearResults();

			// The subscription lasts for one scan only and is removed in DiscoveryScanComplete, so
			// repeated scans do not stack handlers.
			_discovery.ScanComplete += DiscoveryScanComplete;
			// The combo was filled from Interfaces in the same order, so the combo position
			// indexes the list directly; the Scan button is enabled only when an index is
			// selected.
			NetworkInterfaceViewModel networkInterface = _networkInterfaceList[cmbAdapter.SelectedIndex];

			_waitDialogTask = _waitDialog.ShowDialogAsync("Discovery in progress");
			_discovery.Start(networkInterface.Interface);

			this._statusInfo.WriteLine($@"Scan started on {networkInterface.IpAddress}");
			Logger.Info($@"Starting scan on {networkInterface.IpAddress}");
		}

		private void BtnRefreshAdapterList_Click(object sender, EventArgs e)
		{
			PopulateAdapterCombo();
		}

		private async void DiscoveryScanComplete(object sender, EventArgs e)
		{
			if (this.InvokeRequired)
			{
				// ListView and dialog calls must run on the UI thread, so the handler re-enters
				// itself there.
				this.Invoke(new Action(() => DiscoveryScanComplete(sender, e)));
				return;
			}

			_discovery.ScanComplete -= DiscoveryScanComplete;

			listView1.Items.Clear();

			foreach (var module in _discovery.DetectedModules)
			{
				// Rows are keyed by the MAC string, so a module reported twice gets one row and
				// the first report wins.
				if (!listView1.Items.ContainsKey(module.MacId.ToString()))
				{
					// The subitems must follow the column order Type, IP, Subnet, Gateway, MAC,
					// DHCP, Status; UpdateListViewItem keeps the same order.
					var item = listView1.Items.Add(module.MacId.ToString(), module.ModuleType.GetDescription(), 0);
					item.SubItems.Add(module.IpAddress.ToString());
					item.SubItems.Add(module.SubnetMask.ToString());
					item.SubItems.Add(module.DefaultGateway.ToString());
					// BitConverter gives hyphen-separated hex, so the MAC bytes 00 30 11 show as
					// "00-30-11".
					item.SubItems.Add(BitConverter.ToString(module.MacId.GetAddressBytes()));
					item.SubItems.Add(module.IsDhcpMode.ToString());
					item.SubItems.Add(module.ModuleStatus.GetDescription());
				}
			}

			if (listView1.Items.Count > 0)
			{
				// Selecting the first row raises SelectedIndexChanged, so the first module's
				// settings show at once.
				listView1.Items[0].Selected = true;
			}

			this._statusInfo.WriteLine($@"Scan complete. {listView1.Items.Count} device(s) found.");

			_waitDialog.Close();
			await _waitDialogTask;

			SetButtonState();
			SetIpControls();
		}

		private void UpdateListViewItem(HmsModule module)
		{
			// With searchAllSubItems false, Find matches only the item Name, which holds the MAC
			// key; if no row matches, nothing is changed.
			ListViewItem item = listView1.Items.Find(module.MacId.ToString(), false).FirstOrDefault();
			if (item != null)
			{
				item.SubItems.Clear();

				item.Name = module.MacId.ToString();
				item.Text = module.ModuleType.GetDescription();
				item.SubItems.Add(module.IpAddress.ToString());
				item.SubItems.Add(module.SubnetMask.ToString());
				item.SubItems.Add(module.DefaultGateway.ToString());
				item.SubItems.Add(BitConverter.ToString(module.MacId.GetAddressBytes()));
				item.SubItems.Add(module.IsDhcpMode.ToString());
				item.SubItems.Add(module.ModuleStatus.GetDescription());
			}
		}

		private async void BtnSetIP_Click(object sender, EventArgs e)
		{
			// This action does not check the subnet, so a module outside the adapter's range can
			// still be given a new address; the address fields are sent even when DHCP is checked.
			await this.RunTaskWithProgress(module => module.SetIpConfiguration(chkUseDhcp.Checked, ipaAddress.IPAddress, ipaSubnet.IPAddress, ipaGateway.IPAddress), "Setting IP configuration", "Setting IP configuration");
			SetButtonState();
			SetIpControls();
		}

		private async void BtnReset_Click(object sender, EventArgs e)
		{
			// Reset and web page pass true for the range check because they reach the module
			// directly at its IP address.
			await this.RunTaskWithProgress(async module =>
			{
				using (var enIpDevice = new EnIPDevice(_statusInfo, module.IpAddress, _applicationSettings))
				{
					// The EnIPDevice is disposed as soon as the reset result is returned.
					return await enIpDevice.ResetOwnership(module, _waitDialog, chkPreserveIP.Checked);
				}
			}, "Reset ownership in progress", "Reset ownership", true);
		}

		private async void BtnWink_Click(object sender, EventArgs e)
		{
			await this.RunTaskWithProgress(module => module.Wink(), "Wink in progress", "Wink");
		}

		private async void BtnShowWebPage_Click(object sender, EventArgs e)
		{
			await this.RunTaskWithProgress(module =>
			{
				try
				{
					// Opens the module's web page in the default browser; a failure to start it is
					// reported as a communication failure. Mono can't shell-execute a URL, so on Unix
					// xdg-open starts the default browser.
					var url = $"http://{module.IpAddress}/";
					System.Diagnostics.Process.Start(Environment.OSVersion.Platform == PlatformID.Unix ? new System.Diagnostics.ProcessStartInfo("xdg-open", url) : new System.Diagnostics.ProcessStartInfo(url));
				}
				catch (Exception ex)
				{
					Logger.Error(ex);
					return Task.FromResult(ModuleOperationResult.CommunicationFailure);
				}

				return Task.FromResult(ModuleOperationResult.Succeeded);
			}, "Show web page", "Show web page", true);
		}

		private async Task RunTaskWithProgress<T>(Func<HmsModule, Task<T>> taskToRun, string progressText, string resultText, bool checkIpIsInRange = false)
		{
			Logger.Info(@"RunTaskWithProgress - " + resultText);
			HmsModule module = GetSelectedModule();

			// With no selected row, or a failed network check, nothing runs and no dialog opens.
			if (module != null && CheckNetworkState(module, checkIpIsInRange))
			{
				_waitDialogTask = _waitDialog.ShowDialogAsync(progressText);

				// The action runs on the thread pool so the UI stays responsive while the wait
				// dialog is shown.
				T result = await Task.Run(() => taskToRun(module));

				UpdateListViewItem(module);
				// The dialog stays up for one more second after the action and the row update
				// before it closes.
				await Task.Delay(1000);
				_waitDialog.Close();
				await _waitDialogTask;
				this._statusInfo.WriteLine($@"{resultText} - {result}");
			}
		}

		private bool CheckNetworkState(HmsModule module, bool checkIpIsInRange)
		{
			NetworkInterfaceViewModel networkInterface = _networkInterfaceList[cmbAdapter.SelectedIndex];

			string error;
			if (networkInterface.IsOperational)
			{
				IPAddress networkIpAddress = networkInterface.IpAddress;
				// Without the range check, an operational adapter is enough for the check to pass.
				if (!checkIpIsInRange || IpAddressExtensions.IsInSameSubnet(module.IpAddress, networkIpAddress, networkInterface.SubnetMask))
				{
					return true;
				}
			}

			error = @"Communication with device not possible - check physical connection, adapter selection and ensure that the adapter and device IP are in the same range";
			this._statusInfo.WriteLine(error);
			MessageBox.Show(error, @"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		private void ListView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			SetButtonState();
			SetIpControls();
		}

		private void ChkUseDhcp_CheckedChanged(object sender, EventArgs e)
		{
			// DHCP mode disables the manual address, mask and gateway fields along with their
			// labels.
			ipaAddress.Enabled = ipaSubnet.Enabled = ipaGateway.Enabled = !chkUseDhcp.Checked;
			lblIPAddress.Enabled = lblSubnet.Enabled = lblGateway.Enabled = !chkUseDhcp.Checked;
		}

		private void CmbAdapter_DropDown(object sender, EventArgs e)
		{
		}

		private void SetButtonState()
		{
			btnScan.Enabled = cmbAdapter.SelectedIndex != -1;

			var module = GetSelectedModule();

			btnSetIP.Enabled = module != null;
			// Reset applies only to EIP modules that have an IP address, and the Preserve IP
			// option follows the Reset button.
			btnReset.Enabled = module != null && module.HasIPAddress && module.ModuleType == ModuleType.EIP;
			chkPreserveIP.Enabled = btnReset.Enabled;
			btnWink.Enabled = module != null && module.IsWinkable;
			btnShowWebPage.Enabled = module != null;
		}

		private void SetIpControls()
		{
			HmsModule module = GetSelectedModule();

			if (module == null)
			{
				ipaAddress.Clear();
				ipaSubnet.Clear();
				ipaGateway.Clear();
				ipaAddress.Enabled = ipaSubnet.Enabled = ipaGateway.Enabled = chkUseDhcp.Enabled = false;
				lblIPAddress.Enabled = lblSubnet.Enabled = lblGateway.Enabled = false;
			}
			else
			{
				chkUseDhcp.Enabled = true;
				ipaAddress.IPAddress = module.IpAddress;
				ipaSubnet.IPAddress = module.SubnetMask;
				ipaGateway.IPAddress = module.DefaultGateway;
				chkUseDhcp.Checked = module.IsDhcpMode;
				// Setting Checked to its current value raises no CheckedChanged, so this call
				// re-enables the fields that were disabled while no module was selected.
				ChkUseDhcp_CheckedChanged(null, null);
			}
		}

		/// <summary>
		/// Maps the selected row back to the first module with the row's MAC address, the one the
		/// row was made from, so rows skipped as duplicate MAC entries do not shift this mapping.
		/// </summary>
		private HmsModule GetSelectedModule()
		{
			return listView1.SelectedItems.Count > 0
				? _discovery.DetectedModules.FirstOrDefault(m => m.MacId.ToString() == listView1.SelectedItems[0].Name)
				: null;
		}

		private void StatusInfoLogged(object sender, StatusInfoEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Action(() => this.StatusInfoLogged(sender, e)));
				return;
			}

			// AppendText adds no line break, so each message must carry its own.
			TxtLog.AppendText(e.Message);
		}
	}
}
