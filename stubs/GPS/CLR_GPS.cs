// Stand-in for the handheld's GPS module library (WincePda.Chinese.GPS.CLR_GPS), which is not here.
// The receiver's output is the NMEA file named by the environment variable GPS_NMEA; what is sent to
// the receiver is appended to the file named by GPS_AID. AnalysisGPSData parses NMEA 0183 for real.
using System;
using System.Globalization;
using System.IO;

namespace WincePda.Chinese.GPS
{
    public class CLR_GPS
    {
        public struct gpsItem
        {
            public string allSatellite;
            public string altitude;
            public string currDate;
            public string useSatellite;
            public string UTC_time;
            public float lati;
            public float longi;
        }

        private Stream serial;

        public void PowerOn()
        {
        }

        public void PowerOff()
        {
        }

        /// <summary>Opens the receiver's output; a missing file throws as a missing port would.</summary>
        public bool Gps_OpenSerial()
        {
            string path = Environment.GetEnvironmentVariable("GPS_NMEA");
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                throw new IOException("GPS serial port not found");
            Gps_CloseSerial();
            serial = File.OpenRead(path);
            return true;
        }

        public void Gps_CloseSerial()
        {
            if (serial != null)
                serial.Close();
            serial = null;
        }

        public int Gps_ReceiveData(byte[] buffer, int count)
        {
            return serial == null ? 0 : serial.Read(buffer, 0, count);
        }

        public void Gps_SendData(byte[] data, int count)
        {
            using (FileStream aid = new FileStream(Environment.GetEnvironmentVariable("GPS_AID"), FileMode.Append))
                aid.Write(data, 0, count);
        }

        /// <summary>
        /// Reads every complete NMEA sentence with a valid checksum in the text into the item: RMC gives
        /// the UTC time, the date and, with status A, the position; GGA the satellites in use and the
        /// altitude; GSV the satellites in view. Other fields keep their values.
        /// </summary>
        public void AnalysisGPSData(string text, ref gpsItem item)
        {
            string[] sentences = text.Split('$');
            for (int s = 1; s < sentences.Length; s++)
            {
                string sentence = sentences[s];
                int star = sentence.IndexOf('*');
                if (star < 0 || star + 3 > sentence.Length)
                    continue;
                int sum = 0;
                for (int i = 0; i < star; i++)
                    sum ^= sentence[i];
                int given;
                if (!int.TryParse(sentence.Substring(star + 1, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out given) || given != sum)
                    continue;
                string[] f = sentence.Substring(0, star).Split(',');
                if (f[0].Length != 5)
                    continue;
                switch (f[0].Substring(2))
                {
                    case "RMC":
                        if (f.Length < 10)
                            break;
                        if (f[1].Length >= 6)
                            item.UTC_time = f[1].Substring(0, 6);
                        if (f[9].Length == 6)
                            item.currDate = f[9].Substring(0, 2) + "-" + f[9].Substring(2, 2) + "-" + f[9].Substring(4, 2);
                        if (f[2] == "A")
                        {
                            item.lati = Degrees(f[3], 2, f[4] == "S");
                            item.longi = Degrees(f[5], 3, f[6] == "W");
                        }
                        break;
                    case "GGA":
                        if (f.Length < 10)
                            break;
                        if (f[7].Length > 0)
                            item.useSatellite = int.Parse(f[7], CultureInfo.InvariantCulture).ToString();
                        if (f[9].Length > 0)
                            item.altitude = f[9];
                        break;
                    case "GSV":
                        if (f.Length > 3 && f[3].Length > 0)
                            item.allSatellite = int.Parse(f[3], CultureInfo.InvariantCulture).ToString();
                        break;
                }
            }
        }

        /// <summary>Turns NMEA's ddmm.mmmm (dddmm.mmmm for longitude) into decimal degrees.</summary>
        private static float Degrees(string value, int degreeDigits, bool negative)
        {
            double degrees = double.Parse(value.Substring(0, degreeDigits), CultureInfo.InvariantCulture)
                + double.Parse(value.Substring(degreeDigits), CultureInfo.InvariantCulture) / 60.0;
            return (float)(negative ? -degrees : degrees);
        }
    }
}
