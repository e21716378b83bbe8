namespace Fortress.Pronect
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.btnScan = new System.Windows.Forms.Button();
			this.listView1 = new System.Windows.Forms.ListView();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colIP = new System.Windows.Forms.ColumnHeader();
			this.colSubnet = new System.Windows.Forms.ColumnHeader();
			this.colGateway = new System.Windows.Forms.ColumnHeader();
			this.colMAC = new System.Windows.Forms.ColumnHeader();
			this.colDHCP = new System.Windows.Forms.ColumnHeader();
			this.colStatus = new System.Windows.Forms.ColumnHeader();
			this.btnWink = new System.Windows.Forms.Button();
			this.cmbAdapter = new System.Windows.Forms.ComboBox();
			this.btnReset = new System.Windows.Forms.Button();
			this.TxtLog = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.chkPreserveIP = new System.Windows.Forms.CheckBox();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.lblGateway = new System.Windows.Forms.Label();
			this.ipaGateway = new IPAddressControlLib.IPAddressControl();
			this.chkUseDhcp = new System.Windows.Forms.CheckBox();
			this.lblSubnet = new System.Windows.Forms.Label();
			this.ipaSubnet = new IPAddressControlLib.IPAddressControl();
			this.lblIPAddress = new System.Windows.Forms.Label();
			this.ipaAddress = new IPAddressControlLib.IPAddressControl();
			this.btnSetIP = new System.Windows.Forms.Button();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.btnShowWebPage = new System.Windows.Forms.Button();
			this.btnRefreshAdapterList = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.groupBox5.SuspendLayout();
			this.groupBox6.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnScan
			// 
			this.btnScan.Location = new System.Drawing.Point(6, 19);
			this.btnScan.Name = "btnScan";
			this.btnScan.Size = new System.Drawing.Size(75, 23);
			this.btnScan.TabIndex = 0;
			this.btnScan.Text = "Scan";
			this.btnScan.UseVisualStyleBackColor = true;
			this.btnScan.Click += new System.EventHandler(this.BtnScan_Click);
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colType,
			this.colIP,
			this.colSubnet,
			this.colGateway,
			this.colMAC,
			this.colDHCP,
			this.colStatus});
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.FullRowSelect = true;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(3, 16);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(788, 188);
			this.listView1.TabIndex = 0;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.ListView1_SelectedIndexChanged);
			// 
			// colType
			// 
			this.colType.Text = "Type";
			this.colType.Width = 100;
			// 
			// colIP
			// 
			this.colIP.Text = "IP address";
			this.colIP.Width = 120;
			// 
			// colSubnet
			// 
			this.colSubnet.Text = "Subnet";
			this.colSubnet.Width = 120;
			// 
			// colGateway
			// 
			this.colGateway.Text = "Default gateway";
			this.colGateway.Width = 120;
			// 
			// colMAC
			// 
			this.colMAC.Text = "MAC";
			this.colMAC.Width = 120;
			// 
			// colDHCP
			// 
			this.colDHCP.Text = "DHCP";
			this.colDHCP.Width = 80;
			// 
			// colStatus
			// 
			this.colStatus.Text = "Status";
			this.colStatus.Width = 100;
			// 
			// btnWink
			// 
			this.btnWink.Location = new System.Drawing.Point(6, 19);
			this.btnWink.Name = "btnWink";
			this.btnWink.Size = new System.Drawing.Size(75, 23);
			this.btnWink.TabIndex = 1;
			this.btnWink.Text = "Wink";
			this.toolTip1.SetToolTip(this.btnWink, "Identify device by flashing the LEDs");
			this.btnWink.UseVisualStyleBackColor = true;
			this.btnWink.Click += new System.EventHandler(this.BtnWink_Click);
			// 
			// cmbAdapter
			// 
			this.cmbAdapter.FormattingEnabled = true;
			this.cmbAdapter.Location = new System.Drawing.Point(87, 19);
			this.cmbAdapter.Name = "cmbAdapter";
			this.cmbAdapter.Size = new System.Drawing.Size(289, 21);
			this.cmbAdapter.TabIndex = 1;
			this.cmbAdapter.DropDown += new System.EventHandler(this.CmbAdapter_DropDown);
			this.cmbAdapter.SelectedIndexChanged += new System.EventHandler(this.CmbAdapter_SelectedIndexChanged);
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(6, 19);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 1;
			this.btnReset.Text = "Reset";
			this.btnReset.UseVisualStyleBackColor = true;
			this.btnReset.Click += new System.EventHandler(this.BtnReset_Click);
			// 
			// TxtLog
			// 
			this.TxtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtLog.Location = new System.Drawing.Point(3, 16);
			this.TxtLog.Multiline = true;
			this.TxtLog.Name = "TxtLog";
			this.TxtLog.ReadOnly = true;
			this.TxtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TxtLog.Size = new System.Drawing.Size(788, 81);
			this.TxtLog.TabIndex = 0;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.btnRefreshAdapterList);
			this.groupBox1.Controls.Add(this.btnScan);
			this.groupBox1.Controls.Add(this.cmbAdapter);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(794, 55);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Discovery";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.listView1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox2.Location = new System.Drawing.Point(3, 58);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(794, 207);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Devices";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.TxtLog);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox3.Location = new System.Drawing.Point(3, 430);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(794, 100);
			this.groupBox3.TabIndex = 5;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Log";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.chkPreserveIP);
			this.groupBox4.Controls.Add(this.btnReset);
			this.groupBox4.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox4.Location = new System.Drawing.Point(3, 320);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(794, 55);
			this.groupBox4.TabIndex = 3;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Ownership";
			// 
			// chkPreserveIP
			// 
			this.chkPreserveIP.AutoSize = true;
			this.chkPreserveIP.Checked = true;
			this.chkPreserveIP.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkPreserveIP.Location = new System.Drawing.Point(130, 23);
			this.chkPreserveIP.Name = "chkPreserveIP";
			this.chkPreserveIP.Size = new System.Drawing.Size(121, 17);
			this.chkPreserveIP.TabIndex = 2;
			this.chkPreserveIP.Text = "Preserve IP address";
			this.chkPreserveIP.UseVisualStyleBackColor = true;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.lblGateway);
			this.groupBox5.Controls.Add(this.ipaGateway);
			this.groupBox5.Controls.Add(this.chkUseDhcp);
			this.groupBox5.Controls.Add(this.lblSubnet);
			this.groupBox5.Controls.Add(this.ipaSubnet);
			this.groupBox5.Controls.Add(this.lblIPAddress);
			this.groupBox5.Controls.Add(this.ipaAddress);
			this.groupBox5.Controls.Add(this.btnSetIP);
			this.groupBox5.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox5.Location = new System.Drawing.Point(3, 265);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Size = new System.Drawing.Size(794, 55);
			this.groupBox5.TabIndex = 2;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "IP Address";
			// 
			// lblGateway
			// 
			this.lblGateway.AutoSize = true;
			this.lblGateway.Location = new System.Drawing.Point(573, 25);
			this.lblGateway.Name = "lblGateway";
			this.lblGateway.Size = new System.Drawing.Size(87, 13);
			this.lblGateway.TabIndex = 6;
			this.lblGateway.Text = "Default gateway:";
			// 
			// ipaGateway
			// 
			this.ipaGateway.AllowInternalTab = false;
			this.ipaGateway.AutoHeight = true;
			this.ipaGateway.BackColor = System.Drawing.SystemColors.Window;
			this.ipaGateway.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ipaGateway.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.ipaGateway.Location = new System.Drawing.Point(666, 22);
			this.ipaGateway.MinimumSize = new System.Drawing.Size(87, 20);
			this.ipaGateway.Name = "ipaGateway";
			this.ipaGateway.ReadOnly = false;
			this.ipaGateway.Size = new System.Drawing.Size(87, 20);
			this.ipaGateway.TabIndex = 7;
			this.ipaGateway.Text = "...";
			// 
			// chkUseDhcp
			// 
			this.chkUseDhcp.AutoSize = true;
			this.chkUseDhcp.Location = new System.Drawing.Point(130, 24);
			this.chkUseDhcp.Name = "chkUseDhcp";
			this.chkUseDhcp.Size = new System.Drawing.Size(78, 17);
			this.chkUseDhcp.TabIndex = 1;
			this.chkUseDhcp.Text = "Use DHCP";
			this.chkUseDhcp.UseVisualStyleBackColor = true;
			this.chkUseDhcp.CheckedChanged += new System.EventHandler(this.ChkUseDhcp_CheckedChanged);
			// 
			// lblSubnet
			// 
			this.lblSubnet.AutoSize = true;
			this.lblSubnet.Location = new System.Drawing.Point(402, 25);
			this.lblSubnet.Name = "lblSubnet";
			this.lblSubnet.Size = new System.Drawing.Size(72, 13);
			this.lblSubnet.TabIndex = 4;
			this.lblSubnet.Text = "Subnet mask:";
			// 
			// ipaSubnet
			// 
			this.ipaSubnet.AllowInternalTab = false;
			this.ipaSubnet.AutoHeight = true;
			this.ipaSubnet.BackColor = System.Drawing.SystemColors.Window;
			this.ipaSubnet.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ipaSubnet.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.ipaSubnet.Location = new System.Drawing.Point(480, 22);
			this.ipaSubnet.MinimumSize = new System.Drawing.Size(87, 20);
			this.ipaSubnet.Name = "ipaSubnet";
			this.ipaSubnet.ReadOnly = false;
			this.ipaSubnet.Size = new System.Drawing.Size(87, 20);
			this.ipaSubnet.TabIndex = 5;
			this.ipaSubnet.Text = "...";
			// 
			// lblIPAddress
			// 
			this.lblIPAddress.AutoSize = true;
			this.lblIPAddress.Location = new System.Drawing.Point(243, 25);
			this.lblIPAddress.Name = "lblIPAddress";
			this.lblIPAddress.Size = new System.Drawing.Size(60, 13);
			this.lblIPAddress.TabIndex = 2;
			this.lblIPAddress.Text = "IP address:";
			// 
			// ipaAddress
			// 
			this.ipaAddress.AllowInternalTab = false;
			this.ipaAddress.AutoHeight = true;
			this.ipaAddress.BackColor = System.Drawing.SystemColors.Window;
			this.ipaAddress.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.ipaAddress.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.ipaAddress.Location = new System.Drawing.Point(309, 22);
			this.ipaAddress.MinimumSize = new System.Drawing.Size(87, 20);
			this.ipaAddress.Name = "ipaAddress";
			this.ipaAddress.ReadOnly = false;
			this.ipaAddress.Size = new System.Drawing.Size(87, 20);
			this.ipaAddress.TabIndex = 3;
			this.ipaAddress.Text = "...";
			// 
			// btnSetIP
			// 
			this.btnSetIP.Location = new System.Drawing.Point(6, 20);
			this.btnSetIP.Name = "btnSetIP";
			this.btnSetIP.Size = new System.Drawing.Size(75, 23);
			this.btnSetIP.TabIndex = 0;
			this.btnSetIP.Text = "Set IP";
			this.btnSetIP.UseVisualStyleBackColor = true;
			this.btnSetIP.Click += new System.EventHandler(this.BtnSetIP_Click);
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.btnShowWebPage);
			this.groupBox6.Controls.Add(this.btnWink);
			this.groupBox6.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupBox6.Location = new System.Drawing.Point(3, 375);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Size = new System.Drawing.Size(794, 55);
			this.groupBox6.TabIndex = 4;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Control";
			// 
			// btnShowWebPage
			// 
			this.btnShowWebPage.Location = new System.Drawing.Point(87, 19);
			this.btnShowWebPage.Name = "btnShowWebPage";
			this.btnShowWebPage.Size = new System.Drawing.Size(97, 23);
			this.btnShowWebPage.TabIndex = 2;
			this.btnShowWebPage.Text = "Show Web Page";
			this.btnShowWebPage.UseVisualStyleBackColor = true;
			this.btnShowWebPage.Click += new System.EventHandler(this.BtnShowWebPage_Click);
			// 
			// btnRefreshAdapterList
			// 
			this.btnRefreshAdapterList.Location = new System.Drawing.Point(382, 19);
			this.btnRefreshAdapterList.Name = "btnRefreshAdapterList";
			this.btnRefreshAdapterList.Size = new System.Drawing.Size(111, 23);
			this.btnRefreshAdapterList.TabIndex = 2;
			this.btnRefreshAdapterList.Text = "Refresh Adapter List";
			this.btnRefreshAdapterList.UseVisualStyleBackColor = true;
			this.btnRefreshAdapterList.Click += new System.EventHandler(this.BtnRefreshAdapterList_Click);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 533);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox5);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox6);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(816, 572);
			this.Name = "MainForm";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Pronect";
			this.Load += new System.EventHandler(this.MainForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			this.groupBox6.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.Button btnScan;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader colStatus;
		private System.Windows.Forms.ColumnHeader colIP;
		private System.Windows.Forms.ColumnHeader colSubnet;
		private System.Windows.Forms.ColumnHeader colGateway;
		private System.Windows.Forms.ColumnHeader colMAC;
		private System.Windows.Forms.Button btnWink;
		private System.Windows.Forms.ColumnHeader colDHCP;
		private System.Windows.Forms.ComboBox cmbAdapter;
		private System.Windows.Forms.Button btnReset;
		internal System.Windows.Forms.TextBox TxtLog;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.GroupBox groupBox5;
		private System.Windows.Forms.GroupBox groupBox6;
		private System.Windows.Forms.CheckBox chkPreserveIP;
		private System.Windows.Forms.Button btnSetIP;
		private System.Windows.Forms.Label lblGateway;
		private IPAddressControlLib.IPAddressControl ipaGateway;
		private System.Windows.Forms.CheckBox chkUseDhcp;
		private System.Windows.Forms.Label lblSubnet;
		private IPAddressControlLib.IPAddressControl ipaSubnet;
		private System.Windows.Forms.Label lblIPAddress;
		private IPAddressControlLib.IPAddressControl ipaAddress;
		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.Button btnShowWebPage;
		private System.Windows.Forms.Button btnRefreshAdapterList;
		private System.Windows.Forms.ToolTip toolTip1;
	}
}
