/*
 * Runs a handheld's GPS receiver and UHF tag reader from one form, switching a shared serial port
 * between the two devices so that only one is in use at a time. Read closes the GPS port, opens
 * the UHF module and starts a background thread that polls for tag data and hands each tag to the
 * UI thread, where a list view counts reads per EPC. Receive Data shuts the UHF side down, opens
 * the GPS port and enables three timers: timerShowData parses GPS text and measures the time to
 * the first fix, timer1 runs a two-state TCP request to a fixed host, and timerTcp gathers the
 * reply that timer1 later forwards to the GPS. A background thread shows the active module in the
 * title every 500 ms, and closing the form stops the timers, threads and both devices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Net;
using UHF;

using System.Threading;
using System.Text;

namespace GpsUhfDemo
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// GPS device wrapper; the constructor powers it on, btnGet_Click opens its serial port,
        /// btnStopGPS_Click closes the port and FrmMain_Closing also powers the device off.
        /// </summary>
        private WincePda.Chinese.GPS.CLR_GPS myGPS;

        /// <summary>
        /// Set up by state 0 of timer1_Tick; MySocket is then read by timerTcp_Tick and closed when
        /// the form closes.
        /// </summary>
        private IPAddress myIP = null;
        private IPEndPoint MyServer = null;
        private Socket MySocket = null;

        /// <summary>
        /// btnRead_Click reads this under mutex to decide whether the UHF module must be opened
        /// again; it becomes UHF only after UHFOpenAndConnect succeeds, and btnGet_Click sets it
        /// back to GPS.
        /// </summary>
        private ModuleType ActiveModule = ModuleType.GPS;//默认激活为GPS模块，执行Form_Load

        private double beginTime = 0;  //定义起始时间
        private double endTime = 0;    //定义终止时间

        /// <summary>
        /// Both buffers are cleared before each request is sent and are filled by timerTcp_Tick:
        /// this one holds the reply decoded as ASCII for a content-type search, and data_Recs holds
        /// the raw bytes that are forwarded.
        /// </summary>
        private string dataRecStr = String.Empty;//连续的16进制字符数组
        public static List<byte> data_Recs = new List<byte>();//容纳接收下来的二进制数据集合

        /// <summary>
        /// State of timer1_Tick: 0 sends the request, 1 counts ticks in num_timer while the reply
        /// arrives, and any other value stops timer1.
        /// </summary>
        private int currState = 0;
        private int num_timer = 0;
        /// <summary>
        /// Both are passed to UHFInventory; iniAntiQ changes only while the checkbox is checked, so
        /// an unchecked read reuses the last Q chosen, or 0.
        /// </summary>
        private byte flagAnti = 0;
        private byte iniAntiQ = 0;
        private bool firstlocation = false;
        private bool isClosed = false;
        /// <summary>
        /// Set true only when Gps_OpenSerial succeeds and cleared by btnStopGPS_Click;
        /// timerShowData_Tick reads from the port only while it is true.
        /// </summary>
        private bool isOpen = false;
        private string strReceive = String.Empty;
        private string ip_str = "";
        private int port = 46434;
        /// <summary>
        /// Serializes the module switch in btnRead_Click with the title thread's posting of
        /// ActiveModule.
        /// </summary>
        private static object mutex = new object();//线程锁，用来防止线程竞争的

        /// <summary>
        /// Latest parsed GPS values, filled by ref in AnalysisGPSData and shown by
        /// timerShowData_Tick.
        /// </summary>
        private WincePda.Chinese.GPS.CLR_GPS.gpsItem gpsData;

        private Thread thrReceiveUii = null;//用于接收标签数据的线程
        /// <summary>
        /// Loop condition of ReceiveUiiProc, taken from the result of UHFInventory.
        /// </summary>
        private bool canReceive = false;

        private Thread thrGetModule = null;

        public FrmMain()
        {
            // The GPS is powered here, before any serial port is opened, so a later Receive Data
            // only has to open the port.
            InitializeComponent();
            initGpsData();
            myGPS = new WincePda.Chinese.GPS.CLR_GPS();
            myGPS.PowerOn();
        }

        private void FrmMain_Load(object sender, System.EventArgs e)
        {
            ActiveModule = ModuleType.GPS; //初始化的时候判断为打开的是哪个模块

            // Background thread, so it does not keep the process alive after the form closes.
            thrGetModule = new Thread(new ThreadStart(ThrGetModuleProc));
            thrGetModule.IsBackground = true;
            thrGetModule.Start();
        }

        #region UHF
        /// <summary>
        /// UHF's setting and function
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRead_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            // GPS reading is stopped first, then the port is switched to index 0 with a 100 ms
            // pause before the UHF init; if the connection fails, ActiveModule is left unchanged
            // so the next click tries the full open again.
            lock (mutex)
            {
                //关闭GPS模块
                btnStopGPS_Click(null, null);

                //打开超高频模块
                if (ActiveModule != ModuleType.UHF)
                {
                    UHF.UHF.SerialPortSwitch_Ex(0);
                    Thread.Sleep(100);

                    UHF.UHF.UHFInit();  //连接UHF
                    byte[] _result = new byte[1] { 0 };
                    if (UHF.UHF.UHFOpenAndConnect(_result) == true)
                    {
                        UHF.UHF.UHFFlagCrcOn();
                        UHF_Read();
                    }
                    else
                    {
                        MessageBox.Show("Failed to connect UHF Module");//连接模块失败
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    ActiveModule = ModuleType.UHF;//当前模块如果没有打开过，则重新打开超高频模块
                }
                else//如果当前模块已经打开，则直接开始读取操作
                {
                    UHF_Read();
                }
            } 
        
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Resets every field to a zero value; UTC_time gets six characters because
        /// timerShowData_Tick slices it as HHMMSS, and lati and longi at 0 count as no fix.
        /// </summary>
        private void initGpsData()
        {
            gpsData.allSatellite = "0";
            gpsData.altitude = "0";
            gpsData.currDate = "00-00-00";
            gpsData.lati = 0.0f;
            gpsData.longi = 0.0f;
            gpsData.useSatellite = "0";
            gpsData.UTC_time = "000000";
        }

        private void btnGet_Click(object sender, EventArgs e)
        {
            // Order: stop any UHF read, close and free the UHF module, switch the port to index 3,
            // wait 100 ms, then open the GPS serial port.
            initGpsData();

            btnStopUHF_Click(null, null);
            //关闭超高频模块
            UHF.UHF.UHFCloseAndDisconnect();
            UHF.UHF.UHFFree();

            //打开GPS模块
            UHF.UHF.SerialPortSwitch_Ex(3);
            Thread.Sleep(100);

            myGPS.PowerOn();
            btnStopGPS.Enabled = true;
            btnGet.Enabled = false;
            btnStopGPS.Focus();
            
            try
            {
                // If opening throws, the method returns before any timer starts; if it returns
                // false, the timers still run but isOpen stays false, so only the reset values are
                // shown.
                if (myGPS.Gps_OpenSerial())
                    isOpen = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("The serial port can not open properly, check the serial port is occupied");//串口无法正常打开，请检查串口是否被占用　
                return;
            }
            btnStopGPS.Enabled = true;
            btnGet.Enabled = false;
            btnStopGPS.Focus();

            //开始运行各个线程，采集定位数据
            currState = 0;
            timer1.Enabled = true;

            beginTime = Environment.TickCount;

            textBoxBeginTime.Text = DateTime.Now.TimeOfDay.ToString();
            textBoxAccess.Text = string.Empty;
            textBoxSpend.Text = string.Empty;
            timerShowData.Enabled = true;
            ActiveModule = ModuleType.GPS; //激活模块标志
        }

        /// <summary>
        /// Also called by btnGet_Click, btnRead_Click's GPS switch path and FrmMain_Closing, so it
        /// must work when no read is running; the reader thread is ended before the inventory is
        /// stopped.
        /// </summary>
        private void btnStopUHF_Click(object sender, EventArgs e)
        {
            btnStopUHF.Enabled = false;
            btnRead.Enabled = true;
            btnClear.Enabled = true;
            chkFlagAnti.Enabled = true;
            lblQ.Enabled = cbxQ.Enabled = true;

            statusBar1.Text = string.Format("Read Stop,Total EPC:{0} ", listViewRecords.Items.Count);
            progressBarEx1.Visible = false;

            if (thrReceiveUii != null)
            {
                thrReceiveUii.Abort();
                thrReceiveUii = null;
            }

            UHF.UHF.UHFStopGet();
        }

        private void UHF_Read()
        {
            btnRead.Enabled = false;
            btnStopUHF.Enabled = true;
            btnClear.Enabled = false;

            // cbxQ holds the values 0 to 15 as text, and ticking the checkbox selects index 0, so
            // Parse gets a digit string.
            if (chkFlagAnti.Checked)
            {
                flagAnti = 0x01;
                iniAntiQ = (byte)(int.Parse(cbxQ.Text));
            }
            else
                flagAnti = 0x00;

            chkFlagAnti.Enabled = false;
            lblQ.Enabled = cbxQ.Enabled = false;

            statusBar1.Text = string.Format("Reading Tag,Total EPC:{0} ", listViewRecords.Items.Count);
            // The receiver thread and the progress bar are only started when the inventory command
            // succeeds.
            canReceive = UHF.UHF.UHFInventory(flagAnti, iniAntiQ);

            if (canReceive)
            {
                progressBarEx1.Visible = true;
                if (thrReceiveUii == null)
                {
                    thrReceiveUii = new Thread(new ThreadStart(ReceiveUiiProc));
                    thrReceiveUii.IsBackground = true;
                    thrReceiveUii.Start();
                }
                else
                {
                    thrReceiveUii.Start();
                }
            }
        }

        /// <summary>
        /// Polls the module every 50 ms; each buffer of tag data becomes an uppercase hex string,
        /// and the first four hex digits (two bytes) are dropped to form the EPC, e.g. bytes 30 00
        /// E2 00 give Uii "3000E200" and Epc "E200".
        /// </summary>
        private void ReceiveUiiProc()
        {
            while (canReceive)
            {
                int[] _rlen = new int[1];
                byte[] _result_uii = new byte[128];
                if (UHF.UHF.UHFGetReceived(_rlen, _result_uii))
                {
                    if (_rlen[0] > 0)
                    {
                        string str = BitConverter.ToString(_result_uii, 0, _rlen[0]).Replace("-", "");
                        TagRead ent = new TagRead();
                        ent.Uii = str;
                        ent.Epc = str.Substring(4, str.Length - 4);
                        ent.Count = 1;

                        UpdateControlDelegate updateControl = new UpdateControlDelegate(UpdateControl);//更新控件的委托
                        // Invoke waits until the list has been updated on the UI thread, so the
                        // scan sound plays after the row appears.
                        this.Invoke(updateControl, new object[] { ent });//invoke函数的第一个参数是委托
                        Win32.PlayScanSound();
                    }
                }
                Thread.Sleep(50);//单位为毫秒
            }
        }

        //声明一个委托(相当于C++中的函数指针)
        private delegate void UpdateControlDelegate(TagRead ent);
       
        /// <summary>
        /// Runs on the UI thread; it finds a tag by a linear search of the EPC column and either
        /// adds one to its Count or appends a new row numbered one past the current count, e.g. the
        /// fourth new tag gets 4.
        /// </summary>
        private void UpdateControl(TagRead ent)
        {
            if (thrReceiveUii == null)
                return; // posted before Stop aborted the reader
            bool hasExist = false;
            foreach (ListViewItem item in listViewRecords.Items)
            {
                if (item.SubItems[1].Text == ent.Epc)
                {
                    hasExist = true;
                    item.SubItems[2].Text = (Int32.Parse(item.SubItems[2].Text) + 1).ToString();
                    break;//已经存在，则进行标记
                }
            }
            if (!hasExist)
            {
                ent.Serial = listViewRecords.Items.Count + 1;
                string[] msg = new string[3] { 
                    ent.Serial.ToString(), 
                    ent.Epc,
                    ent.Count.ToString()
                };
                ListViewItem item = new ListViewItem(msg);
                listViewRecords.Items.Add(item);//添加item到列表框,
            }
            statusBar1.Text = string.Format("Reading Tag,Total EPC:{0} ", listViewRecords.Items.Count);
        }
        #endregion

        /// <summary>
        /// Order: stop the timers, stop and free the UHF module, close and power off the GPS,
        /// dispose the timers and socket, then abort both threads; the outer catch swallows any
        /// failure so the form still closes.
        /// </summary>
        private void FrmMain_Closing(object sender, CancelEventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                progressBarEx1.Visible = false;

                timer1.Enabled = timerShowData.Enabled = timerTcp.Enabled = false;

                btnStopUHF_Click(null, null);
                UHF.UHF.UHFCloseAndDisconnect();
                UHF.UHF.UHFFree();

                myGPS.Gps_CloseSerial();
                myGPS.PowerOff();

                try
                {
                    timer1.Enabled = false;
                    timer1.Dispose();

                    timerTcp.Enabled = false;
                    timerTcp.Dispose();

                    timerShowData.Enabled = false;
                    timerShowData.Dispose();

                    if (MySocket != null)
                        MySocket.Close();
                }
                catch (Exception ex)
                {
                }
                //消除做线程
                if (thrReceiveUii != null)
                {
                    thrReceiveUii.Abort();
                    thrReceiveUii = null;
                }

                if (thrGetModule != null)
                {
                    thrGetModule.Abort();
                    thrGetModule = null;
                }
            }
            catch { }

            Cursor.Current = Cursors.Default;
        }

        private void chkFlagAnti_CheckStateChanged(object sender, EventArgs e)
        {
            // The Q selector is usable only with the anti-collision flag, and turning it on resets
            // Q to index 0, the value "0".
            lblQ.Enabled = cbxQ.Enabled = chkFlagAnti.Checked;
            if (cbxQ.Enabled)
            {
                cbxQ.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// UHF模块的清除按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            listViewRecords.Items.Clear();
            statusBar1.Text = string.Empty;
        }

        /// <summary>
        /// Reads up to 1024 bytes and decodes the whole buffer as ASCII, including any unfilled
        /// zero bytes, before parsing; a read or parse error is ignored and the fields below show
        /// the last good values.
        /// </summary>
        private void timerShowData_Tick(object sender, EventArgs e)
        {
            byte[] bytRx;

            try
            {
                if (isOpen)
                {
                    bytRx = new byte[1024];
                    myGPS.Gps_ReceiveData(bytRx, bytRx.Length);
                    strReceive = Encoding.ASCII.GetString(bytRx, 0, bytRx.Length);
                    myGPS.AnalysisGPSData(strReceive, ref gpsData);
                }
            }
            catch (Exception ex)
            {
            }
            textBoxDate.Text = gpsData.currDate;
            // Formats the first six characters as HH:MM:SS, e.g. "123456" becomes "12:34:56".
            textBoxTime.Text = gpsData.UTC_time.Substring(0, 2) + ":" + gpsData.UTC_time.Substring(2, 2) + ":" + gpsData.UTC_time.Substring(4, 2);
            textBoxAll.Text = gpsData.allSatellite;
            textBoxsatellite.Text = gpsData.useSatellite;

            //如果成功的获取到了经纬度，进入下面这一步
            if (string.IsNullOrEmpty(textBoxAccess.Text))
            {
                // Only the first fix after Receive Data is timed, because textBoxAccess stays
                // filled until btnGet_Click clears it; a fix needs both coordinates non-zero.
                if (gpsData.lati != 0 && gpsData.longi != 0)
                {
                    //记录该时间为获取到经纬度的时间
                    textBoxAccess.Text = DateTime.Now.TimeOfDay.ToString();
                    endTime = Environment.TickCount;//记录获取到定位的时间

                    // Elapsed whole seconds, truncated: beginTime 1000 and endTime 46500 give
                    // 45500 / 1000 = 45.
                    int result = (int)((endTime - beginTime) / 1000.0);
                    textBoxSpend.Text = result.ToString();
                }
            }
            textBoxLa.Text = gpsData.lati.ToString();
            textBoxLo.Text = gpsData.longi.ToString();
        }

        /// <summary>
        /// Ticks every second; state 0 resolves the host, connects to port, clears the buffers,
        /// sends the request and enables timerTcp, and any failure there disables timer1 and ends
        /// the exchange.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            string strre;
            byte[] bBuf;
            byte[] arrSend;

            if (currState == 0)
            {
                strre = "cmd=aid;";
                strre += "user=user@mail.example;";
                strre += "pwd=PASSWORD;";
                strre += "lat=22.21;";
                strre += "lon=114.11;";
                strre += "pacc=100000\r\n";
                try
                {
                    ip_str = getServerIP("agps.u-blox.com");
                    
                    if (ip_str.Length > 0)
                    {
                        myIP = IPAddress.Parse(ip_str);
                        MyServer = new IPEndPoint(myIP, port);
                        if (MySocket != null)
                            MySocket.Close(); // the previous run's connection
                        MySocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                        MySocket.Connect(MyServer);

                        data_Recs.Clear();
                        bBuf = Encoding.ASCII.GetBytes(strre);
                        dataRecStr = string.Empty; //清理接收缓存，准备缓存新数据
                        MySocket.Send(bBuf);

                        timerTcp.Enabled = true;
                        num_timer = 0;
                        currState = 1;
                    }
                    else
                    {
                        timer1.Enabled = false;
                    }
                }
                catch (Exception ex)
                {
                    timer1.Enabled = false;
                }
            }
            else
            {
                if (currState == 1)
                {
                    // num_timer goes from 0 to 4 over four ticks, so forwarding happens on the
                    // fifth tick after the send, about five seconds later, and only if the reply
                    // text contains "application/ubx"; all collected bytes are forwarded, text
                    // headers included.
                    if (num_timer < 4)
                    {
                        num_timer++;
                    }
                    else
                    {
                        timer1.Enabled = false;

                        if (dataRecStr.Contains("application/ubx"))
                        {
                            arrSend = data_Recs.ToArray();
                            SendData(arrSend);
                        }
                    }
                }
                else
                {
                    timer1.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Writes the bytes to the GPS serial port, returning false if that throws; timer1_Tick
        /// ignores the result.
        /// </summary>
        public bool SendData(byte[] data)
        {
            try
            {
                myGPS.Gps_SendData(data, data.Length);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the first address DNS gives for the host, or an empty string on any failure,
        /// which timer1_Tick treats as a reason to stop.
        /// </summary>
        private string getServerIP(string hostName)
        {
            try
            {
                IPHostEntry ipHostEntry = Dns.GetHostEntry(hostName);
                return ipHostEntry.AddressList[0].ToString();
            }
            catch (Exception ex)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Every 500 ms, polls the socket for 100 microseconds and receives up to 1024 bytes,
        /// adding them to data_Recs and their ASCII text to dataRecStr.
        /// </summary>
        private void timerTcp_Tick(object sender, EventArgs e)
        {
            try
            {
                byte[] bRs = new byte[1024];
                string strTemRx = string.Empty;
                int temlen;
                byte[] bTemRx;

                if (MySocket.Poll(100, SelectMode.SelectRead))
                {

                    temlen = MySocket.Receive(bRs);
                    // A zero-length receive adds nothing to the buffers.
                    if (temlen < 1)
                    {
                        return;
                    }

                    bTemRx = new byte[temlen];

                    for (int i = 0; i < bTemRx.Length; i++)
                    {
                        bTemRx[i] = bRs[i];
                    }

                    for (int i = 0; i < bTemRx.Length; i++)
                    {
                        data_Recs.Add(bTemRx[i]);
                    }

                    strTemRx = Encoding.ASCII.GetString(bTemRx, 0, bTemRx.Length);
                    dataRecStr += strTemRx;
                }
            }
            catch (Exception ex)
            {
                // Any socket error stops timer1, so the reply is not forwarded; this timer keeps
                // running.
                timer1.Enabled = false;
            }
        }

        /// <summary>
        /// Clearing isOpen makes timerShowData_Tick stop reading the port, but that timer stays
        /// enabled and keeps showing the last values; btnRead_Click also calls this.
        /// </summary>
        private void btnStopGPS_Click(object sender, EventArgs e)
        {
            try
            {
                myGPS.Gps_CloseSerial();
                isOpen = false;
            }
            catch (Exception ex)
            {
            }
            btnGet.Enabled = true;
            btnStopGPS.Enabled = false;
            btnGet.Focus();
        }

        /// <summary>
        /// The title-updating delegate is created once and posted with BeginInvoke every 500 ms, so
        /// it reads ActiveModule on the UI thread whenever it runs.
        /// </summary>
        private void ThrGetModuleProc()
        {
            //控件修改的委托声明
            Action updateControl = null;
            while (true)
            {
                lock (mutex)
                {
                    if (updateControl == null)
                        updateControl = () =>
                        {
                            this.Text = "ActiveModule:" + ((ActiveModule == ModuleType.GPS) ? "GPS" : "UHF");
                        };
                    this.BeginInvoke(updateControl);
                }
                Thread.Sleep(500);
            }
        }
    }

    /// <summary>
    /// Values held by ActiveModule; the title thread shows GPS for GPS and UHF for anything else.
    /// </summary>
    public enum ModuleType { GPS, UHF };

}
