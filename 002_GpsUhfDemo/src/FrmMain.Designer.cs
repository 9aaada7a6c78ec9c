namespace GpsUhfDemo
{
    partial class FrmMain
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.pageGPS = new System.Windows.Forms.TabPage();
            this.lblLast = new System.Windows.Forms.Label();
            this.labelSecond = new System.Windows.Forms.Label();
            this.textBoxSpend = new System.Windows.Forms.TextBox();
            this.labelSpend = new System.Windows.Forms.Label();
            this.textBoxAccess = new System.Windows.Forms.TextBox();
            this.textBoxBeginTime = new System.Windows.Forms.TextBox();
            this.labelBegin = new System.Windows.Forms.Label();
            this.labelDate = new System.Windows.Forms.Label();
            this.labelLa = new System.Windows.Forms.Label();
            this.textBoxAll = new System.Windows.Forms.TextBox();
            this.textBoxsatellite = new System.Windows.Forms.TextBox();
            this.labelUsed = new System.Windows.Forms.Label();
            this.labelCurr = new System.Windows.Forms.Label();
            this.textBoxDate = new System.Windows.Forms.TextBox();
            this.textBoxTime = new System.Windows.Forms.TextBox();
            this.labelTime = new System.Windows.Forms.Label();
            this.textBoxLo = new System.Windows.Forms.TextBox();
            this.textBoxLa = new System.Windows.Forms.TextBox();
            this.btnStopGPS = new System.Windows.Forms.Button();
            this.btnGet = new System.Windows.Forms.Button();
            this.labelLo = new System.Windows.Forms.Label();
            this.labelAll = new System.Windows.Forms.Label();
            this.labelAccess = new System.Windows.Forms.Label();
            this.pageUHF = new System.Windows.Forms.TabPage();
            this.btnStopUHF = new System.Windows.Forms.Button();
            this.statusBar1 = new System.Windows.Forms.Label();
            this.progressBarEx1 = new DorvaTor.ControlLib.BasicControl.ProgressBarEx();
            this.btnClear = new System.Windows.Forms.Button();
            this.btnRead = new System.Windows.Forms.Button();
            this.chkFlagAnti = new System.Windows.Forms.CheckBox();
            this.cbxQ = new System.Windows.Forms.ComboBox();
            this.lblQ = new System.Windows.Forms.Label();
            this.listViewRecords = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.timer1 = new System.Windows.Forms.Timer();
            this.timerTcp = new System.Windows.Forms.Timer();
            this.timerShowData = new System.Windows.Forms.Timer();
            this.tabControl1.SuspendLayout();
            this.pageGPS.SuspendLayout();
            this.pageUHF.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.pageGPS);
            this.tabControl1.Controls.Add(this.pageUHF);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(238, 295);
            this.tabControl1.TabIndex = 0;
            // 
            // pageGPS
            // 
            this.pageGPS.Controls.Add(this.lblLast);
            this.pageGPS.Controls.Add(this.labelSecond);
            this.pageGPS.Controls.Add(this.textBoxSpend);
            this.pageGPS.Controls.Add(this.labelSpend);
            this.pageGPS.Controls.Add(this.textBoxAccess);
            this.pageGPS.Controls.Add(this.textBoxBeginTime);
            this.pageGPS.Controls.Add(this.labelBegin);
            this.pageGPS.Controls.Add(this.labelDate);
            this.pageGPS.Controls.Add(this.labelLa);
            this.pageGPS.Controls.Add(this.textBoxAll);
            this.pageGPS.Controls.Add(this.textBoxsatellite);
            this.pageGPS.Controls.Add(this.labelUsed);
            this.pageGPS.Controls.Add(this.labelCurr);
            this.pageGPS.Controls.Add(this.textBoxDate);
            this.pageGPS.Controls.Add(this.textBoxTime);
            this.pageGPS.Controls.Add(this.labelTime);
            this.pageGPS.Controls.Add(this.textBoxLo);
            this.pageGPS.Controls.Add(this.textBoxLa);
            this.pageGPS.Controls.Add(this.btnStopGPS);
            this.pageGPS.Controls.Add(this.btnGet);
            this.pageGPS.Controls.Add(this.labelLo);
            this.pageGPS.Controls.Add(this.labelAll);
            this.pageGPS.Controls.Add(this.labelAccess);
            this.pageGPS.Location = new System.Drawing.Point(4, 25);
            this.pageGPS.Name = "pageGPS";
            this.pageGPS.Size = new System.Drawing.Size(230, 266);
            this.pageGPS.Text = "GPS";
            // 
            // lblLast
            // 
            this.lblLast.ForeColor = System.Drawing.Color.FromArgb(0, 0, 192);
            this.lblLast.Location = new System.Drawing.Point(7, 228);
            this.lblLast.Name = "lblLast";
            this.lblLast.Size = new System.Drawing.Size(238, 20);
            // 
            // labelSecond
            // 
            this.labelSecond.Location = new System.Drawing.Point(198, 150);
            this.labelSecond.Name = "labelSecond";
            this.labelSecond.Size = new System.Drawing.Size(43, 20);
            this.labelSecond.Text = "sec";
            // 
            // textBoxSpend
            // 
            this.textBoxSpend.Location = new System.Drawing.Point(148, 148);
            this.textBoxSpend.Name = "textBoxSpend";
            this.textBoxSpend.ReadOnly = true;
            this.textBoxSpend.Size = new System.Drawing.Size(46, 23);
            this.textBoxSpend.TabIndex = 76;
            // 
            // labelSpend
            // 
            this.labelSpend.Location = new System.Drawing.Point(140, 127);
            this.labelSpend.Name = "labelSpend";
            this.labelSpend.Size = new System.Drawing.Size(114, 20);
            this.labelSpend.Text = "location spend：";
            // 
            // textBoxAccess
            // 
            this.textBoxAccess.Location = new System.Drawing.Point(151, 101);
            this.textBoxAccess.Name = "textBoxAccess";
            this.textBoxAccess.ReadOnly = true;
            this.textBoxAccess.Size = new System.Drawing.Size(76, 23);
            this.textBoxAccess.TabIndex = 75;
            // 
            // textBoxBeginTime
            // 
            this.textBoxBeginTime.Location = new System.Drawing.Point(155, 52);
            this.textBoxBeginTime.Name = "textBoxBeginTime";
            this.textBoxBeginTime.ReadOnly = true;
            this.textBoxBeginTime.Size = new System.Drawing.Size(72, 23);
            this.textBoxBeginTime.TabIndex = 74;
            // 
            // labelBegin
            // 
            this.labelBegin.Location = new System.Drawing.Point(152, 33);
            this.labelBegin.Name = "labelBegin";
            this.labelBegin.Size = new System.Drawing.Size(71, 20);
            this.labelBegin.Text = "Start time:";
            this.labelBegin.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelDate
            // 
            this.labelDate.Location = new System.Drawing.Point(4, 5);
            this.labelDate.Name = "labelDate";
            this.labelDate.Size = new System.Drawing.Size(40, 20);
            this.labelDate.Text = "Date:";
            // 
            // labelLa
            // 
            this.labelLa.Location = new System.Drawing.Point(4, 152);
            this.labelLa.Name = "labelLa";
            this.labelLa.Size = new System.Drawing.Size(40, 20);
            this.labelLa.Text = "Lat:";
            // 
            // textBoxAll
            // 
            this.textBoxAll.Location = new System.Drawing.Point(112, 59);
            this.textBoxAll.Name = "textBoxAll";
            this.textBoxAll.ReadOnly = true;
            this.textBoxAll.Size = new System.Drawing.Size(36, 23);
            this.textBoxAll.TabIndex = 72;
            // 
            // textBoxsatellite
            // 
            this.textBoxsatellite.Location = new System.Drawing.Point(112, 88);
            this.textBoxsatellite.Name = "textBoxsatellite";
            this.textBoxsatellite.ReadOnly = true;
            this.textBoxsatellite.Size = new System.Drawing.Size(36, 23);
            this.textBoxsatellite.TabIndex = 73;
            // 
            // labelUsed
            // 
            this.labelUsed.Location = new System.Drawing.Point(4, 89);
            this.labelUsed.Name = "labelUsed";
            this.labelUsed.Size = new System.Drawing.Size(126, 20);
            this.labelUsed.Text = "Visable satellite:";
            // 
            // labelCurr
            // 
            this.labelCurr.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.labelCurr.Location = new System.Drawing.Point(0, 246);
            this.labelCurr.Name = "labelCurr";
            this.labelCurr.Size = new System.Drawing.Size(230, 20);
            this.labelCurr.Text = "current time=UTC time +local time zone";
            // 
            // textBoxDate
            // 
            this.textBoxDate.Location = new System.Drawing.Point(51, 2);
            this.textBoxDate.Name = "textBoxDate";
            this.textBoxDate.ReadOnly = true;
            this.textBoxDate.Size = new System.Drawing.Size(96, 23);
            this.textBoxDate.TabIndex = 71;
            // 
            // textBoxTime
            // 
            this.textBoxTime.Location = new System.Drawing.Point(72, 30);
            this.textBoxTime.Name = "textBoxTime";
            this.textBoxTime.ReadOnly = true;
            this.textBoxTime.Size = new System.Drawing.Size(78, 23);
            this.textBoxTime.TabIndex = 70;
            // 
            // labelTime
            // 
            this.labelTime.Location = new System.Drawing.Point(4, 32);
            this.labelTime.Name = "labelTime";
            this.labelTime.Size = new System.Drawing.Size(69, 20);
            this.labelTime.Text = "UTC Time:";
            // 
            // textBoxLo
            // 
            this.textBoxLo.Location = new System.Drawing.Point(50, 126);
            this.textBoxLo.Name = "textBoxLo";
            this.textBoxLo.ReadOnly = true;
            this.textBoxLo.Size = new System.Drawing.Size(86, 23);
            this.textBoxLo.TabIndex = 69;
            // 
            // textBoxLa
            // 
            this.textBoxLa.Location = new System.Drawing.Point(50, 151);
            this.textBoxLa.Multiline = true;
            this.textBoxLa.Name = "textBoxLa";
            this.textBoxLa.ReadOnly = true;
            this.textBoxLa.Size = new System.Drawing.Size(86, 23);
            this.textBoxLa.TabIndex = 68;
            // 
            // btnStopGPS
            // 
            this.btnStopGPS.Enabled = false;
            this.btnStopGPS.Location = new System.Drawing.Point(134, 192);
            this.btnStopGPS.Name = "btnStopGPS";
            this.btnStopGPS.Size = new System.Drawing.Size(80, 31);
            this.btnStopGPS.TabIndex = 67;
            this.btnStopGPS.Text = "Stop";
            this.btnStopGPS.Click += new System.EventHandler(this.btnStopGPS_Click);
            // 
            // btnGet
            // 
            this.btnGet.Location = new System.Drawing.Point(22, 192);
            this.btnGet.Name = "btnGet";
            this.btnGet.Size = new System.Drawing.Size(95, 31);
            this.btnGet.TabIndex = 66;
            this.btnGet.Text = "Receive Data";
            this.btnGet.Click += new System.EventHandler(this.btnGet_Click);
            // 
            // labelLo
            // 
            this.labelLo.Location = new System.Drawing.Point(4, 128);
            this.labelLo.Name = "labelLo";
            this.labelLo.Size = new System.Drawing.Size(40, 20);
            this.labelLo.Text = "Lon:";
            // 
            // labelAll
            // 
            this.labelAll.Location = new System.Drawing.Point(4, 62);
            this.labelAll.Name = "labelAll";
            this.labelAll.Size = new System.Drawing.Size(109, 20);
            this.labelAll.Text = "Available satellite:";
            // 
            // labelAccess
            // 
            this.labelAccess.Location = new System.Drawing.Point(134, 78);
            this.labelAccess.Name = "labelAccess";
            this.labelAccess.Size = new System.Drawing.Size(89, 24);
            this.labelAccess.Text = "Get time:";
            this.labelAccess.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // pageUHF
            // 
            this.pageUHF.Controls.Add(this.btnStopUHF);
            this.pageUHF.Controls.Add(this.statusBar1);
            this.pageUHF.Controls.Add(this.progressBarEx1);
            this.pageUHF.Controls.Add(this.btnClear);
            this.pageUHF.Controls.Add(this.btnRead);
            this.pageUHF.Controls.Add(this.chkFlagAnti);
            this.pageUHF.Controls.Add(this.cbxQ);
            this.pageUHF.Controls.Add(this.lblQ);
            this.pageUHF.Controls.Add(this.listViewRecords);
            this.pageUHF.Location = new System.Drawing.Point(4, 25);
            this.pageUHF.Name = "pageUHF";
            this.pageUHF.Size = new System.Drawing.Size(230, 266);
            this.pageUHF.Text = "UHF";
            // 
            // btnStopUHF
            // 
            this.btnStopUHF.Enabled = false;
            this.btnStopUHF.Location = new System.Drawing.Point(80, 176);
            this.btnStopUHF.Name = "btnStopUHF";
            this.btnStopUHF.Size = new System.Drawing.Size(72, 23);
            this.btnStopUHF.TabIndex = 26;
            this.btnStopUHF.Text = "Stop";
            this.btnStopUHF.Click += new System.EventHandler(this.btnStopUHF_Click);
            // 
            // statusBar1
            // 
            this.statusBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.statusBar1.ForeColor = System.Drawing.Color.Blue;
            this.statusBar1.Location = new System.Drawing.Point(0, 228);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Size = new System.Drawing.Size(230, 38);
            this.statusBar1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.Location = new System.Drawing.Point(1, 163);
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(228, 11);
            this.progressBarEx1.TabIndex = 24;
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(157, 176);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(72, 23);
            this.btnClear.TabIndex = 22;
            this.btnClear.Text = "Clear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(3, 176);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(72, 23);
            this.btnRead.TabIndex = 21;
            this.btnRead.Text = "Read";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // chkFlagAnti
            // 
            this.chkFlagAnti.Location = new System.Drawing.Point(2, 3);
            this.chkFlagAnti.Name = "chkFlagAnti";
            this.chkFlagAnti.Size = new System.Drawing.Size(104, 20);
            this.chkFlagAnti.TabIndex = 20;
            this.chkFlagAnti.Text = "Anti-Cross";
            this.chkFlagAnti.CheckStateChanged += new System.EventHandler(this.chkFlagAnti_CheckStateChanged);
            // 
            // cbxQ
            // 
            this.cbxQ.Enabled = false;
            this.cbxQ.Items.Add("0");
            this.cbxQ.Items.Add("1");
            this.cbxQ.Items.Add("2");
            this.cbxQ.Items.Add("3");
            this.cbxQ.Items.Add("4");
            this.cbxQ.Items.Add("5");
            this.cbxQ.Items.Add("6");
            this.cbxQ.Items.Add("7");
            this.cbxQ.Items.Add("8");
            this.cbxQ.Items.Add("9");
            this.cbxQ.Items.Add("10");
            this.cbxQ.Items.Add("11");
            this.cbxQ.Items.Add("12");
            this.cbxQ.Items.Add("13");
            this.cbxQ.Items.Add("14");
            this.cbxQ.Items.Add("15");
            this.cbxQ.Location = new System.Drawing.Point(174, 0);
            this.cbxQ.Name = "cbxQ";
            this.cbxQ.Size = new System.Drawing.Size(53, 23);
            this.cbxQ.TabIndex = 19;
            // 
            // lblQ
            // 
            this.lblQ.Enabled = false;
            this.lblQ.Location = new System.Drawing.Point(113, 3);
            this.lblQ.Name = "lblQ";
            this.lblQ.Size = new System.Drawing.Size(60, 20);
            this.lblQ.Text = "Q Value";
            this.lblQ.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // listViewRecords
            // 
            this.listViewRecords.Columns.Add(this.columnHeader1);
            this.listViewRecords.Columns.Add(this.columnHeader2);
            this.listViewRecords.Columns.Add(this.columnHeader3);
            this.listViewRecords.FullRowSelect = true;
            this.listViewRecords.Location = new System.Drawing.Point(0, 26);
            this.listViewRecords.Name = "listViewRecords";
            this.listViewRecords.Size = new System.Drawing.Size(230, 132);
            this.listViewRecords.TabIndex = 18;
            this.listViewRecords.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Num";
            this.columnHeader1.Width = 40;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "EPC";
            this.columnHeader2.Width = 180;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Count";
            this.columnHeader3.Width = 60;
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timerTcp
            // 
            this.timerTcp.Interval = 500;
            this.timerTcp.Tick += new System.EventHandler(this.timerTcp_Tick);
            // 
            // timerShowData
            // 
            this.timerShowData.Interval = 500;
            this.timerShowData.Tick += new System.EventHandler(this.timerShowData_Tick);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(238, 295);
            this.Controls.Add(this.tabControl1);
            this.MaximizeBox = false;
            this.Name = "FrmMain";
            this.Text = "GPS & UHF Demo";
            this.Load += new System.EventHandler(this.FrmMain_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmMain_Closing);
            this.tabControl1.ResumeLayout(false);
            this.pageGPS.ResumeLayout(false);
            this.pageUHF.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage pageGPS;
        private System.Windows.Forms.TabPage pageUHF;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.CheckBox chkFlagAnti;
        private System.Windows.Forms.ComboBox cbxQ;
        private System.Windows.Forms.Label lblQ;
        private System.Windows.Forms.ListView listViewRecords;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private DorvaTor.ControlLib.BasicControl.ProgressBarEx progressBarEx1;
        private System.Windows.Forms.Label lblLast;
        private System.Windows.Forms.Label labelSecond;
        private System.Windows.Forms.TextBox textBoxSpend;
        private System.Windows.Forms.Label labelSpend;
        private System.Windows.Forms.TextBox textBoxAccess;
        private System.Windows.Forms.TextBox textBoxBeginTime;
        private System.Windows.Forms.Label labelBegin;
        private System.Windows.Forms.Label labelDate;
        private System.Windows.Forms.Label labelLa;
        private System.Windows.Forms.TextBox textBoxAll;
        private System.Windows.Forms.TextBox textBoxsatellite;
        private System.Windows.Forms.Label labelUsed;
        private System.Windows.Forms.Label labelCurr;
        private System.Windows.Forms.TextBox textBoxDate;
        private System.Windows.Forms.TextBox textBoxTime;
        private System.Windows.Forms.Label labelTime;
        private System.Windows.Forms.TextBox textBoxLo;
        private System.Windows.Forms.TextBox textBoxLa;
        private System.Windows.Forms.Button btnStopGPS;
        private System.Windows.Forms.Button btnGet;
        private System.Windows.Forms.Label labelLo;
        private System.Windows.Forms.Label labelAll;
        private System.Windows.Forms.Label labelAccess;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Timer timerTcp;
        private System.Windows.Forms.Timer timerShowData;
        private System.Windows.Forms.Label statusBar1;
        private System.Windows.Forms.Button btnStopUHF;
    }
}
