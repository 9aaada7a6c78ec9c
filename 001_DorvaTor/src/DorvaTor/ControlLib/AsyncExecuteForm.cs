/*
 * Shows one shared modal progress dialog while a caller-supplied work delegate runs on a
 * background thread. ShowMessage stores the work and completion delegates and blocks in
 * ShowDialog. The Load handler then starts the worker, which passes this form to work so the text
 * can be changed through ChangeMessage. On success the worker runs ReleaseForm on the UI thread,
 * which calls the completion delegate and closes the dialog; on an exception UpdateControl swaps
 * the progress bar for the error text and an OK button. Closing hides the progress bar, which also
 * stops its animation thread.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using DorvaTor.ControlLib.BasicControl;

namespace DorvaTor.ControlLib
{
    /// <summary>
    /// 通用异步执行进度框
    /// </summary>
    public class AsyncExecuteForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Built eagerly here, so the locked null check in Instance finds it already set.
        /// </summary>
        private static AsyncExecuteForm instance = new AsyncExecuteForm();
        private static object mutex = new object();
        /// <summary>
        /// 提示语
        /// </summary>
        private string message = string.Empty;
        #region 单一实例
        /// <summary>
        /// Private so that every caller shares the one form returned by Instance.
        /// </summary>
        private AsyncExecuteForm()
        {
            InitializeComponent();
            //不显示光标
            Cursor.Hide();
        }
        /// <summary>
        /// 实例化对象
        /// </summary>
        public static AsyncExecuteForm Instance
        {
            get
            {
                if (instance == null)
                {
                    // The second test inside the lock keeps two threads that both saw null from
                    // each building a form.
                    lock (mutex)
                    {
                        if (instance == null)
                            instance = new AsyncExecuteForm();
                    }
                }
                return instance;
            }
        }
        #endregion

        private System.ComponentModel.IContainer components;
        private ProgressBarEx progressBarEx1;
        private System.Windows.Forms.PictureBox picImg;
        private System.Windows.Forms.Label lblMsg;
        /// <summary>
        /// One-shot 500 ms timer. Only UpdateControl enables it, after a failure, and its tick
        /// closes the dialog when autoClose was requested.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Button btnOK;
        /// <summary>
        /// 自动释放
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AsyncExecuteForm));
            this.picImg = new System.Windows.Forms.PictureBox();
            this.lblMsg = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer();
            this.btnOK = new System.Windows.Forms.Button();
            this.progressBarEx1 = new DorvaTor.ControlLib.BasicControl.ProgressBarEx();
            this.SuspendLayout();
            // 
            // picImg
            // 
            this.picImg.Image = ((System.Drawing.Image)(resources.GetObject("picImg.Image")));
            this.picImg.Location = new System.Drawing.Point(162, 4);
            this.picImg.Name = "picImg";
            this.picImg.Size = new System.Drawing.Size(31, 31);
            // 
            // lblMsg
            // 
            this.lblMsg.Location = new System.Drawing.Point(6, 4);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(152, 32);
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(64, 44);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 25);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "确定(&OK)";
            this.btnOK.Visible = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // progressBarEx1
            // 
            this.progressBarEx1.Location = new System.Drawing.Point(3, 58);
            this.progressBarEx1.Name = "progressBarEx1";
            this.progressBarEx1.Size = new System.Drawing.Size(192, 8);
            this.progressBarEx1.TabIndex = 0;
            // 
            // AsyncExecuteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(198, 73);
            this.ControlBox = false;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.picImg);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.progressBarEx1);
            this.KeyPreview = true;
            this.Name = "AsyncExecuteForm";
            this.Load += new System.EventHandler(this.AsyncExecuteForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.AsyncExecuteForm_Closing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 定时关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Disabling first makes each enable fire at most one tick.
            timer1.Enabled = false;
            if (autoClose)
                this.Close();
        }
        /// <summary>
        /// 在主线程上更新提示文字
        /// </summary>
        /// <param name="text">动态设置的提示文字</param>
        public void ChangeMessage(string text)
        {
            // Called from the worker thread; Invoke runs this same method again on the UI thread
            // and waits until the label is set.
            if (this.InvokeRequired)
            {
                UpdateMessage update = new UpdateMessage(ChangeMessage);
                this.Invoke(update, new object[] { text });
                return;
            }
            lblMsg.Text = text;
        }

        /// <summary>
        /// 在主线程上更新进度条提示语
        /// </summary>
        /// <param name="msg"></param>
        public void UpdateControl(string msg)
        {
            // Same marshalling as ChangeMessage, but this switches the dialog into its error
            // state: message shown, OK button and Enter key active, progress bar hidden, close
            // timer started.
            if (this.InvokeRequired)
            {
                UpdateMessage update = new UpdateMessage(UpdateControl);
                this.Invoke(update, new object[] { msg });

                return;
            }
            lblMsg.Text = msg;
            btnOK.Visible = true;
            timer1.Enabled = true;
            progressBarEx1.Visible = false;
        }
        /// <summary>
        /// 以异步进度提示方式弹出窗口
        /// </summary>
        /// <param name="text">窗口进度提示字符串</param>
        /// <param name="caption">窗体标题</param>
        /// <param name="work">要执行的代理</param>
        public void ShowMessage(string text, string caption, WorkingHandler work, WorkCompleteHandler complete, bool autoClose)
        {
            // The form is reused across calls, so each call resets the timer, progress bar,
            // delegates and success flag left from the previous run.
            timer1.Enabled = false;
            progressBarEx1.Visible = true;
            lblMsg.Text = message = text;
            this.Text = caption;
            this.work = work;
            this.complete = complete;
            this.autoClose = autoClose;
            this.success = false;
            // Processes pending messages before ShowDialog blocks; ShowDialog raises Load, which
            // starts the worker.
            Application.DoEvents();
            this.ShowDialog();
        }

        /// <summary>
        /// 异步执行的函数
        /// </summary>
        private void WorkingFunction()
        {
            // success is set only if work returns without throwing; a null work counts as success
            // and closes the dialog at once.
            try
            {
                if (work != null)
                {
                    work(this);
                }
                //设置控件成功标志
                success = true;
            }
            catch (Exception ex)
            {
                // On failure success stays false, so ReleaseForm is skipped and the dialog waits
                // for OK, Enter or the autoClose timer.
                string msg = string.Format("发生异常:{0}", ex.Message);
                this.UpdateControl(msg);
            }

            // ReleaseForm calls the completion delegate and Close, so it must run on the UI
            // thread.
            if (success)
                this.Invoke(new WorkCompleteHandler(ReleaseForm));
        }

        private void ReleaseForm()
        {
            // An exception from the completion delegate is swallowed and the dialog still closes.
            try
            {
                if (complete != null)
                    complete();//释放代理
                this.Close();
            }
            catch
            {
                this.Close();
            }
        }

        private void AsyncExecuteForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // ProgressBarEx's own Visible setter also stops its animation thread when set to
            // false.
            progressBarEx1.Visible = false;
            timer1.Enabled = false;
            if (t != null)
                t.Abort();
        }
        /// <summary>
        /// 初始化UI后加载的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AsyncExecuteForm_Load(object sender, EventArgs e)
        {
            btnOK.Visible = false;
            ControlUtility.SetControlCenterScreen(this);//将控件居中到父控件
            Application.DoEvents();
            try
            {
                // A worker left from a previous run is aborted before a new one starts, and any
                // error from that is ignored.
                if (t != null)
                    t.Abort();
            }
            catch
            { }
            t = null;
            t = new System.Threading.Thread(new ThreadStart(WorkingFunction));
            // A background thread does not keep the process alive if the application exits while
            // work is running.
            t.IsBackground = true;
            t.Start();//因为加载进度条的同时需要运行后台线程来完成某事务 所以需要一个载体
        }
        #region 异步方法和线程声明
        /// <summary>
        /// 处理数据的代理
        /// </summary>
        private WorkingHandler work;

        /// <summary>
        /// 完成工作的代理
        /// </summary>
        private WorkCompleteHandler complete;

        /// <summary>
        /// 操作成功标志
        /// </summary>
        private bool success = false;

        /// <summary>
        /// 处理完业务自动关闭窗体
        /// </summary>
        private bool autoClose = false;

        /// <summary>
        /// 异步线程声明
        /// </summary>
        private Thread t = null;
        #endregion

        private void btnOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        #region 处理快捷键
        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                case Keys.Enter://确认
                    // OK is shown only in the error state, so Enter does nothing while the work is
                    // still running.
                    if (btnOK.Visible)
                    {
                        btnOK_Click(null, null);
                    }
                    break;
            }
        }
        #endregion
    }

}
