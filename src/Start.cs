/*
 * Reads the contacts of the default Outlook Contacts folder into an in-memory table once at load,
 * shows them in a grid through a DataView, and narrows that view from a search box and a set of
 * radio options. Two serial ports carry AT commands. One dials the right-clicked number as a
 * landline call. The other dials it over a phone linked by Bluetooth, and also listens for caller
 * ID, putting the caller's number into the search box so the matching contact shows. A callto:
 * link passes the number to whatever program handles that scheme. When InitializeComponent assigns
 * a control to one of the properties, that property's setter wires the control's events; Load then
 * sets both port names from their boxes and fills the table that all later searches filter through
 * the shared view.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Linq;
using System.Runtime.CompilerServices;

namespace OutlookBtCall
{
    [DesignerGenerated()]
    public partial class Start : Form
    {
        /// <summary>
        /// Container that owns the timer, both serial ports and the context menu, as
        /// InitializeComponent passes it to their constructors; Dispose frees them through it.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// The attribute ties each underscored field to the property of the same name.
        /// InitializeComponent assigns controls through the properties, whose setters move event
        /// handlers, and not through the fields.
        /// </summary>
        [AccessedThroughProperty("GroupBox1")]
        private GroupBox _GroupBox1;
        [AccessedThroughProperty("DataGridView1")]
        private DataGridView _DataGridView1;
        [AccessedThroughProperty("StatusStrip1")]
        private StatusStrip _StatusStrip1;
        [AccessedThroughProperty("ToolStripStatusLabel1")]
        private ToolStripStatusLabel _ToolStripStatusLabel1;
        [AccessedThroughProperty("ToolStripProgressBar1")]
        private ToolStripProgressBar _ToolStripProgressBar1;
        [AccessedThroughProperty("ButtonBtKtoDzwoni")]
        private Button _ButtonBtKtoDzwoni;
        [AccessedThroughProperty("RadioButtonSzukajNazwiskoImie")]
        private RadioButton _RadioButtonSzukajNazwiskoImie;
        [AccessedThroughProperty("TextBoxSzukaj")]
        private TextBox _TextBoxSzukaj;
        [AccessedThroughProperty("RadioButtonSzukajEmail")]
        private RadioButton _RadioButtonSzukajEmail;
        [AccessedThroughProperty("RadioButtonSzukajTelefon")]
        private RadioButton _RadioButtonSzukajTelefon;
        [AccessedThroughProperty("RadioButtonSzukajFirma")]
        private RadioButton _RadioButtonSzukajFirma;
        [AccessedThroughProperty("RadioButtonWszystkie")]
        private RadioButton _RadioButtonWszystkie;
        [AccessedThroughProperty("TimerCzytajRS")]
        private System.Windows.Forms.Timer _TimerCzytajRS;
        [AccessedThroughProperty("SerialPortBT")]
        private SerialPort _SerialPortBT;
        [AccessedThroughProperty("ContextMenuStripZadzwon")]
        private ContextMenuStrip _ContextMenuStripZadzwon;
        [AccessedThroughProperty("ToolStripMenuItemStacjonarny")]
        private ToolStripMenuItem _ToolStripMenuItemStacjonarny;
        [AccessedThroughProperty("ToolStripMenuItemKomorka")]
        private ToolStripMenuItem _ToolStripMenuItemKomorka;
        [AccessedThroughProperty("ToolStripMenuItemSkype")]
        private ToolStripMenuItem _ToolStripMenuItemSkype;
        [AccessedThroughProperty("GroupBox2")]
        private GroupBox _GroupBox2;
        [AccessedThroughProperty("TextBoxPortTel")]
        private TextBox _TextBoxPortTel;
        [AccessedThroughProperty("TextBoxPortGsm")]
        private TextBox _TextBoxPortGsm;
        [AccessedThroughProperty("SerialPortTel")]
        private SerialPort _SerialPortTel;
        [AccessedThroughProperty("Imie")]
        private DataGridViewTextBoxColumn _Imie;
        [AccessedThroughProperty("Nazwisko")]
        private DataGridViewTextBoxColumn _Nazwisko;
        [AccessedThroughProperty("Firma")]
        private DataGridViewTextBoxColumn _Firma;
        [AccessedThroughProperty("Email")]
        private DataGridViewTextBoxColumn _Email;
        [AccessedThroughProperty("Telefon")]
        private DataGridViewTextBoxColumn _Telefon;
        [AccessedThroughProperty("Gsm")]
        private DataGridViewTextBoxColumn _Gsm;
        [AccessedThroughProperty("Label1")]
        private Label _Label1;
        [AccessedThroughProperty("LabelTelefon")]
        private Label _LabelTelefon;
        /// <summary>
        /// Holds the one table, "Kontakty", which LoadAll fills. Its six column names equal the
        /// grid columns' DataPropertyName values, and that is how the grid maps table columns to
        /// its own.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// View over the contacts table that the grid is bound to. Searching changes only its
        /// RowFilter, so rows stay loaded and no search reads Outlook again.
        /// </summary>
        private DataView dw;

        /// <summary>
        /// Load is attached first, and ds and dw exist before InitializeComponent assigns the
        /// controls whose handlers use them.
        /// </summary>
        public Start()
        {
            Load += new EventHandler(this.Start_Load);
            ds = new DataSet();
            dw = new DataView();
            InitializeComponent();
        }

        /// <summary>
        /// Disposing the container frees the timer, ports and menu it owns; base.Dispose sits in
        /// finally so the form is disposed even if freeing a component throws.
        /// </summary>
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        /// <summary>
        /// Builds the layout. Grid columns are read-only and bound by DataPropertyName; only the
        /// Telefon and Gsm columns carry the dialing context menu; the name/first-name search
        /// option starts checked. Both ports get a 1000 ms ReadTimeout, which sets the length of
        /// each caller-ID listening pass. The Bluetooth port box text "6" agrees with
        /// SerialPortBT's COM6, but SerialPortTel is named COM4 at the end while its box shows "2",
        /// which Start_Load settles.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.ButtonBtKtoDzwoni = new System.Windows.Forms.Button();
            this.RadioButtonSzukajNazwiskoImie = new System.Windows.Forms.RadioButton();
            this.TextBoxSzukaj = new System.Windows.Forms.TextBox();
            this.RadioButtonWszystkie = new System.Windows.Forms.RadioButton();
            this.RadioButtonSzukajEmail = new System.Windows.Forms.RadioButton();
            this.RadioButtonSzukajTelefon = new System.Windows.Forms.RadioButton();
            this.RadioButtonSzukajFirma = new System.Windows.Forms.RadioButton();
            this.DataGridView1 = new System.Windows.Forms.DataGridView();
            this.StatusStrip1 = new System.Windows.Forms.StatusStrip();
            this.ToolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ToolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.TimerCzytajRS = new System.Windows.Forms.Timer(this.components);
            this.SerialPortBT = new System.IO.Ports.SerialPort(this.components);
            this.ContextMenuStripZadzwon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemStacjonarny = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemKomorka = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemSkype = new System.Windows.Forms.ToolStripMenuItem();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.TextBoxPortGsm = new System.Windows.Forms.TextBox();
            this.TextBoxPortTel = new System.Windows.Forms.TextBox();
            this.SerialPortTel = new System.IO.Ports.SerialPort(this.components);
            this.Imie = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Nazwisko = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Firma = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Email = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Telefon = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Gsm = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LabelTelefon = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.GroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.DataGridView1).BeginInit();
            this.StatusStrip1.SuspendLayout();
            this.ContextMenuStripZadzwon.SuspendLayout();
            this.GroupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox1
            // 
            this.GroupBox1.Controls.Add(this.ButtonBtKtoDzwoni);
            this.GroupBox1.Controls.Add(this.RadioButtonSzukajNazwiskoImie);
            this.GroupBox1.Controls.Add(this.TextBoxSzukaj);
            this.GroupBox1.Controls.Add(this.RadioButtonWszystkie);
            this.GroupBox1.Controls.Add(this.RadioButtonSzukajEmail);
            this.GroupBox1.Controls.Add(this.RadioButtonSzukajTelefon);
            this.GroupBox1.Controls.Add(this.RadioButtonSzukajFirma);
            this.GroupBox1.Location = new System.Drawing.Point(13, 13);
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.Size = new System.Drawing.Size(179, 270);
            this.GroupBox1.TabIndex = 0;
            this.GroupBox1.TabStop = false;
            this.GroupBox1.Text = "Opcje";
            // 
            // ButtonBtKtoDzwoni
            // 
            this.ButtonBtKtoDzwoni.Location = new System.Drawing.Point(6, 241);
            this.ButtonBtKtoDzwoni.Name = "ButtonBtKtoDzwoni";
            this.ButtonBtKtoDzwoni.Size = new System.Drawing.Size(164, 23);
            this.ButtonBtKtoDzwoni.TabIndex = 11;
            this.ButtonBtKtoDzwoni.Text = "Bluetooth Kto dzwoni?";
            this.ButtonBtKtoDzwoni.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSzukajNazwiskoImie
            // 
            this.RadioButtonSzukajNazwiskoImie.AutoSize = true;
            this.RadioButtonSzukajNazwiskoImie.Checked = true;
            this.RadioButtonSzukajNazwiskoImie.Location = new System.Drawing.Point(18, 48);
            this.RadioButtonSzukajNazwiskoImie.Name = "RadioButtonSzukajNazwiskoImie";
            this.RadioButtonSzukajNazwiskoImie.Size = new System.Drawing.Size(122, 17);
            this.RadioButtonSzukajNazwiskoImie.TabIndex = 10;
            this.RadioButtonSzukajNazwiskoImie.TabStop = true;
            this.RadioButtonSzukajNazwiskoImie.Text = "po nazwisku, imieniu";
            this.RadioButtonSzukajNazwiskoImie.UseVisualStyleBackColor = true;
            // 
            // TextBoxSzukaj
            // 
            this.TextBoxSzukaj.BackColor = System.Drawing.Color.Azure;
            this.TextBoxSzukaj.Location = new System.Drawing.Point(9, 19);
            this.TextBoxSzukaj.Name = "TextBoxSzukaj";
            this.TextBoxSzukaj.Size = new System.Drawing.Size(164, 20);
            this.TextBoxSzukaj.TabIndex = 6;
            // 
            // RadioButtonWszystkie
            // 
            this.RadioButtonWszystkie.AutoSize = true;
            this.RadioButtonWszystkie.Location = new System.Drawing.Point(18, 140);
            this.RadioButtonWszystkie.Name = "RadioButtonWszystkie";
            this.RadioButtonWszystkie.Size = new System.Drawing.Size(73, 17);
            this.RadioButtonWszystkie.TabIndex = 7;
            this.RadioButtonWszystkie.Text = "Wszystkie";
            this.RadioButtonWszystkie.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSzukajEmail
            // 
            this.RadioButtonSzukajEmail.AutoSize = true;
            this.RadioButtonSzukajEmail.Location = new System.Drawing.Point(18, 117);
            this.RadioButtonSzukajEmail.Name = "RadioButtonSzukajEmail";
            this.RadioButtonSzukajEmail.Size = new System.Drawing.Size(101, 17);
            this.RadioButtonSzukajEmail.TabIndex = 7;
            this.RadioButtonSzukajEmail.Text = "po adresie email";
            this.RadioButtonSzukajEmail.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSzukajTelefon
            // 
            this.RadioButtonSzukajTelefon.AutoSize = true;
            this.RadioButtonSzukajTelefon.Location = new System.Drawing.Point(18, 94);
            this.RadioButtonSzukajTelefon.Name = "RadioButtonSzukajTelefon";
            this.RadioButtonSzukajTelefon.Size = new System.Drawing.Size(121, 17);
            this.RadioButtonSzukajTelefon.TabIndex = 8;
            this.RadioButtonSzukajTelefon.Text = "po numerze telefonu";
            this.RadioButtonSzukajTelefon.UseVisualStyleBackColor = true;
            // 
            // RadioButtonSzukajFirma
            // 
            this.RadioButtonSzukajFirma.AutoSize = true;
            this.RadioButtonSzukajFirma.Location = new System.Drawing.Point(18, 71);
            this.RadioButtonSzukajFirma.Name = "RadioButtonSzukajFirma";
            this.RadioButtonSzukajFirma.Size = new System.Drawing.Size(97, 17);
            this.RadioButtonSzukajFirma.TabIndex = 9;
            this.RadioButtonSzukajFirma.Text = "po nazwie firmy";
            this.RadioButtonSzukajFirma.UseVisualStyleBackColor = true;
            // 
            // DataGridView1
            // 
            this.DataGridView1.AllowUserToAddRows = false;
            this.DataGridView1.AllowUserToDeleteRows = false;
            this.DataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.DataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Imie,
            this.Nazwisko,
            this.Firma,
            this.Email,
            this.Telefon,
            this.Gsm});
            this.DataGridView1.Location = new System.Drawing.Point(198, 13);
            this.DataGridView1.Name = "DataGridView1";
            this.DataGridView1.ReadOnly = true;
            this.DataGridView1.RowHeadersWidth = 30;
            this.DataGridView1.Size = new System.Drawing.Size(806, 328);
            this.DataGridView1.TabIndex = 1;
            // 
            // StatusStrip1
            // 
            this.StatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripStatusLabel1,
            this.ToolStripProgressBar1});
            this.StatusStrip1.Location = new System.Drawing.Point(0, 352);
            this.StatusStrip1.Name = "StatusStrip1";
            this.StatusStrip1.Size = new System.Drawing.Size(1016, 22);
            this.StatusStrip1.TabIndex = 2;
            this.StatusStrip1.Text = "StatusStrip1";
            // 
            // ToolStripStatusLabel1
            // 
            this.ToolStripStatusLabel1.AutoSize = false;
            this.ToolStripStatusLabel1.Name = "ToolStripStatusLabel1";
            this.ToolStripStatusLabel1.Size = new System.Drawing.Size(200, 17);
            this.ToolStripStatusLabel1.Text = "ToolStripStatusLabel1";
            // 
            // ToolStripProgressBar1
            // 
            this.ToolStripProgressBar1.Name = "ToolStripProgressBar1";
            this.ToolStripProgressBar1.Size = new System.Drawing.Size(800, 16);
            // 
            // TimerCzytajRS
            // 
            this.TimerCzytajRS.Enabled = true;
            this.TimerCzytajRS.Interval = 1000;
            // 
            // SerialPortBT
            // 
            this.SerialPortBT.PortName = "COM6";
            this.SerialPortBT.ReadTimeout = 1000;
            // 
            // ContextMenuStripZadzwon
            // 
            this.ContextMenuStripZadzwon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemStacjonarny,
            this.ToolStripMenuItemKomorka,
            this.ToolStripMenuItemSkype});
            this.ContextMenuStripZadzwon.Name = "ContextMenuStripZadzwon";
            this.ContextMenuStripZadzwon.Size = new System.Drawing.Size(144, 70);
            // 
            // ToolStripMenuItemStacjonarny
            // 
            this.ToolStripMenuItemStacjonarny.Name = "ToolStripMenuItemStacjonarny";
            this.ToolStripMenuItemStacjonarny.Size = new System.Drawing.Size(143, 22);
            this.ToolStripMenuItemStacjonarny.Text = "Stacjonarny";
            // 
            // ToolStripMenuItemKomorka
            // 
            this.ToolStripMenuItemKomorka.Name = "ToolStripMenuItemKomorka";
            this.ToolStripMenuItemKomorka.Size = new System.Drawing.Size(143, 22);
            this.ToolStripMenuItemKomorka.Text = "Komórka";
            // 
            // ToolStripMenuItemSkype
            // 
            this.ToolStripMenuItemSkype.Name = "ToolStripMenuItemSkype";
            this.ToolStripMenuItemSkype.Size = new System.Drawing.Size(143, 22);
            this.ToolStripMenuItemSkype.Text = "Skype";
            // 
            // GroupBox2
            // 
            this.GroupBox2.Controls.Add(this.Label1);
            this.GroupBox2.Controls.Add(this.LabelTelefon);
            this.GroupBox2.Controls.Add(this.TextBoxPortTel);
            this.GroupBox2.Controls.Add(this.TextBoxPortGsm);
            this.GroupBox2.Location = new System.Drawing.Point(13, 290);
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.Size = new System.Drawing.Size(179, 51);
            this.GroupBox2.TabIndex = 4;
            this.GroupBox2.TabStop = false;
            this.GroupBox2.Text = "Ustawienia portów";
            // 
            // TextBoxPortGsm
            // 
            this.TextBoxPortGsm.Location = new System.Drawing.Point(148, 19);
            this.TextBoxPortGsm.Name = "TextBoxPortGsm";
            this.TextBoxPortGsm.Size = new System.Drawing.Size(25, 20);
            this.TextBoxPortGsm.TabIndex = 13;
            this.TextBoxPortGsm.Text = "6";
            // 
            // TextBoxPortTel
            // 
            this.TextBoxPortTel.Location = new System.Drawing.Point(59, 19);
            this.TextBoxPortTel.Name = "TextBoxPortTel";
            this.TextBoxPortTel.Size = new System.Drawing.Size(25, 20);
            this.TextBoxPortTel.TabIndex = 13;
            this.TextBoxPortTel.Text = "2";
            // 
            // SerialPortTel
            // 
            this.SerialPortTel.PortName = "COM4";
            this.SerialPortTel.ReadTimeout = 1000;
            // 
            // Imie
            // 
            this.Imie.DataPropertyName = "Imie";
            this.Imie.HeaderText = "Imię";
            this.Imie.Name = "Imie";
            this.Imie.ReadOnly = true;
            // 
            // Nazwisko
            // 
            this.Nazwisko.DataPropertyName = "Nazwisko";
            this.Nazwisko.HeaderText = "Nazwisko";
            this.Nazwisko.Name = "Nazwisko";
            this.Nazwisko.ReadOnly = true;
            this.Nazwisko.Width = 150;
            // 
            // Firma
            // 
            this.Firma.DataPropertyName = "Firma";
            this.Firma.HeaderText = "Firma";
            this.Firma.Name = "Firma";
            this.Firma.ReadOnly = true;
            this.Firma.Width = 150;
            // 
            // Email
            // 
            this.Email.DataPropertyName = "Email";
            this.Email.HeaderText = "Email";
            this.Email.Name = "Email";
            this.Email.ReadOnly = true;
            this.Email.Width = 150;
            // 
            // Telefon
            // 
            this.Telefon.ContextMenuStrip = this.ContextMenuStripZadzwon;
            this.Telefon.DataPropertyName = "Telefon";
            this.Telefon.HeaderText = "Telefon";
            this.Telefon.Name = "Telefon";
            this.Telefon.ReadOnly = true;
            // 
            // Gsm
            // 
            this.Gsm.ContextMenuStrip = this.ContextMenuStripZadzwon;
            this.Gsm.DataPropertyName = "Gsm";
            this.Gsm.HeaderText = "Gsm";
            this.Gsm.Name = "Gsm";
            this.Gsm.ReadOnly = true;
            // 
            // LabelTelefon
            // 
            this.LabelTelefon.AutoSize = true;
            this.LabelTelefon.Location = new System.Drawing.Point(10, 22);
            this.LabelTelefon.Name = "LabelTelefon";
            this.LabelTelefon.Size = new System.Drawing.Size(43, 13);
            this.LabelTelefon.TabIndex = 14;
            this.LabelTelefon.Text = "Telefon";
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(90, 22);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(52, 13);
            this.Label1.TabIndex = 14;
            this.Label1.Text = "Bluetooth";
            // 
            // Start
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1016, 374);
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.StatusStrip1);
            this.Controls.Add(this.DataGridView1);
            this.Controls.Add(this.GroupBox1);
            this.Name = "Start";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Outlook Contact Bluetooth, Phone & Skype Caller";
            this.GroupBox1.ResumeLayout(false);
            this.GroupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.DataGridView1).EndInit();
            this.StatusStrip1.ResumeLayout(false);
            this.StatusStrip1.PerformLayout();
            this.ContextMenuStripZadzwon.ResumeLayout(false);
            this.GroupBox2.ResumeLayout(false);
            this.GroupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal virtual GroupBox GroupBox1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _GroupBox1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        internal virtual DataGridView DataGridView1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _DataGridView1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // A new delegate to the same method on this form equals the one added before, so
                // -= removes the old subscription. The handler thus moves from the old grid to the
                // new one, and assigning null only detaches it. Synchronized makes the setter hold
                // a lock on the form while it swaps.
                DataGridViewCellMouseEventHandler value_ = new DataGridViewCellMouseEventHandler(DataGridView1_CellMouseDown);
                if (_DataGridView1 != null)
                    _DataGridView1.CellMouseDown -= value_;
                _DataGridView1 = value;
                if (_DataGridView1 != null)
                    _DataGridView1.CellMouseDown += value_;
            }
        }

        internal virtual StatusStrip StatusStrip1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _StatusStrip1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _StatusStrip1 = value;
            }
        }

        internal virtual ToolStripStatusLabel ToolStripStatusLabel1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ToolStripStatusLabel1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripStatusLabel1 = value;
            }
        }

        internal virtual ToolStripProgressBar ToolStripProgressBar1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ToolStripProgressBar1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ToolStripProgressBar1 = value;
            }
        }

        internal virtual Button ButtonBtKtoDzwoni
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ButtonBtKtoDzwoni;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same pattern as the grid property: Click is moved to ButtonBtKtoDzwoni_Click
                // whenever the button is replaced. The setters without a handler only store the
                // value.
                EventHandler value_ = new EventHandler(ButtonBtKtoDzwoni_Click);
                if (_ButtonBtKtoDzwoni != null)
                    _ButtonBtKtoDzwoni.Click -= value_;
                _ButtonBtKtoDzwoni = value;
                if (_ButtonBtKtoDzwoni != null)
                    _ButtonBtKtoDzwoni.Click += value_;
            }
        }

        internal virtual RadioButton RadioButtonSzukajNazwiskoImie
        {
            [DebuggerNonUserCode()]
            get
            {
                return _RadioButtonSzukajNazwiskoImie;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(RadioButtonSzukajNazwiskoImie_Click);
                if (_RadioButtonSzukajNazwiskoImie != null)
                    _RadioButtonSzukajNazwiskoImie.Click -= value_;
                _RadioButtonSzukajNazwiskoImie = value;
                if (_RadioButtonSzukajNazwiskoImie != null)
                    _RadioButtonSzukajNazwiskoImie.Click += value_;
            }
        }

        internal virtual TextBox TextBoxSzukaj
        {
            [DebuggerNonUserCode()]
            get
            {
                return _TextBoxSzukaj;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // TextChanged runs Szukaj also when code sets Text, as the caller-ID listener and
                // the Wszystkie option do.
                EventHandler value_ = new EventHandler(TextBoxSzukaj_TextChanged);
                if (_TextBoxSzukaj != null)
                    _TextBoxSzukaj.TextChanged -= value_;
                _TextBoxSzukaj = value;
                if (_TextBoxSzukaj != null)
                    _TextBoxSzukaj.TextChanged += value_;
            }
        }

        internal virtual RadioButton RadioButtonSzukajEmail
        {
            [DebuggerNonUserCode()]
            get
            {
                return _RadioButtonSzukajEmail;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(RadioButtonSzukajEmail_Click);
                if (_RadioButtonSzukajEmail != null)
                    _RadioButtonSzukajEmail.Click -= value_;
                _RadioButtonSzukajEmail = value;
                if (_RadioButtonSzukajEmail != null)
                    _RadioButtonSzukajEmail.Click += value_;
            }
        }

        internal virtual RadioButton RadioButtonSzukajTelefon
        {
            [DebuggerNonUserCode()]
            get
            {
                return _RadioButtonSzukajTelefon;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(RadioButtonSzukajTelefon_Click);
                if (_RadioButtonSzukajTelefon != null)
                    _RadioButtonSzukajTelefon.Click -= value_;
                _RadioButtonSzukajTelefon = value;
                if (_RadioButtonSzukajTelefon != null)
                    _RadioButtonSzukajTelefon.Click += value_;
            }
        }

        internal virtual RadioButton RadioButtonSzukajFirma
        {
            [DebuggerNonUserCode()]
            get
            {
                return _RadioButtonSzukajFirma;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(RadioButtonSzukajFirma_Click);
                if (_RadioButtonSzukajFirma != null)
                    _RadioButtonSzukajFirma.Click -= value_;
                _RadioButtonSzukajFirma = value;
                if (_RadioButtonSzukajFirma != null)
                    _RadioButtonSzukajFirma.Click += value_;
            }
        }

        internal virtual RadioButton RadioButtonWszystkie
        {
            [DebuggerNonUserCode()]
            get
            {
                return _RadioButtonWszystkie;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(RadioButtonWszystkie_Click);
                if (_RadioButtonWszystkie != null)
                    _RadioButtonWszystkie.Click -= value_;
                _RadioButtonWszystkie = value;
                if (_RadioButtonWszystkie != null)
                    _RadioButtonWszystkie.Click += value_;
            }
        }

        internal virtual System.Windows.Forms.Timer TimerCzytajRS
        {
            [DebuggerNonUserCode()]
            get
            {
                return _TimerCzytajRS;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _TimerCzytajRS = value;
            }
        }

        internal virtual SerialPort SerialPortBT
        {
            [DebuggerNonUserCode()]
            get
            {
                return _SerialPortBT;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SerialPortBT = value;
            }
        }

        internal virtual ContextMenuStrip ContextMenuStripZadzwon
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ContextMenuStripZadzwon;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ContextMenuStripZadzwon = value;
            }
        }

        internal virtual ToolStripMenuItem ToolStripMenuItemStacjonarny
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ToolStripMenuItemStacjonarny;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(ToolStripMenuItemStacjonarny_Click);
                if (_ToolStripMenuItemStacjonarny != null)
                    _ToolStripMenuItemStacjonarny.Click -= value_;
                _ToolStripMenuItemStacjonarny = value;
                if (_ToolStripMenuItemStacjonarny != null)
                    _ToolStripMenuItemStacjonarny.Click += value_;
            }
        }

        internal virtual ToolStripMenuItem ToolStripMenuItemKomorka
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ToolStripMenuItemKomorka;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(ToolStripMenuItemKomorka_Click);
                if (_ToolStripMenuItemKomorka != null)
                    _ToolStripMenuItemKomorka.Click -= value_;
                _ToolStripMenuItemKomorka = value;
                if (_ToolStripMenuItemKomorka != null)
                    _ToolStripMenuItemKomorka.Click += value_;
            }
        }

        internal virtual ToolStripMenuItem ToolStripMenuItemSkype
        {
            [DebuggerNonUserCode()]
            get
            {
                return _ToolStripMenuItemSkype;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(ToolStripMenuItemSkype_Click);
                if (_ToolStripMenuItemSkype != null)
                    _ToolStripMenuItemSkype.Click -= value_;
                _ToolStripMenuItemSkype = value;
                if (_ToolStripMenuItemSkype != null)
                    _ToolStripMenuItemSkype.Click += value_;
            }
        }

        internal virtual GroupBox GroupBox2
        {
            [DebuggerNonUserCode()]
            get
            {
                return _GroupBox2;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        internal virtual TextBox TextBoxPortTel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _TextBoxPortTel;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Each edit of this box renames the landline port right away through
                // TextBoxPortTel_TextChanged.
                EventHandler value_ = new EventHandler(TextBoxPortTel_TextChanged);
                if (_TextBoxPortTel != null)
                    _TextBoxPortTel.TextChanged -= value_;
                _TextBoxPortTel = value;
                if (_TextBoxPortTel != null)
                    _TextBoxPortTel.TextChanged += value_;
            }
        }

        internal virtual TextBox TextBoxPortGsm
        {
            [DebuggerNonUserCode()]
            get
            {
                return _TextBoxPortGsm;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_ = new EventHandler(TextBoxPortGsm_TextChanged);
                if (_TextBoxPortGsm != null)
                    _TextBoxPortGsm.TextChanged -= value_;
                _TextBoxPortGsm = value;
                if (_TextBoxPortGsm != null)
                    _TextBoxPortGsm.TextChanged += value_;
            }
        }

        internal virtual SerialPort SerialPortTel
        {
            [DebuggerNonUserCode()]
            get
            {
                return _SerialPortTel;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _SerialPortTel = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Imie
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Imie;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Imie = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Nazwisko
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Nazwisko;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Nazwisko = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Firma
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Firma;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Firma = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Email
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Email;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Email = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Telefon
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Telefon;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Telefon = value;
            }
        }

        internal virtual DataGridViewTextBoxColumn Gsm
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Gsm;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Gsm = value;
            }
        }

        internal virtual Label Label1
        {
            [DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        internal virtual Label LabelTelefon
        {
            [DebuggerNonUserCode()]
            get
            {
                return _LabelTelefon;
            }

            [DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LabelTelefon = value;
            }
        }

        /// <summary>
        /// Runs after InitializeComponent, so it reads the port boxes as the designer left them and
        /// then loads the contacts.
        /// </summary>
        private void Start_Load(object sender, EventArgs e)
        {
            // Conversion.Val reads the leading number of the text, so "2" gives "COM2" and a box
            // holding "abc" gives "COM0". This overrides the COM4 set by the designer.
            SerialPortTel.PortName = "COM" + Conversions.ToString(Conversion.Val(TextBoxPortTel.Text));
            SerialPortBT.PortName = "COM" + Conversions.ToString(Conversion.Val(TextBoxPortGsm.Text));
            LoadAll();
        }
        /// <summary>
        /// Builds the six-column table, logs on to Outlook, copies each contact into a row, binds
        /// the grid, shows the count and sorts by surname. It is meant to run once: a second call
        /// would hit Tables.Add with a name already in the set, which DataTableCollection rejects.
        /// </summary>
        private void LoadAll()
        {
            // The later lookups use "kontakty" in lower case; the DataSet finds "Kontakty" because
            // a name lookup with no exact match falls back to a case-insensitive one.
            ds.Tables.Add("Kontakty");
            ds.Tables["kontakty"].Columns.Add("Imie");
            ds.Tables["kontakty"].Columns.Add("Nazwisko");
            ds.Tables["kontakty"].Columns.Add("Firma");
            ds.Tables["kontakty"].Columns.Add("Email");
            ds.Tables["kontakty"].Columns.Add("Telefon");
            ds.Tables["kontakty"].Columns.Add("Gsm");
            Microsoft.Office.Interop.Outlook.MAPIFolder catalog;
            Microsoft.Office.Interop.Outlook.Application app = new Microsoft.Office.Interop.Outlook.Application();
            Microsoft.Office.Interop.Outlook.Items contacts;
            Microsoft.Office.Interop.Outlook.ContactItem item;
            // The MAPI namespace is logged on with the profile named "Outlook", no password, no
            // dialog and a new session.
            Microsoft.Office.Interop.Outlook._NameSpace Session = app.GetNamespace("mapi");
            // Logowanie bez potwierdzenia
            Session.Logon("Outlook", System.Reflection.Missing.Value, false, true);
            // Only the default Contacts folder is read; its subfolders are not visited.
            catalog = Session.GetDefaultFolder(Microsoft.Office.Interop.Outlook.OlDefaultFolders.olFolderContacts);
            contacts = catalog.Items;

            // Setup and expand the progress bar
            ToolStripProgressBar1.Minimum = 0;
            // The bar counts every item in the folder, contacts or not, so after the loop it
            // stands at Maximum.
            ToolStripProgressBar1.Maximum = contacts.Count;
            // Outlook's Items collection is indexed from 1, so the loop runs from 1 to Count
            // inclusive.
            for (int i = 1; i <= contacts.Count; i++)
            {
                // Items of other types fail the cast and give null; they move the bar but add no
                // row.
                item = contacts[i] as Microsoft.Office.Interop.Outlook.ContactItem;
                ToolStripProgressBar1.Value = i;
                if (item == null)
                    continue;
                // Spaces are removed from both phone numbers, so "12 345 67" is stored as
                // "1234567" and a number typed or received without spaces can match it.
                ds.Tables["kontakty"].Rows.Add(item.FirstName, item.LastName, item.CompanyName, item.Email1Address, Strings.Replace(item.BusinessTelephoneNumber, " ", ""), Strings.Replace(item.MobileTelephoneNumber, " ", ""));
                // The view and the grid binding are set on each added row; the first time binds
                // the grid and later passes set the same table again. The Sort after the loop
                // orders the bound view by Nazwisko, and that order stays while RowFilter changes.
                dw.Table = ds.Tables["kontakty"];
                DataGridView1.DataSource = dw;
            }
            // The count is of the contacts loaded, without the skipped non-contact items.
            ToolStripStatusLabel1.Text = "Liczba kontaktów: " + Conversions.ToString(ds.Tables["kontakty"].Rows.Count);
            // Gotowe
            DataGridView1.Sort(DataGridView1.Columns["Nazwisko"], System.ComponentModel.ListSortDirection.Ascending);
            // Wyloguj się
            Session.Logoff();
            // Clear the memory
            app = null;
            Session = null;
            contacts = null;
            item = null;
        }
       
        /// <summary>
        /// Typing and clicking one of the four search options each rerun Szukaj, so the filter
        /// follows both the text and the chosen field.
        /// </summary>
        private void TextBoxSzukaj_TextChanged(object sender, EventArgs e)
        {
            Szukaj();
        }
        private void RadioButtonSzukajNazwiskoImie_Click(object sender, EventArgs e)
        {
            Szukaj();
        }
        private void RadioButtonSzukajFirma_Click(object sender, EventArgs e)
        {
            Szukaj();
        }
        private void RadioButtonSzukajTelefon_Click(object sender, EventArgs e)
        {
            Szukaj();
        }
        private void RadioButtonSzukajEmail_Click(object sender, EventArgs e)
        {
            Szukaj();
        }
        /// <summary>
        /// Rebuilds dw.RowFilter from the search text and the checked option. With "ab" and the
        /// name option, the filter is "Nazwisko LIKE '*ab*' OR Imie LIKE '*ab*'", which matches
        /// anywhere in either field. DataTable comparisons ignore case by default. When Wszystkie
        /// is checked, no branch matches and the filter is left as it was.
        /// </summary>
        private void Szukaj()
        {
            // The text is escaped first, so the user's characters are matched literally inside the
            // quoted LIKE pattern.
            string szukany = ZabezpieczFiltr(TextBoxSzukaj.Text);
            if (RadioButtonSzukajNazwiskoImie.Checked)
                dw.RowFilter = "Nazwisko LIKE '*" + szukany + "*' OR Imie LIKE '*" + szukany + "*'";
            else if (RadioButtonSzukajFirma.Checked)
                dw.RowFilter = "Firma LIKE '*" + szukany + "*'";
            else if (RadioButtonSzukajTelefon.Checked)
                dw.RowFilter = "Telefon LIKE '*" + szukany + "*' OR Gsm LIKE '*" + szukany + "*'";
            else if (RadioButtonSzukajEmail.Checked)
                dw.RowFilter = "Email LIKE '*" + szukany + "*'";
            // The bar shows how many rows pass the filter. This cannot exceed Maximum, because the
            // table holds at most one row per folder item.
            ToolStripProgressBar1.Value = dw.Count;
        }
        /// <summary>
        /// Escapes text for a DataView LIKE pattern. "50%" becomes "50[%]", "a*b" becomes "a[*]b",
        /// and "O'Neil" becomes "O''Neil", so the quote cannot end the string literal. Null is
        /// treated as empty and gives "".
        /// </summary>
        private static string ZabezpieczFiltr(string tekst)
        {
            StringBuilder wynik = new StringBuilder();
            foreach (char znak in tekst ?? "")
            {
                // Wildcards and brackets are wrapped in brackets, which the expression syntax
                // reads as a literal character. A quote is doubled instead, since brackets do not
                // escape it.
                if (znak == '*' || znak == '%' || znak == '[' || znak == ']')
                    wynik.Append('[').Append(znak).Append(']');
                else if (znak == '\'')
                    wynik.Append("''");
                else
                    wynik.Append(znak);
            }
            return wynik.ToString();
        }
        /// <summary>
        /// Clearing the text fires TextChanged and Szukaj, but with Wszystkie checked Szukaj keeps
        /// the old filter, so the filter is emptied after that to show all rows.
        /// </summary>
        private void RadioButtonWszystkie_Click(object sender, EventArgs e)
        {
            TextBoxSzukaj.Text = "";
            dw.RowFilter = "";
        }

        /// <summary>
        /// Listens about 15 seconds for caller ID on the Bluetooth port. It opens the port, turns
        /// on caller-line reporting, and reads a line per pass until a +CLIP: line arrives. It then
        /// puts the number into the search box, whose handler filters the phone columns.
        /// </summary>
        private async void ButtonBtKtoDzwoni_Click(object sender, EventArgs e)
        {
            // wsk0 and wsk1 are 1-based positions in the received line, as InStr and Mid use them;
            // wsk3 is the length between them.
            int wsk0, wsk1, wsk3;
            string numerTel, odbiorcy;
            int sekundy;

            try
            {
                // The button is disabled for the whole listening window, so a second click cannot
                // try to open a port that is already open, and so is the Bluetooth port box, as
                // the port's name can't change while it is open.
                ButtonBtKtoDzwoni.Enabled = false;
                TextBoxPortGsm.Enabled = false;
                // The phone-number option is checked so the received number is searched in Telefon
                // and Gsm. Setting Checked from code raises no Click, so no search runs yet.
                RadioButtonSzukajTelefon.Checked = true;
                TimerCzytajRS.Start();
                // Open the serial port
                SerialPortBT.Open();
                // Wait
                Thread.Sleep(500);
                // Send the command
                SerialPortBT.WriteLine("AT+CLIP=1" + '\r');
                // Wait
                Thread.Sleep(500);
                // After AT+CLIP=1 the phone reports a ring as a +CLIP: line. odbiorcy starts
                // empty, so a first read that times out finds nothing.
                odbiorcy = "";
                // sekundy counts passes from 1; the loop ends once it passes 15, or right after a
                // number is found.
                sekundy = 1;
                // Each pass waits up to ReadTimeout (1000 ms) in ReadLine plus 10 ms, so the 15
                // passes give about a 15-second listening window. The button shows the passes
                // left. ReadLine waits off the UI thread, so the window keeps responding.
                do
                {
                    Thread.Sleep(10);
                    // A read that times out throws, and the throw is swallowed so the loop goes
                    // on. odbiorcy then keeps its last line, which cannot be a +CLIP line, since a
                    // match ends the loop.
                    try
                    {
                        odbiorcy = await Task.Run(() => SerialPortBT.ReadLine());
                    }
                    catch (Exception)
                    {
                    }
                    // InStr returns 0 when the text is missing, so only a line containing "+CLIP:"
                    // enters here.
                    if (Strings.InStr(odbiorcy, "+CLIP:") != 0)
                    {
                        // The number is expected to start three characters after the first colon,
                        // past a space and an opening quote. With +CLIP: "123456789",129 the colon
                        // is at 6, so wsk0 is 9.
                        wsk0 = Strings.InStr(odbiorcy, ":") + 3;
                        // The closing quote is searched from wsk0 on; in the example it is at 18,
                        // so wsk3 is 9 and Mid returns "123456789". A line with no closing quote
                        // gives a negative length, which Mid rejects, and the outer catch shows
                        // the Bluetooth error.
                        wsk1 = Strings.InStr(wsk0, odbiorcy, "\"");
                        wsk3 = wsk1 - wsk0;
                        numerTel = Strings.Mid(odbiorcy, wsk0, wsk3);
                        // A number of two characters or fewer, such as the empty "" of a withheld
                        // number, is shown as "Brak numeru" and becomes the search text.
                        if (Strings.Len(numerTel) <= 2)
                        {
                            numerTel = "Brak numeru";
                        }

                        // Setting 15 makes the increment below reach 16, ending the loop after
                        // this pass.
                        sekundy = 15;
                        // This triggers Szukaj through TextChanged, filtering Telefon and Gsm for
                        // the number.
                        TextBoxSzukaj.Text = numerTel;
                        // The port is closed here; finally checks IsOpen, so it does not close
                        // again.
                        SerialPortBT.Close();
                        TimerCzytajRS.Stop();
                    }

                    // The button shows passes left: 14 after the first pass, 0 after the fifteenth
                    // or after a match. finally then restores the plain text.
                    ButtonBtKtoDzwoni.Text = "Bluetooth Kto dzwoni? " + Conversions.ToString(15 - sekundy);
                    sekundy = sekundy + 1;
                }
                while (sekundy <= 15);
            }
            catch (Exception)
            {
                // Any failure, such as a missing or busy COM port, shows this message.
                Interaction.MsgBox("Błąd bluetooth", MsgBoxStyle.Information);
            }
            finally
            {
                // The port is still open when 15 passes end with no +CLIP line, or after a
                // failure. It is closed and the button enabled again with its own text, so the
                // user can try again.
                if (SerialPortBT.IsOpen)
                    SerialPortBT.Close();

                ButtonBtKtoDzwoni.Enabled = true;
                TextBoxPortGsm.Enabled = true;
                ButtonBtKtoDzwoni.Text = "Bluetooth Kto dzwoni?";
            }
        }

        /// <summary>
        /// Keeps digits and the characters + * # and comma, dropping everything else, so "+48 (12)
        /// 345-67" becomes "+481234567". Null gives an empty string.
        /// </summary>
        private static string NumerDoWybrania(string numer)
        {
            return new string((numer ?? "").Where(znak => char.IsDigit(znak) || "+*#,".IndexOf(znak) >= 0).ToArray());
        }

        /// <summary>
        /// Header cells report index -1, so only data cells become current.
        /// </summary>
        private void DataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A right-click makes the clicked cell current, so the context menu dials its number.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && e.ColumnIndex >= 0)
                DataGridView1.CurrentCell = DataGridView1[e.ColumnIndex, e.RowIndex];
        }

        /// <summary>
        /// Dials the current cell's number through the landline port. The menu item chooses the
        /// port and the right-clicked cell chooses the number, so a Gsm cell can be dialed here
        /// too. The trailing semicolon in ATD asks for a voice call. WriteLine adds the port's
        /// NewLine after the carriage return.
        /// </summary>
        private void ToolStripMenuItemStacjonarny_Click(object sender, EventArgs e)
        {
            try
            {
                // Open the serial port
                SerialPortTel.Open();
                // Wait
                Thread.Sleep(1000);
                // Send the command
                SerialPortTel.WriteLine("ATDT " + NumerDoWybrania(DataGridView1.CurrentCell.Value.ToString()) + ";" + '\r');
                // Wait
                Thread.Sleep(1000);
                // The second pause keeps the port open while the modem takes the command. The
                // handler has no await, so the port is never open while other UI events run.
                SerialPortTel.Close();
            }
            catch (Exception)
            {
                // Any failure, such as a busy port or no current cell, shows this message. The
                // port is closed if Open succeeded.
                Interaction.MsgBox("Błąd wybierania", MsgBoxStyle.Information, "Link");
                if (SerialPortTel.IsOpen)
                    SerialPortTel.Close();
            }
        }

        /// <summary>
        /// Same dialing as the landline item, over the Bluetooth port. While caller ID listens that
        /// port is already open, so Open throws and the catch below runs.
        /// </summary>
        private void ToolStripMenuItemKomorka_Click(object sender, EventArgs e)
        {
            try
            {
                // Open the serial port
                SerialPortBT.Open();
                // Wait
                Thread.Sleep(1000);
                // Send the command
                SerialPortBT.WriteLine("ATDT " + NumerDoWybrania(DataGridView1.CurrentCell.Value.ToString()) + ";" + '\r');
                // Wait
                Thread.Sleep(1000);
                SerialPortBT.Close();
            }
            catch (Exception)
            {
                Interaction.MsgBox("Błąd wybierania", MsgBoxStyle.Information, "Link");
                // While caller ID listens, the port is its own and stays open.
                if (SerialPortBT.IsOpen && ButtonBtKtoDzwoni.Enabled)
                    SerialPortBT.Close();
            }
        }

        /// <summary>
        /// The cell text goes into the link as stored, without NumerDoWybrania, so only the spaces
        /// removed at load are gone. Any failure to start the link shows the dialing error.
        /// </summary>
        private void ToolStripMenuItemSkype_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("callto:" + DataGridView1.CurrentCell.Value.ToString());
            }
            catch (Exception)
            {
                Interaction.MsgBox("Błąd wybierania", MsgBoxStyle.Information, "Link");
            }
        }

        /// <summary>
        /// The landline port is open only inside its synchronous dialing handler, so no edit can
        /// rename it while it is open. An empty box gives Val 0 and "COM0".
        /// </summary>
        private void TextBoxPortTel_TextChanged(object sender, EventArgs e)
        {
            SerialPortTel.PortName = "COM" + Conversions.ToString(Conversion.Val(TextBoxPortTel.Text));
        }

        /// <summary>
        /// Renames the Bluetooth port. The caller-ID handler disables this box while it holds the
        /// port open.
        /// </summary>
        private void TextBoxPortGsm_TextChanged(object sender, EventArgs e)
        {
            SerialPortBT.PortName = "COM" + Conversions.ToString(Conversion.Val(TextBoxPortGsm.Text));
        }
    }
}
