namespace TriggerBoxConfiguration
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label_FirmwareVersion;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label Connection_Status;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label_SerialNumber;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gbEthernet;
        private System.Windows.Forms.GroupBox gbWiFi;
        private IPAddressControl ipEthernet;
        private System.Windows.Forms.Label lblEthIP;
        private System.Windows.Forms.RadioButton rbEthernetStatic;
        private System.Windows.Forms.RadioButton rbEthernetDHCPc;
        private System.Windows.Forms.RadioButton rbEthernetDHCPs;
        private System.Windows.Forms.RadioButton rbEthernetOff;
        private System.Windows.Forms.Label lblWiFiIP;
        private IPAddressControl ipWiFi;
        private System.Windows.Forms.RadioButton rbWiFiSTA;
        private System.Windows.Forms.RadioButton rbWiFiAP;
        private System.Windows.Forms.RadioButton rbWiFiOff;
        private System.Windows.Forms.TextBox tbWiFiPassword;
        private System.Windows.Forms.TextBox tbWiFiSSID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.CheckBox cbShowPassword;
        private System.Windows.Forms.GroupBox gbBitSettings;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rbSerialBits_8_15;
        private System.Windows.Forms.RadioButton rbSerialBits_0_7;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rbLslBits_0_7;
        private System.Windows.Forms.RadioButton rbLslBits_0_15;
        private System.Windows.Forms.Button btnSerialEdit;
        private System.Windows.Forms.Label label_HardwareRevision;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnDefault;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.label_FirmwareVersion = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.Connection_Status = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label_SerialNumber = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gbEthernet = new System.Windows.Forms.GroupBox();
            this.rbEthernetStatic = new System.Windows.Forms.RadioButton();
            this.lblEthIP = new System.Windows.Forms.Label();
            this.ipEthernet = new TriggerBoxConfiguration.IPAddressControl();
            this.rbEthernetDHCPc = new System.Windows.Forms.RadioButton();
            this.rbEthernetDHCPs = new System.Windows.Forms.RadioButton();
            this.rbEthernetOff = new System.Windows.Forms.RadioButton();
            this.gbWiFi = new System.Windows.Forms.GroupBox();
            this.cbShowPassword = new System.Windows.Forms.CheckBox();
            this.tbWiFiPassword = new System.Windows.Forms.TextBox();
            this.tbWiFiSSID = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rbWiFiSTA = new System.Windows.Forms.RadioButton();
            this.lblWiFiIP = new System.Windows.Forms.Label();
            this.rbWiFiAP = new System.Windows.Forms.RadioButton();
            this.ipWiFi = new TriggerBoxConfiguration.IPAddressControl();
            this.rbWiFiOff = new System.Windows.Forms.RadioButton();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.btnApply = new System.Windows.Forms.Button();
            this.gbBitSettings = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rbSerialBits_8_15 = new System.Windows.Forms.RadioButton();
            this.rbSerialBits_0_7 = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbLslBits_0_7 = new System.Windows.Forms.RadioButton();
            this.rbLslBits_0_15 = new System.Windows.Forms.RadioButton();
            this.btnSerialEdit = new System.Windows.Forms.Button();
            this.label_HardwareRevision = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDefault = new System.Windows.Forms.Button();
            this.gbEthernet.SuspendLayout();
            this.gbWiFi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.gbBitSettings.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_FirmwareVersion
            // 
            this.label_FirmwareVersion.AutoSize = true;
            this.label_FirmwareVersion.Location = new System.Drawing.Point(174, 75);
            this.label_FirmwareVersion.Name = "label_FirmwareVersion";
            this.label_FirmwareVersion.Size = new System.Drawing.Size(11, 16);
            this.label_FirmwareVersion.TabIndex = 5;
            this.label_FirmwareVersion.Text = "-";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(22, 75);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(114, 16);
            this.label13.TabIndex = 4;
            this.label13.Text = "Firmware Version:";
            // 
            // Connection_Status
            // 
            this.Connection_Status.AutoSize = true;
            this.Connection_Status.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Connection_Status.Location = new System.Drawing.Point(174, 18);
            this.Connection_Status.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.Connection_Status.Name = "Connection_Status";
            this.Connection_Status.Size = new System.Drawing.Size(106, 17);
            this.Connection_Status.TabIndex = 1;
            this.Connection_Status.Text = "Disconnected";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.Location = new System.Drawing.Point(22, 19);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(88, 16);
            this.label10.TabIndex = 0;
            this.label10.Text = "TriggerBox:";
            // 
            // label_SerialNumber
            // 
            this.label_SerialNumber.AutoSize = true;
            this.label_SerialNumber.Location = new System.Drawing.Point(174, 53);
            this.label_SerialNumber.Name = "label_SerialNumber";
            this.label_SerialNumber.Size = new System.Drawing.Size(11, 16);
            this.label_SerialNumber.TabIndex = 3;
            this.label_SerialNumber.Text = "-";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(96, 16);
            this.label2.TabIndex = 2;
            this.label2.Text = "Serial Number:";
            // 
            // gbEthernet
            // 
            this.gbEthernet.Controls.Add(this.rbEthernetStatic);
            this.gbEthernet.Controls.Add(this.lblEthIP);
            this.gbEthernet.Controls.Add(this.ipEthernet);
            this.gbEthernet.Controls.Add(this.rbEthernetDHCPc);
            this.gbEthernet.Controls.Add(this.rbEthernetDHCPs);
            this.gbEthernet.Controls.Add(this.rbEthernetOff);
            this.gbEthernet.Location = new System.Drawing.Point(27, 135);
            this.gbEthernet.Name = "gbEthernet";
            this.gbEthernet.Size = new System.Drawing.Size(316, 288);
            this.gbEthernet.TabIndex = 5;
            this.gbEthernet.TabStop = false;
            this.gbEthernet.Text = "Ethernet";
            // 
            // rbEthernetStatic
            // 
            this.rbEthernetStatic.AutoSize = true;
            this.rbEthernetStatic.Location = new System.Drawing.Point(19, 111);
            this.rbEthernetStatic.Name = "rbEthernetStatic";
            this.rbEthernetStatic.Size = new System.Drawing.Size(76, 20);
            this.rbEthernetStatic.TabIndex = 3;
            this.rbEthernetStatic.TabStop = true;
            this.rbEthernetStatic.Text = "Static IP";
            this.rbEthernetStatic.UseVisualStyleBackColor = true;
            this.rbEthernetStatic.CheckedChanged += new System.EventHandler(this.rbEthernet_CheckedChanged);
            // 
            // lblEthIP
            // 
            this.lblEthIP.AutoSize = true;
            this.lblEthIP.Location = new System.Drawing.Point(19, 156);
            this.lblEthIP.Name = "lblEthIP";
            this.lblEthIP.Size = new System.Drawing.Size(72, 16);
            this.lblEthIP.TabIndex = 4;
            this.lblEthIP.Text = "IP address";
            // 
            // ipEthernet
            // 
            this.ipEthernet.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ipEthernet.Location = new System.Drawing.Point(115, 153);
            this.ipEthernet.Name = "ipEthernet";
            this.ipEthernet.Size = new System.Drawing.Size(174, 22);
            this.ipEthernet.TabIndex = 4;
            this.ipEthernet.Text = "0.0.0.0";
            // 
            // rbEthernetDHCPc
            // 
            this.rbEthernetDHCPc.AutoSize = true;
            this.rbEthernetDHCPc.Location = new System.Drawing.Point(19, 83);
            this.rbEthernetDHCPc.Name = "rbEthernetDHCPc";
            this.rbEthernetDHCPc.Size = new System.Drawing.Size(102, 20);
            this.rbEthernetDHCPc.TabIndex = 2;
            this.rbEthernetDHCPc.TabStop = true;
            this.rbEthernetDHCPc.Text = "DHCP Client";
            this.rbEthernetDHCPc.UseVisualStyleBackColor = true;
            this.rbEthernetDHCPc.CheckedChanged += new System.EventHandler(this.rbEthernet_CheckedChanged);
            // 
            // rbEthernetDHCPs
            // 
            this.rbEthernetDHCPs.AutoSize = true;
            this.rbEthernetDHCPs.Location = new System.Drawing.Point(19, 55);
            this.rbEthernetDHCPs.Name = "rbEthernetDHCPs";
            this.rbEthernetDHCPs.Size = new System.Drawing.Size(109, 20);
            this.rbEthernetDHCPs.TabIndex = 1;
            this.rbEthernetDHCPs.TabStop = true;
            this.rbEthernetDHCPs.Text = "DHCP Server";
            this.rbEthernetDHCPs.UseVisualStyleBackColor = true;
            this.rbEthernetDHCPs.CheckedChanged += new System.EventHandler(this.rbEthernet_CheckedChanged);
            // 
            // rbEthernetOff
            // 
            this.rbEthernetOff.AutoSize = true;
            this.rbEthernetOff.Location = new System.Drawing.Point(19, 28);
            this.rbEthernetOff.Name = "rbEthernetOff";
            this.rbEthernetOff.Size = new System.Drawing.Size(44, 20);
            this.rbEthernetOff.TabIndex = 0;
            this.rbEthernetOff.TabStop = true;
            this.rbEthernetOff.Text = "Off";
            this.rbEthernetOff.UseVisualStyleBackColor = true;
            this.rbEthernetOff.CheckedChanged += new System.EventHandler(this.rbEthernet_CheckedChanged);
            // 
            // gbWiFi
            // 
            this.gbWiFi.Controls.Add(this.cbShowPassword);
            this.gbWiFi.Controls.Add(this.tbWiFiPassword);
            this.gbWiFi.Controls.Add(this.tbWiFiSSID);
            this.gbWiFi.Controls.Add(this.label5);
            this.gbWiFi.Controls.Add(this.label4);
            this.gbWiFi.Controls.Add(this.rbWiFiSTA);
            this.gbWiFi.Controls.Add(this.lblWiFiIP);
            this.gbWiFi.Controls.Add(this.rbWiFiAP);
            this.gbWiFi.Controls.Add(this.ipWiFi);
            this.gbWiFi.Controls.Add(this.rbWiFiOff);
            this.gbWiFi.Location = new System.Drawing.Point(359, 135);
            this.gbWiFi.Name = "gbWiFi";
            this.gbWiFi.Size = new System.Drawing.Size(316, 288);
            this.gbWiFi.TabIndex = 6;
            this.gbWiFi.TabStop = false;
            this.gbWiFi.Text = "WiFi";
            // 
            // cbShowPassword
            // 
            this.cbShowPassword.AutoSize = true;
            this.cbShowPassword.Location = new System.Drawing.Point(112, 248);
            this.cbShowPassword.Name = "cbShowPassword";
            this.cbShowPassword.Size = new System.Drawing.Size(124, 20);
            this.cbShowPassword.TabIndex = 11;
            this.cbShowPassword.Text = "Show password";
            this.cbShowPassword.UseVisualStyleBackColor = true;
            this.cbShowPassword.CheckedChanged += new System.EventHandler(this.cbShowPassword_CheckedChanged);
            // 
            // tbWiFiPassword
            // 
            this.tbWiFiPassword.Location = new System.Drawing.Point(112, 220);
            this.tbWiFiPassword.MaxLength = 64;
            this.tbWiFiPassword.Name = "tbWiFiPassword";
            this.tbWiFiPassword.PasswordChar = '*';
            this.tbWiFiPassword.Size = new System.Drawing.Size(174, 22);
            this.tbWiFiPassword.TabIndex = 10;
            // 
            // tbWiFiSSID
            // 
            this.tbWiFiSSID.Location = new System.Drawing.Point(112, 188);
            this.tbWiFiSSID.MaxLength = 32;
            this.tbWiFiSSID.Name = "tbWiFiSSID";
            this.tbWiFiSSID.Size = new System.Drawing.Size(174, 22);
            this.tbWiFiSSID.TabIndex = 9;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(16, 223);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(67, 16);
            this.label5.TabIndex = 8;
            this.label5.Text = "Password";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(16, 191);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 16);
            this.label4.TabIndex = 7;
            this.label4.Text = "SSID";
            // 
            // rbWiFiSTA
            // 
            this.rbWiFiSTA.AutoSize = true;
            this.rbWiFiSTA.Location = new System.Drawing.Point(16, 83);
            this.rbWiFiSTA.Name = "rbWiFiSTA";
            this.rbWiFiSTA.Size = new System.Drawing.Size(69, 20);
            this.rbWiFiSTA.TabIndex = 2;
            this.rbWiFiSTA.TabStop = true;
            this.rbWiFiSTA.Text = "Station";
            this.rbWiFiSTA.UseVisualStyleBackColor = true;
            this.rbWiFiSTA.CheckedChanged += new System.EventHandler(this.rbWiFi_CheckedChanged);
            // 
            // lblWiFiIP
            // 
            this.lblWiFiIP.AutoSize = true;
            this.lblWiFiIP.Location = new System.Drawing.Point(16, 156);
            this.lblWiFiIP.Name = "lblWiFiIP";
            this.lblWiFiIP.Size = new System.Drawing.Size(72, 16);
            this.lblWiFiIP.TabIndex = 6;
            this.lblWiFiIP.Text = "IP address";
            // 
            // rbWiFiAP
            // 
            this.rbWiFiAP.AutoSize = true;
            this.rbWiFiAP.Location = new System.Drawing.Point(16, 55);
            this.rbWiFiAP.Name = "rbWiFiAP";
            this.rbWiFiAP.Size = new System.Drawing.Size(105, 20);
            this.rbWiFiAP.TabIndex = 1;
            this.rbWiFiAP.TabStop = true;
            this.rbWiFiAP.Text = "Access point";
            this.rbWiFiAP.UseVisualStyleBackColor = true;
            this.rbWiFiAP.CheckedChanged += new System.EventHandler(this.rbWiFi_CheckedChanged);
            // 
            // ipWiFi
            // 
            this.ipWiFi.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ipWiFi.Location = new System.Drawing.Point(112, 153);
            this.ipWiFi.Name = "ipWiFi";
            this.ipWiFi.Size = new System.Drawing.Size(174, 22);
            this.ipWiFi.TabIndex = 5;
            this.ipWiFi.Text = "0.0.0.0";
            // 
            // rbWiFiOff
            // 
            this.rbWiFiOff.AutoSize = true;
            this.rbWiFiOff.Location = new System.Drawing.Point(16, 28);
            this.rbWiFiOff.Name = "rbWiFiOff";
            this.rbWiFiOff.Size = new System.Drawing.Size(44, 20);
            this.rbWiFiOff.TabIndex = 0;
            this.rbWiFiOff.TabStop = true;
            this.rbWiFiOff.Text = "Off";
            this.rbWiFiOff.UseVisualStyleBackColor = true;
            this.rbWiFiOff.CheckedChanged += new System.EventHandler(this.rbWiFi_CheckedChanged);
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            // 
            // btnApply
            // 
            this.btnApply.Location = new System.Drawing.Point(548, 16);
            this.btnApply.Name = "btnApply";
            this.btnApply.Size = new System.Drawing.Size(127, 30);
            this.btnApply.TabIndex = 7;
            this.btnApply.Text = "Apply";
            this.btnApply.UseVisualStyleBackColor = true;
            this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
            // 
            // gbBitSettings
            // 
            this.gbBitSettings.Controls.Add(this.groupBox3);
            this.gbBitSettings.Controls.Add(this.groupBox2);
            this.gbBitSettings.Location = new System.Drawing.Point(25, 439);
            this.gbBitSettings.Name = "gbBitSettings";
            this.gbBitSettings.Size = new System.Drawing.Size(650, 155);
            this.gbBitSettings.TabIndex = 8;
            this.gbBitSettings.TabStop = false;
            this.gbBitSettings.Text = "Bit settings";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rbSerialBits_8_15);
            this.groupBox3.Controls.Add(this.rbSerialBits_0_7);
            this.groupBox3.Location = new System.Drawing.Point(350, 31);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(270, 100);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Read via USB";
            // 
            // rbSerialBits_8_15
            // 
            this.rbSerialBits_8_15.AutoSize = true;
            this.rbSerialBits_8_15.Location = new System.Drawing.Point(16, 59);
            this.rbSerialBits_8_15.Name = "rbSerialBits_8_15";
            this.rbSerialBits_8_15.Size = new System.Drawing.Size(105, 20);
            this.rbSerialBits_8_15.TabIndex = 1;
            this.rbSerialBits_8_15.TabStop = true;
            this.rbSerialBits_8_15.Text = "Use bits 8-15";
            this.rbSerialBits_8_15.UseVisualStyleBackColor = true;
            // 
            // rbSerialBits_0_7
            // 
            this.rbSerialBits_0_7.AutoSize = true;
            this.rbSerialBits_0_7.Location = new System.Drawing.Point(16, 31);
            this.rbSerialBits_0_7.Name = "rbSerialBits_0_7";
            this.rbSerialBits_0_7.Size = new System.Drawing.Size(98, 20);
            this.rbSerialBits_0_7.TabIndex = 0;
            this.rbSerialBits_0_7.TabStop = true;
            this.rbSerialBits_0_7.Text = "Use bits 0-7";
            this.rbSerialBits_0_7.UseVisualStyleBackColor = true;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbLslBits_0_7);
            this.groupBox2.Controls.Add(this.rbLslBits_0_15);
            this.groupBox2.Location = new System.Drawing.Point(24, 31);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(294, 100);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "LSL out";
            // 
            // rbLslBits_0_7
            // 
            this.rbLslBits_0_7.AutoSize = true;
            this.rbLslBits_0_7.Location = new System.Drawing.Point(16, 59);
            this.rbLslBits_0_7.Name = "rbLslBits_0_7";
            this.rbLslBits_0_7.Size = new System.Drawing.Size(98, 20);
            this.rbLslBits_0_7.TabIndex = 1;
            this.rbLslBits_0_7.TabStop = true;
            this.rbLslBits_0_7.Text = "Use bits 0-7";
            this.rbLslBits_0_7.UseVisualStyleBackColor = true;
            // 
            // rbLslBits_0_15
            // 
            this.rbLslBits_0_15.AutoSize = true;
            this.rbLslBits_0_15.Location = new System.Drawing.Point(16, 31);
            this.rbLslBits_0_15.Name = "rbLslBits_0_15";
            this.rbLslBits_0_15.Size = new System.Drawing.Size(105, 20);
            this.rbLslBits_0_15.TabIndex = 0;
            this.rbLslBits_0_15.TabStop = true;
            this.rbLslBits_0_15.Text = "Use bits 0-15";
            this.rbLslBits_0_15.UseVisualStyleBackColor = true;
            // 
            // btnSerialEdit
            // 
            this.btnSerialEdit.Location = new System.Drawing.Point(359, 46);
            this.btnSerialEdit.Name = "btnSerialEdit";
            this.btnSerialEdit.Size = new System.Drawing.Size(75, 30);
            this.btnSerialEdit.TabIndex = 9;
            this.btnSerialEdit.Text = "Edit";
            this.btnSerialEdit.UseVisualStyleBackColor = true;
            this.btnSerialEdit.Visible = false;
            this.btnSerialEdit.Click += new System.EventHandler(this.btnSerialEdit_Click);
            // 
            // label_HardwareRevision
            // 
            this.label_HardwareRevision.AutoSize = true;
            this.label_HardwareRevision.Location = new System.Drawing.Point(174, 97);
            this.label_HardwareRevision.Name = "label_HardwareRevision";
            this.label_HardwareRevision.Size = new System.Drawing.Size(11, 16);
            this.label_HardwareRevision.TabIndex = 11;
            this.label_HardwareRevision.Text = "-";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(22, 97);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(125, 16);
            this.label3.TabIndex = 10;
            this.label3.Text = "Hardware Revision:";
            // 
            // btnDefault
            // 
            this.btnDefault.Location = new System.Drawing.Point(548, 68);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(127, 30);
            this.btnDefault.TabIndex = 12;
            this.btnDefault.Text = "Default Settings";
            this.btnDefault.UseVisualStyleBackColor = true;
            this.btnDefault.Click += new System.EventHandler(this.btnDefault_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(699, 616);
            this.Controls.Add(this.btnDefault);
            this.Controls.Add(this.label_HardwareRevision);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSerialEdit);
            this.Controls.Add(this.gbBitSettings);
            this.Controls.Add(this.btnApply);
            this.Controls.Add(this.gbWiFi);
            this.Controls.Add(this.gbEthernet);
            this.Controls.Add(this.label_SerialNumber);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label_FirmwareVersion);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.Connection_Status);
            this.Controls.Add(this.label10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "TriggerBox Plus Configuration";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.gbEthernet.ResumeLayout(false);
            this.gbEthernet.PerformLayout();
            this.gbWiFi.ResumeLayout(false);
            this.gbWiFi.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.gbBitSettings.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
