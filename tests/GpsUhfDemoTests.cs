/*
 * Tests drive FrmMain end to end with files that act as the hardware, each test in its own
 * temporary directory. GPS_NMEA names the NMEA text the GPS library reads, UHF_TAGS names the tag
 * list the UHF library answers with, and GPS_AID names the file that collects whatever the form
 * sends to the receiver. Tests select a button's tab page and click it, pump messages, then check
 * the form's fields, list, status bar and title. A separate server process is started only for the
 * assistance test.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using GpsUhfDemo;
using Xunit;

namespace Tests
{
    public class GpsUhfDemoTests : IDisposable
    {
        /// <summary>
        /// The first three sentences carry no fix (GGA quality 0, RMC status V) and a GSV with 10
        /// satellites in view. The last two carry a fix at 08:30:03 with 7 in use. 2212.6000 gives
        /// 22 + 12.6/60 = 22.21 degrees and 11406.6000 gives 114 + 6.6/60 = 114.11 degrees.
        /// Checksums must match, or the parser skips the sentence.
        /// </summary>
        const string Nmea =
            "$GPGGA,083000.00,,,,,0,00,99.9,,,,,,*54\r\n" +
            "$GPRMC,083000.00,V,,,,,,,141226,,,N*74\r\n" +
            "$GPGSV,3,1,10,02,45,120,38,05,30,200,35,12,60,045,40,15,20,300,30*75\r\n" +
            "$GPGGA,083003.00,2212.6000,N,11406.6000,E,1,07,1.2,35.4,M,-2.3,M,,*4F\r\n" +
            "$GPRMC,083003.00,A,2212.6000,N,11406.6000,E,0.0,0.0,141226,,,A*55\r\n";

        /// <summary>
        /// A Guid keeps directories apart between runs.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "GpsUhfDemoTests-" + Guid.NewGuid().ToString("N"));
        readonly string aid;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with fresh files and
        /// freshly set variables, and Dispose removes them.
        /// </summary>
        public GpsUhfDemoTests()
        {
            Directory.CreateDirectory(dir);
            aid = Path.Combine(dir, "aid.bin");
            Environment.SetEnvironmentVariable("GPS_AID", aid);
            Environment.SetEnvironmentVariable("GPS_NMEA", Write("fix.nmea", Nmea));
            // Each line is a UII whose first four hex digits are the PC word; the rest is the EPC
            // that the list should show.
            Environment.SetEnvironmentVariable("UHF_TAGS", Write("tags.txt", "3000E2003412B802011234567890\n3000E2003412B802011234567891\n"));
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        string Write(string name, string text)
        {
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>Starts FrmMain as Program does, runs the body on it and closes it.</summary>
        static void WithMain(Action<FrmMain> body)
        {
            Ui.Run(() =>
            {
                FrmMain form = new FrmMain();
                form.Show();
                // The form closes even when an assertion throws.
                try { body(form); } finally { form.Close(); }
            });
        }

        /// <summary>Brings the button's page to the front, as a user would, and clicks it.</summary>
        static void Click(Form form, string button)
        {
            Button target = Ui.Find<Button>(form, button);
            // The button's parent is its TabPage. Selecting that page first makes the button
            // visible, which PerformClick requires before it raises Click.
            Ui.Find<TabControl>(form, "tabControl1").SelectedTab = (TabPage)target.Parent;
            target.PerformClick();
        }

        static string Text(Form form, string control)
        {
            return Ui.Find<Control>(form, control).Text;
        }

        /// <summary>Clicks the button and answers the message box it shows; returns the box's text, or null.</summary>
        static string ClickAndCloseMessageBox(Form form, string button)
        {
            string text = null;
            Ui.After(300, () =>
            {
                // The box is found by type name, and its text is read from the private field
                // msgbox_text by reflection before the box is closed.
                foreach (Form open in Application.OpenForms)
                    if (open.GetType().Name == "MessageBoxForm")
                    {
                        text = (string)open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(open);
                        open.Close();
                        return;
                    }
            });
            Click(form, button);
            // The pump lets the click handler finish after the box closes.
            Ui.Pump(500);
            return text;
        }

        [Fact]
        public void StartsOnTheGpsPageWithTheActiveModuleInTheTitle()
        {
            WithMain(form =>
            {
                Assert.Equal("pageGPS", Ui.Find<TabControl>(form, "tabControl1").SelectedTab.Name);
                Assert.True(Ui.PumpUntil(() => form.Text == "ActiveModule:GPS", 2000));
            });
        }

        [Fact]
        public void ReadListsEachTagOnceByEpcWithARisingCountAndUsesTheQValue()
        {
            WithMain(form =>
            {
                ListView list = Ui.Find<ListView>(form, "listViewRecords");
                // Checking anti-collision must enable the Q box; index 5 selects Q 5.
                Ui.Find<CheckBox>(form, "chkFlagAnti").CheckState = CheckState.Checked;
                Assert.True(Ui.Find<ComboBox>(form, "cbxQ").Enabled);
                Ui.Find<ComboBox>(form, "cbxQ").SelectedIndex = 5;
                // Console output is captured only around the click, during which the UHF library
                // prints its inventory parameters; the finally restores it.
                TextWriter console = Console.Out;
                StringWriter output = new StringWriter();
                Console.SetOut(output);
                try { Click(form, "btnRead"); } finally { Console.SetOut(console); }

                // Waiting for a count above 2 on the second row shows that repeated reads of a tag
                // raise its count instead of adding rows.
                Assert.True(Ui.PumpUntil(() => list.Items.Count == 2 && int.Parse(list.Items[1].SubItems[2].Text) > 2, 3000));
                Assert.Equal("1", list.Items[0].SubItems[0].Text);
                // The EPC column leaves out the leading "3000" PC word.
                Assert.Equal("E2003412B802011234567890", list.Items[0].SubItems[1].Text);
                Assert.Equal("2", list.Items[1].SubItems[0].Text);
                Assert.Equal("E2003412B802011234567891", list.Items[1].SubItems[1].Text);
                // The expected status ends with a space.
                Assert.Equal("Reading Tag,Total EPC:2 ", Text(form, "statusBar1"));
                Assert.True(Ui.Find<Control>(form, "progressBarEx1").Visible);
                // The checked box arrives as anti-collision flag 1, and the selected index as Q 5.
                Assert.Contains("anti-collision 1, Q 5", output.ToString());
                // Reading switches the active module shown in the title to UHF.
                Assert.True(Ui.PumpUntil(() => form.Text == "ActiveModule:UHF", 2000));
            });
        }

        [Fact]
        public void StopEndsReadingAndClearEmptiesTheList()
        {
            WithMain(form =>
            {
                ListView list = Ui.Find<ListView>(form, "listViewRecords");
                Click(form, "btnRead");
                Assert.True(Ui.PumpUntil(() => list.Items.Count == 2, 3000));
                Click(form, "btnStopUHF");
                Ui.Pump(100); // an update the reader posted before Stop runs now and must change nothing
                // The count recorded after the pump must stay the same, proving no reads continue
                // after Stop.
                string count = list.Items[0].SubItems[2].Text;
                Ui.Pump(300);
                Assert.Equal(count, list.Items[0].SubItems[2].Text);
                Assert.Equal("Read Stop,Total EPC:2 ", Text(form, "statusBar1"));
                Assert.True(Ui.Find<Button>(form, "btnRead").Enabled && Ui.Find<Button>(form, "btnClear").Enabled);
                Assert.False(Ui.Find<Button>(form, "btnStopUHF").Enabled);

                Click(form, "btnClear");
                Assert.Empty(list.Items);
                Assert.Equal("", Text(form, "statusBar1"));
            });
        }

        [Fact]
        public void ReadWithoutAReaderSaysSoAndChangesNothingElse()
        {
            // A missing tag file makes UHFOpenAndConnect return false.
            Environment.SetEnvironmentVariable("UHF_TAGS", Path.Combine(dir, "missing.txt"));
            WithMain(form =>
            {
                Assert.Equal("Failed to connect UHF Module", ClickAndCloseMessageBox(form, "btnRead"));
                Assert.Empty(Ui.Find<ListView>(form, "listViewRecords").Items);
                Assert.False(Ui.Find<Control>(form, "progressBarEx1").Visible);
                // The title stays on GPS because the failed connect switched nothing.
                Assert.Equal("ActiveModule:GPS", form.Text);
            });
        }

        [Fact]
        public void ReceiveDataShowsThePositionAndTheFirstFixAndStopClosesTheReceiver()
        {
            WithMain(form =>
            {
                Click(form, "btnGet");
                // textBoxAccess filling is the sign that the first fix has been handled.
                Assert.True(Ui.PumpUntil(() => Text(form, "textBoxAccess") != "", 3000));
                Assert.Equal("14-12-26", Text(form, "textBoxDate"));
                // The time and date come from the last RMC: 083003.00 becomes 08:30:03 and 141226
                // becomes 14-12-26. The GGA field "07" shows as "7".
                Assert.Equal("08:30:03", Text(form, "textBoxTime"));
                Assert.Equal("10", Text(form, "textBoxAll"));
                Assert.Equal("7", Text(form, "textBoxsatellite"));
                // The coordinates are compared with float ToString, so the test follows the
                // current culture's number format.
                Assert.Equal(22.21f.ToString(), Text(form, "textBoxLa"));
                Assert.Equal(114.11f.ToString(), Text(form, "textBoxLo"));
                Assert.NotEqual("", Text(form, "textBoxBeginTime"));
                Assert.NotEqual("", Text(form, "textBoxAccess"));
                // int.Parse throws, failing the test, unless the elapsed time is a whole number.
                int.Parse(Text(form, "textBoxSpend"));

                Click(form, "btnStopGPS");
                Assert.True(Ui.Find<Button>(form, "btnGet").Enabled);
                Assert.False(Ui.Find<Button>(form, "btnStopGPS").Enabled);
            });
        }

        [Fact]
        public void ReceiveDataWithoutAReceiverShowsTheSerialPortMessage()
        {
            // A missing NMEA file makes Gps_OpenSerial throw an IOException, which the form
            // reports with this message.
            Environment.SetEnvironmentVariable("GPS_NMEA", Path.Combine(dir, "missing.nmea"));
            WithMain(form =>
            {
                Assert.Equal("The serial port can not open properly, check the serial port is occupied", ClickAndCloseMessageBox(form, "btnGet"));
                Assert.Equal("", Text(form, "textBoxBeginTime"));
            });
        }

        [Fact]
        public void AssistanceReplyIsHandedToTheReceiverWhenTheServerAnswers()
        {
            string server = typeof(AgpsServer.Program).Assembly.Location;
            // The server runs under mono in its own process. Its standard output is redirected so
            // the test can wait for its first line.
            Process process = Process.Start(new ProcessStartInfo("mono", "\"" + server + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            try
            {
                // Reading the listening line makes sure the server is up before the form contacts
                // it.
                Assert.NotNull(process.StandardOutput.ReadLine());
                WithMain(form =>
                {
                    Click(form, "btnGet");
                    // The aid file appears only on the first append made by Gps_SendData.
                    Assert.True(Ui.PumpUntil(() => File.Exists(aid), 8000));
                    byte[] sent = File.ReadAllBytes(aid);
                    // 56 bytes are the 48-byte payload plus 8 bytes of framing. The reply is
                    // passed on with its headers unchanged.
                    string head = "Content-Length: 56\r\nContent-Type: application/ubx\r\n\r\n";
                    Assert.Equal(head, Encoding.ASCII.GetString(sent, 0, head.Length));
                    Assert.Equal(head.Length + 56, sent.Length);
                    Assert.Equal(new byte[] { 0xB5, 0x62, 0x0B, 0x01 }, new ArraySegment<byte>(sent, head.Length, 4));
                    // Latitude sits 6 bytes into the message, after sync, class, id and length:
                    // 22.21 x 1e7 = 222100000. Longitude follows at 10: 114.11 x 1e7 = 1141100000.
                    // Together they show the form sent the fix position.
                    Assert.Equal(222100000, BitConverter.ToInt32(sent, head.Length + 6));
                    Assert.Equal(1141100000, BitConverter.ToInt32(sent, head.Length + 10));
                });
            }
            finally
            {
                // The server loops forever, so it is killed here.
                if (!process.HasExited) process.Kill();
            }
        }

        [Fact]
        public void WithoutAServerNothingIsHandedOnAndTheGpsPageStillWorks()
        {
            WithMain(form =>
            {
                Click(form, "btnGet");
                // With no server listening, nothing reaches the aid file after 6.5 s, and the NMEA
                // data still fills the time field.
                Ui.Pump(6500);
                Assert.False(File.Exists(aid));
                Assert.Equal("08:30:03", Text(form, "textBoxTime"));
            });
        }

        [Fact]
        public void ClosingWhileReadingAndReceivingStopsEverythingWithoutError()
        {
            Ui.Run(() =>
            {
                FrmMain form = new FrmMain();
                form.Show();
                Click(form, "btnRead");
                Assert.True(Ui.PumpUntil(() => Ui.Find<ListView>(form, "listViewRecords").Items.Count == 2, 3000));
                Click(form, "btnGet");
                // Closing starts while both the tag reading and the GPS receiving are running.
                Ui.Pump(600);
                form.Close();
                Ui.Pump(1500);
                // Close on a modeless shown form disposes it; the pump in between gives the
                // readers time to stop after the close.
                Assert.True(form.IsDisposed);
            });
        }
    }
}
