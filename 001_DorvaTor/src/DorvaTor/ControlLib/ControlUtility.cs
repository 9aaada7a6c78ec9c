/*
 * Centres a form on the primary screen's working area, which leaves out the taskbar, by switching
 * it to manual placement and setting its top-left corner.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DorvaTor.ControlLib
{
    /// <summary>
    /// 控件辅助类
    /// </summary>
    public static class ControlUtility
    {
        /// <summary>
        /// 将窗体居中到屏幕
        /// </summary>
        /// <param name="form"></param>
        public static void SetControlCenterScreen(Form form)
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            form.StartPosition = FormStartPosition.Manual;
            // For a 240x320 area at the origin and a 200x100 form this gives (20, 110).
            form.Location = new Point(area.Left + (area.Width - form.Width) / 2, area.Top + (area.Height - form.Height) / 2);
        }
    }
}
