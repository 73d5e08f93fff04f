/*
 * A WinForms page for choosing between DHCP and a static IPv4 address, mask and gateway. A data
 * binding enables the address group only while the static option is checked. Every radio or
 * address edit notifies the controller passed to SetController, if there is one. Edits to the IP
 * or gateway fields, and toggling the static option, rebuild the network that the warning provider
 * checks against, using the current IP and mask.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AoComponents.Controllers.ConfiguracionDispositivo;
using AoComponents.Helpers;
using AoComponents.UI;
using DorteVik;
using TelveRel;
using TelveRel.Bindings;

namespace AoComponents.Views.Pages.ConfiguracionDispositivo
{
    public class RedDatosPage : UserControlBase, IRedDatosView, IHasErrorFields
    {
        IRedDatosController _controller;

        System.ComponentModel.IContainer components;
        TableLayoutPanel tableLayoutPanel15;
        RadioButton _opUsarDhcp;
        GroupBox _gboxParametrosRed;
        TableLayoutPanel tableLayoutPanel16;
        Label _lbIpAddress;
        Label _lbPuertaEnlace;
        Label _lbMascaraRed;
        RadioButton _opUsarIpEstatica;
        IPAddressControl _ipaddrIP;
        IPAddressControl _ipaddrMascaraRed;
        IPAddressControl _ipaddrPuertaEnlace;
        IPAddressWarningProvider _ipWarningProvider;

        public bool EsDhcp
        {
            get => _opUsarDhcp.Checked;
            set => _opUsarDhcp.Checked = value;
        }

        public string Ip
        {
            get => _ipaddrIP.Text;
            set => _ipaddrIP.Text = value;
        }

        public string MascaraRed
        {
            get => _ipaddrMascaraRed.Text;
            set => _ipaddrMascaraRed.Text = value;
        }

        public string PuertaEnlace
        {
            get => _ipaddrPuertaEnlace.Text;
            set => _ipaddrPuertaEnlace.Text = value;
        }

        public RedDatosPage()
        {
            InitializeComponent();
            // Binds the group box's Enabled to the static radio's Checked, so the address fields
            // are disabled while DHCP is selected.
            _gboxParametrosRed.DataBindings.Add("Enabled", _opUsarIpEstatica, "Checked");
            _ipWarningProvider.AddBinding("Visible", _opUsarIpEstatica, "Checked");

            _ipaddrIP.TextChanged += ControlIpAddress_TextChanged;
            _ipaddrPuertaEnlace.TextChanged += ControlIpAddress_TextChanged;
            // Both radios sit in the same container, so they exclude each other. Either choice
            // raises CheckedChanged on the static radio, which keeps the warnings current without
            // also hooking the DHCP radio.
            _opUsarIpEstatica.CheckedChanged += _opUsarIpEstatica_CheckedChanged;
        }

        void _opUsarIpEstatica_CheckedChanged(object sender, EventArgs e)
        {
            RefrescarWarningsIp();
        }

        public void DisposeController()
        {
            _controller = null;
        }

        public void SetController(object controller)
        {
            // A controller of the wrong type throws InvalidCastException here. A null controller
            // is stored as is.
            _controller = (IRedDatosController)controller;
        }

        protected override void LoadCultureResources()
        {
            base.LoadCultureResources();
            _opUsarDhcp.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._opUsarDhcp.text");
            _opUsarIpEstatica.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._opUsarIpEstatica.text");
            _lbPuertaEnlace.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbPuertaEnlace.Text");
            _lbMascaraRed.Text = ResourceManager.GetString("ConfiguracionDispositivoFrm._lbmascarared.text");
            // Replaces the designer's placeholder AddressName with the culture-independent label
            // "IP".
            _ipWarningProvider.AddressName = "IP";
        }

        void Control_AlgoCambio(object sender, EventArgs e)
        {
            // The null-conditional drops events raised before SetController or after
            // DisposeController.
            _controller?.RefrescarCambios();
        }

        void ControlIpAddress_TextChanged(object sender, EventArgs e)
        {
            RefrescarWarningsIp();
        }

        void RefrescarWarningsIp()
        {
            SetNetworkForWarningsIfApply(_ipWarningProvider, Ip);
        }

        /// <summary>
        /// With DHCP, or when the IP and mask don't parse, the provider gets a null network. Only
        /// FormatException is caught; any other parse error propagates.
        /// </summary>
        void SetNetworkForWarningsIfApply(IPAddressWarningProvider provider, string ip)
        {
            if (EsDhcp)
            {
                provider.Network = null;
            }
            else
            {
                try
                {
                    provider.Network = IPv4Network.Parse(ip, MascaraRed);
                }
                catch (FormatException)
                {
                    provider.Network = null;
                }
            }
        }

        protected override void OnErrorMapping(IDictionary<string, Control> fieldControlMap)
        {
            base.OnErrorMapping(fieldControlMap);

            // Errors for these fields attach to the labels, not to the address inputs.
            fieldControlMap.Add("Ip", _lbIpAddress);
            fieldControlMap.Add("MascaraRed", _lbMascaraRed);
            fieldControlMap.Add("PuertaEnlace", _lbPuertaEnlace);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RedDatosPage));
            this.tableLayoutPanel15 = new System.Windows.Forms.TableLayoutPanel();
            this._opUsarDhcp = new System.Windows.Forms.RadioButton();
            this._opUsarIpEstatica = new System.Windows.Forms.RadioButton();
            this._gboxParametrosRed = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel16 = new System.Windows.Forms.TableLayoutPanel();
            this._lbIpAddress = new System.Windows.Forms.Label();
            this._lbPuertaEnlace = new System.Windows.Forms.Label();
            this._lbMascaraRed = new System.Windows.Forms.Label();
            this._ipaddrIP = new DorteVik.IPAddressControl();
            this._ipaddrMascaraRed = new DorteVik.IPAddressControl();
            this._ipaddrPuertaEnlace = new DorteVik.IPAddressControl();
            this._ipWarningProvider = new AoComponents.UI.IPAddressWarningProvider();
            this.tableLayoutPanel15.SuspendLayout();
            this._gboxParametrosRed.SuspendLayout();
            this.tableLayoutPanel16.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel15
            // 
            this.tableLayoutPanel15.ColumnCount = 1;
            this.tableLayoutPanel15.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel15.Controls.Add(this._opUsarDhcp, 0, 0);
            this.tableLayoutPanel15.Controls.Add(this._opUsarIpEstatica, 0, 1);
            this.tableLayoutPanel15.Controls.Add(this._gboxParametrosRed, 0, 2);
            this.tableLayoutPanel15.Controls.Add(this._ipWarningProvider, 0, 3);
            this.tableLayoutPanel15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel15.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel15.Name = "tableLayoutPanel15";
            this.tableLayoutPanel15.RowCount = 5;
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel15.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 178F));
            this.tableLayoutPanel15.Size = new System.Drawing.Size(387, 374);
            this.tableLayoutPanel15.TabIndex = 0;
            // 
            // _opUsarDhcp
            // 
            this._opUsarDhcp.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._opUsarDhcp.AutoSize = true;
            this._opUsarDhcp.Location = new System.Drawing.Point(10, 3);
            this._opUsarDhcp.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._opUsarDhcp.Name = "_opUsarDhcp";
            this._opUsarDhcp.Size = new System.Drawing.Size(67, 17);
            this._opUsarDhcp.TabIndex = 0;
            this._opUsarDhcp.Text = "_DHCP_";
            this._opUsarDhcp.UseVisualStyleBackColor = true;
            this._opUsarDhcp.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _opUsarIpEstatica
            // 
            this._opUsarIpEstatica.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._opUsarIpEstatica.AutoSize = true;
            this._opUsarIpEstatica.Checked = true;
            this._opUsarIpEstatica.Location = new System.Drawing.Point(10, 26);
            this._opUsarIpEstatica.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._opUsarIpEstatica.Name = "_opUsarIpEstatica";
            this._opUsarIpEstatica.Size = new System.Drawing.Size(105, 17);
            this._opUsarIpEstatica.TabIndex = 1;
            this._opUsarIpEstatica.TabStop = true;
            this._opUsarIpEstatica.Text = "_IP_ESTATICA_";
            this._opUsarIpEstatica.UseVisualStyleBackColor = true;
            this._opUsarIpEstatica.CheckedChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _gboxParametrosRed
            // 
            this._gboxParametrosRed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gboxParametrosRed.Controls.Add(this.tableLayoutPanel16);
            this._gboxParametrosRed.Location = new System.Drawing.Point(10, 49);
            this._gboxParametrosRed.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this._gboxParametrosRed.Name = "_gboxParametrosRed";
            this._gboxParametrosRed.Size = new System.Drawing.Size(374, 101);
            this._gboxParametrosRed.TabIndex = 2;
            this._gboxParametrosRed.TabStop = false;
            // 
            // tableLayoutPanel16
            // 
            this.tableLayoutPanel16.ColumnCount = 2;
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel16.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel16.Controls.Add(this._lbIpAddress, 0, 0);
            this.tableLayoutPanel16.Controls.Add(this._lbPuertaEnlace, 0, 2);
            this.tableLayoutPanel16.Controls.Add(this._lbMascaraRed, 0, 1);
            this.tableLayoutPanel16.Controls.Add(this._ipaddrIP, 1, 0);
            this.tableLayoutPanel16.Controls.Add(this._ipaddrMascaraRed, 1, 1);
            this.tableLayoutPanel16.Controls.Add(this._ipaddrPuertaEnlace, 1, 2);
            this.tableLayoutPanel16.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel16.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel16.Name = "tableLayoutPanel16";
            this.tableLayoutPanel16.RowCount = 3;
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel16.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel16.Size = new System.Drawing.Size(368, 82);
            this.tableLayoutPanel16.TabIndex = 7;
            // 
            // _lbIpAddress
            // 
            this._lbIpAddress.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbIpAddress.AutoSize = true;
            this._lbIpAddress.Location = new System.Drawing.Point(3, 6);
            this._lbIpAddress.Name = "_lbIpAddress";
            this._lbIpAddress.Size = new System.Drawing.Size(17, 13);
            this._lbIpAddress.TabIndex = 0;
            this._lbIpAddress.Text = "IP";
            // 
            // _lbPuertaEnlace
            // 
            this._lbPuertaEnlace.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbPuertaEnlace.AutoSize = true;
            this._lbPuertaEnlace.Location = new System.Drawing.Point(3, 60);
            this._lbPuertaEnlace.Name = "_lbPuertaEnlace";
            this._lbPuertaEnlace.Size = new System.Drawing.Size(111, 13);
            this._lbPuertaEnlace.TabIndex = 5;
            this._lbPuertaEnlace.Text = "_PUERTA_ENLACE_";
            // 
            // _lbMascaraRed
            // 
            this._lbMascaraRed.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this._lbMascaraRed.AutoSize = true;
            this._lbMascaraRed.Location = new System.Drawing.Point(3, 32);
            this._lbMascaraRed.Name = "_lbMascaraRed";
            this._lbMascaraRed.Size = new System.Drawing.Size(100, 13);
            this._lbMascaraRed.TabIndex = 1;
            this._lbMascaraRed.Text = "_MASCARA_RED_";
            // 
            // _ipaddrIP
            // 
            this._ipaddrIP.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ipaddrIP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrIP.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrIP.IPAddress")));
            this._ipaddrIP.Location = new System.Drawing.Point(265, 3);
            this._ipaddrIP.Name = "_ipaddrIP";
            this._ipaddrIP.Size = new System.Drawing.Size(100, 20);
            this._ipaddrIP.TabIndex = 0;
            this._ipaddrIP.Text = "0.0.0.0";
            this._ipaddrIP.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _ipaddrMascaraRed
            // 
            this._ipaddrMascaraRed.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ipaddrMascaraRed.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrMascaraRed.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrMascaraRed.IPAddress")));
            this._ipaddrMascaraRed.Location = new System.Drawing.Point(265, 29);
            this._ipaddrMascaraRed.Name = "_ipaddrMascaraRed";
            this._ipaddrMascaraRed.Size = new System.Drawing.Size(100, 20);
            this._ipaddrMascaraRed.TabIndex = 1;
            this._ipaddrMascaraRed.Text = "0.0.0.0";
            this._ipaddrMascaraRed.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _ipaddrPuertaEnlace
            // 
            this._ipaddrPuertaEnlace.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this._ipaddrPuertaEnlace.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ipaddrPuertaEnlace.IPAddress = ((System.Net.IPAddress)(resources.GetObject("_ipaddrPuertaEnlace.IPAddress")));
            this._ipaddrPuertaEnlace.Location = new System.Drawing.Point(265, 57);
            this._ipaddrPuertaEnlace.Name = "_ipaddrPuertaEnlace";
            this._ipaddrPuertaEnlace.Size = new System.Drawing.Size(100, 20);
            this._ipaddrPuertaEnlace.TabIndex = 2;
            this._ipaddrPuertaEnlace.Text = "0.0.0.0";
            this._ipaddrPuertaEnlace.TextChanged += new System.EventHandler(this.Control_AlgoCambio);
            // 
            // _ipWarningProvider
            // 
            this._ipWarningProvider.AddressName = "ipWarningProvider";
            this._ipWarningProvider.AutoSize = true;
            this._ipWarningProvider.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._ipWarningProvider.CheckPrivateRange = true;
            this._ipWarningProvider.CheckSubnet = true;
            this._ipWarningProvider.Location = new System.Drawing.Point(3, 156);
            this._ipWarningProvider.Name = "_ipWarningProvider";
            this._ipWarningProvider.Network = null;
            this._ipWarningProvider.Size = new System.Drawing.Size(381, 0);
            this._ipWarningProvider.TabIndex = 3;
            // 
            // RedDatosPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel15);
            this.Name = "RedDatosPage";
            this.Size = new System.Drawing.Size(387, 374);
            this.tableLayoutPanel15.ResumeLayout(false);
            this.tableLayoutPanel15.PerformLayout();
            this._gboxParametrosRed.ResumeLayout(false);
            this.tableLayoutPanel16.ResumeLayout(false);
            this.tableLayoutPanel16.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
