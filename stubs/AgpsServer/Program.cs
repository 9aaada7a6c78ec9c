// Stand-in for the GPS assistance server that FrmMain asks (agps.u-blox.com, port 46434), which
// can't be had here. It listens on 127.0.0.1:46434, reads one request line
// "cmd=aid;user=...;pwd=...;lat=...;lon=...;pacc=..." and answers with headers and one UBX AID-INI
// message that carries the request's position and accuracy and the current GPS time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AgpsServer
{
    public static class Program
    {
        public const int Port = 46434;

        public static void Main()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
            listener.Start();
            Console.WriteLine("Assistance stand-in listening on 127.0.0.1:{0}", Port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    try
                    {
                        Answer(client.GetStream());
                    }
                    catch (IOException ex)
                    {
                        Console.WriteLine(ex.Message);
                    }
                }
            }
        }

        private static void Answer(NetworkStream stream)
        {
            StringBuilder received = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) >= 0 && b != '\n')
                received.Append((char)b);
            string line = received.ToString().Trim();
            Console.WriteLine("Request: {0}", line);

            Dictionary<string, string> fields = new Dictionary<string, string>();
            foreach (string pair in line.Split(';'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                    fields[pair.Substring(0, eq)] = pair.Substring(eq + 1);
            }
            string cmd;
            byte[] reply;
            if (!fields.TryGetValue("cmd", out cmd) || cmd != "aid")
            {
                reply = Encoding.ASCII.GetBytes("error: unknown command\r\n");
            }
            else
            {
                byte[] ubx = AidIni(Double(fields, "lat"), Double(fields, "lon"), Double(fields, "pacc"), DateTime.UtcNow);
                byte[] head = Encoding.ASCII.GetBytes(string.Format(
                    "Content-Length: {0}\r\nContent-Type: application/ubx\r\n\r\n", ubx.Length));
                reply = new byte[head.Length + ubx.Length];
                head.CopyTo(reply, 0);
                ubx.CopyTo(reply, head.Length);
            }
            stream.Write(reply, 0, reply.Length);
        }

        private static double Double(Dictionary<string, string> fields, string key)
        {
            string value;
            double result;
            return fields.TryGetValue(key, out value) && double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
        }

        /// <summary>
        /// UBX AID-INI (class 0x0B, id 0x01, 48-byte payload): position as latitude and longitude in
        /// 1e-7 degrees with its accuracy in cm, and GPS week and time of week.
        /// </summary>
        private static byte[] AidIni(double lat, double lon, double paccMetres, DateTime utc)
        {
            // GPS time runs 18 leap seconds ahead of UTC since 2017.
            TimeSpan gps = utc.AddSeconds(18) - new DateTime(1980, 1, 6, 0, 0, 0, DateTimeKind.Utc);
            int week = (int)(gps.TotalDays / 7);
            long towMs = (long)(gps - TimeSpan.FromDays(week * 7)).TotalMilliseconds;

            MemoryStream payload = new MemoryStream();
            BinaryWriter w = new BinaryWriter(payload);
            w.Write((int)Math.Round(lat * 1e7));    // ecefXOrLat
            w.Write((int)Math.Round(lon * 1e7));    // ecefYOrLon
            w.Write(0);                             // ecefZOrAlt
            w.Write((uint)(paccMetres * 100));      // posAcc, cm
            w.Write((ushort)0);                     // tmCfg
            w.Write((ushort)week);                  // wn
            w.Write((uint)towMs);                   // tow, ms
            w.Write(0);                             // towNs
            w.Write(2000u);                         // tAccMs
            w.Write(0u);                            // tAccNs
            w.Write(0);                             // clkDOrFreq
            w.Write(0u);                            // clkDAcc
            w.Write(0x23u);                         // flags: position valid, time valid, position as lat/lon
            byte[] body = payload.ToArray();

            byte[] message = new byte[8 + body.Length];
            message[0] = 0xB5;
            message[1] = 0x62;
            message[2] = 0x0B;
            message[3] = 0x01;
            message[4] = (byte)body.Length;
            message[5] = (byte)(body.Length >> 8);
            body.CopyTo(message, 6);
            byte ckA = 0, ckB = 0;
            for (int i = 2; i < 6 + body.Length; i++)
            {
                ckA += message[i];
                ckB += ckA;
            }
            message[6 + body.Length] = ckA;
            message[7 + body.Length] = ckB;
            return message;
        }
    }
}
