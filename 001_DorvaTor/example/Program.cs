/*
 * Builds a small demo window that stacks the library's input boxes and a column of buttons in a
 * flow panel. Each button exercises one library feature: a yes/no question whose answer goes to
 * the console, an error box, a background task that changes its message, a task whose work throws,
 * and hiding or showing the taskbar. Handlers only call into the library's shared instances and
 * run on the UI thread that Main starts.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using DorvaTor.ControlLib;
using DorvaTor.ControlLib.BasicControl;
using DorvaTor.ControlLib.Win32;
using SerialTest.DefineControl;

namespace Example
{
    /// <summary>
    /// 控件库的示例窗体
    /// </summary>
    public class FrmExample : Form
    {
        /// <summary>
        /// A flow panel places children one after another and wraps, so AddButton only has to
        /// append.
        /// </summary>
        private FlowLayoutPanel panel = new FlowLayoutPanel();

        public FrmExample()
        {
            Text = "DorvaTor.ControlLib";
            ClientSize = new System.Drawing.Size(240, 300);
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            // The input type decides which keystrokes each box accepts.
            panel.Controls.Add(new TextBoxEx { Name = "txtDecimal", InputType = InputTypeEnum.Decimal });
            panel.Controls.Add(new TextBoxEx { Name = "txtInteger", InputType = InputTypeEnum.Integer });
            panel.Controls.Add(new HexTextBox { Name = "txtHex", InputType = InputTypeEnums.Hexadecimal });
            AddButton("Ask", delegate { Console.WriteLine("Answer: " + MessageBoxEx.Instance.ShowAsk("Continue?")); });
            AddButton("Error", delegate { MessageBoxEx.Instance.ShowError("Something failed"); });
            AddButton("Task", delegate
            {
                // The work delegate gets the progress form so it can change the message while it
                // runs; the second delegate runs after the work completes, and true lets the form
                // close by itself.
                AsyncExecuteForm.Instance.ShowMessage("Working...", "Task", delegate(AsyncExecuteForm form)
                {
                    form.ChangeMessage("Step 2 of 2");
                    Thread.Sleep(1500);
                }, delegate { Console.WriteLine("Task complete"); }, true);
            });
            AddButton("Failing task", delegate
            {
                // With false and no completion delegate, the thrown exception's error stays shown
                // until the user dismisses it.
                AsyncExecuteForm.Instance.ShowMessage("Working...", "Task", delegate(AsyncExecuteForm form)
                {
                    throw new InvalidOperationException("no connection");
                }, null, false);
            });
            AddButton("Hide taskbar", delegate { WinCE.VisibleTastBar(false); });
            AddButton("Show taskbar", delegate { WinCE.VisibleTastBar(true); });
        }

        private void AddButton(string text, EventHandler click)
        {
            Button button = new Button { Text = text, Width = 100 };
            button.Click += click;
            panel.Controls.Add(button);
        }

        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new FrmExample());
        }
    }
}
