/*
 * Wraps two Windows CE API calls from coredll.dll to show or hide the system taskbar window, which
 * it finds by its class name.
 */
using System.Runtime.InteropServices;

namespace DorvaTor.ControlLib.Win32
{
    /// <summary>
    /// CeControlLib.WinCE 操作类，封装了WinCE常用Win32 API
    /// </summary>
    public static class WinCE
    {
        /// <summary>
        /// Standard ShowWindow command values for showing and hiding a window.
        /// </summary>
        private const int SW_SHOW = 5;
        private const int SW_HIDE = 0;

        /// <summary>
        /// 根据窗口标题或窗口类名查找窗口，如果没有找到返回0
        /// </summary>
        [DllImport("coredll.dll")]
        internal extern static int FindWindow(string lpClassName, string lpWindowName);

        /// <summary>
        /// 根据窗口句柄设置窗口显示类型
        /// </summary>
        [DllImport("coredll.dll")]
        internal extern static int ShowWindow(int hwnd, int nCmdShow);


        /// <summary>
        /// 显示/隐藏底部WinCE任务栏
        /// </summary>
        /// <param name="visible"></param>
        public static void VisibleTastBar(bool visible)
        {
            // Looks the window up by class name only. If no taskbar window exists, the handle is 0
            // and nothing changes.
            int hwnd = FindWindow("HHTaskBar", null);
            if (hwnd != 0)
                ShowWindow(hwnd, visible ? SW_SHOW : SW_HIDE);
        }
    }
}
