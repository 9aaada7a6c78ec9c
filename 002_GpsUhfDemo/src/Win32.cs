/*
 * Plays the system beep as the scan prompt tone.
 */
namespace GpsUhfDemo
{
    public static class Win32
    {
        /// <summary>
        /// 播放扫描提示音
        /// </summary>
        public static void PlayScanSound()
        {
            System.Media.SystemSounds.Beep.Play();
        }
    }
}
