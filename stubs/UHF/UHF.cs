// Stand-in for the handheld's UHF reader module library (namespace UHF, static class UHF), which is
// not here. The reader is "there" when the environment variable UHF_TAGS names a readable file: one
// UII in hex a line, its PC word first. While an inventory runs, the tags in that file answer one
// after another, and, since tags stay in the field, again from the first after the last.
using System;
using System.Collections.Generic;
using System.IO;

namespace UHF
{
    public static class UHF
    {
        private static int port = -1;
        private static List<byte[]> tags;
        private static int next;
        private static bool inventory;

        /// <summary>Routes the shared serial port: 0 the UHF module, 3 the GPS.</summary>
        public static void SerialPortSwitch_Ex(int target)
        {
            port = target;
        }

        public static void UHFInit()
        {
        }

        public static bool UHFOpenAndConnect(byte[] result)
        {
            string path = Environment.GetEnvironmentVariable("UHF_TAGS");
            if (port != 0 || string.IsNullOrEmpty(path) || !File.Exists(path))
                return false;
            tags = new List<byte[]>();
            foreach (string line in File.ReadAllLines(path))
            {
                string hex = line.Trim();
                if (hex.Length == 0)
                    continue;
                byte[] uii = new byte[hex.Length / 2];
                for (int i = 0; i < uii.Length; i++)
                    uii[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
                tags.Add(uii);
            }
            next = 0;
            return true;
        }

        public static void UHFFlagCrcOn()
        {
        }

        public static bool UHFInventory(byte flagAnti, byte q)
        {
            Console.WriteLine("UHF inventory: anti-collision {0}, Q {1}", flagAnti, q);
            inventory = tags != null;
            return inventory;
        }

        public static bool UHFGetReceived(int[] len, byte[] uii)
        {
            List<byte[]> field = tags;
            if (!inventory || field == null || field.Count == 0)
                return false;
            byte[] tag = field[next++ % field.Count];
            Array.Copy(tag, uii, tag.Length);
            len[0] = tag.Length;
            return true;
        }

        public static void UHFStopGet()
        {
            inventory = false;
        }

        public static void UHFCloseAndDisconnect()
        {
            inventory = false;
            tags = null;
        }

        public static void UHFFree()
        {
        }
    }
}
