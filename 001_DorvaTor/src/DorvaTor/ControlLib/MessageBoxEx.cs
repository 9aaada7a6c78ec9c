/*
 * Shows one shared modal message box with a caption, text, icon and sound, and either an OK button
 * or a Yes/No pair. It returns the user's choice as a DialogResult. Every Show, ShowAsk,
 * ShowWarning and ShowError overload fills in defaults and ends in the five-argument Show, which
 * sets up the controls, plays the sound for the icon and calls ShowDialog. Each button only sets
 * DialogResult, which ends the modal loop and becomes the return value. Because KeyPreview is on,
 * OnKeyDown sees Enter and Backspace first and maps them to the buttons.
 */
using System;
using System.Windows.Forms;
using DorvaTor.ControlLib;
using System.IO;

namespace DorvaTor.ControlLib
{
    /// <summary>
    /// 兼容PC或不兼容PC的消息盒子控件
    /// </summary>
    public class MessageBoxEx : System.Windows.Forms.Form
    {
        /// <summary>
        /// Created lazily on the first Instance call and then reused, so each Show reconfigures the
        /// same form.
        /// </summary>
        private static MessageBoxEx instance = null;
        private static object mutex = new object();
        #region MessageEx的单一实例化机制
        private MessageBoxEx()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 实例化对象
        /// </summary>
        public static MessageBoxEx Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (mutex)
                    {
                        // Checked again inside the lock so that two threads which both saw null
                        // build only one form.
                        if (instance == null)
                        {
                            instance = new MessageBoxEx();
                        }
                    }
                }
                return instance;
            }
        }
        #endregion
        #region 自动释放相关

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblMsg;
        private System.Windows.Forms.PictureBox picImg;
        private System.Windows.Forms.Button btnYes;
        private System.Windows.Forms.Button btnNo;
        /// <summary>
        /// All three buttons sit on the same row, and Show makes either OK alone or Yes and No
        /// visible, never both groups.
        /// </summary>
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

        #endregion

        private void InitializeComponent()
        {
            this.lblMsg = new System.Windows.Forms.Label();
            this.picImg = new System.Windows.Forms.PictureBox();
            this.btnYes = new System.Windows.Forms.Button();
            this.btnNo = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.lblMsg.Location = new System.Drawing.Point(46, 14);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(148, 44);
            // 
            // picImg
            // 
            this.picImg.Location = new System.Drawing.Point(12, 13);
            this.picImg.Name = "picImg";
            this.picImg.Size = new System.Drawing.Size(31, 31);
            // 
            // btnYes
            // 
            this.btnYes.Location = new System.Drawing.Point(22, 61);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(72, 25);
            this.btnYes.TabIndex = 4;
            this.btnYes.Text = "是(&Y)";
            this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
            // 
            // btnNo
            // 
            this.btnNo.Location = new System.Drawing.Point(100, 61);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(72, 25);
            this.btnNo.TabIndex = 5;
            this.btnNo.Text = "否(&N)";
            this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(63, 61);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(72, 25);
            this.btnOK.TabIndex = 6;
            this.btnOK.Text = "确定(&OK)";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // MessageBoxEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(198, 94);
            this.ControlBox = false;
            this.KeyPreview = true;
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnNo);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.picImg);
            this.Name = "MessageBoxEx";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 根据枚举类型加载ICON Image类型
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        private static System.Drawing.Image LoadIcon(MessageBoxExIcon icon)
        {
            // Maps the icon kind to an image from the project resources; any unlisted value falls
            // back to the Msg image.
            switch (icon)
            {
                case MessageBoxExIcon.Ask:
                    return Properties.Resources.Ask;
                case MessageBoxExIcon.Success:
                    return Properties.Resources.Success;
                case MessageBoxExIcon.Error:
                    return Properties.Resources.Error;
                case MessageBoxExIcon.Msg:
                    return Properties.Resources.Msg;
                case MessageBoxExIcon.Warn:
                    return Properties.Resources.Warn;
                default:
                    return Properties.Resources.Msg;
            }
        }

        #region 从原来的Form类继承而来的方式只保留ShowDialog对话框方式
        /// <summary>
        /// 显示消息盒子,此方法基于 Form 类的 ShowDialog 方法以模式对话框方式显示         
        /// </summary>
        /// <param name="text">消息显示字符串</param>
        /// <param name="caption">标题字符串</param>
        /// <param name="buttons">显示按钮类型</param>
        /// <param name="icon">显示ICON的类型</param>
        /// <param name="defaultButton">默认聚焦按钮</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult Show(string text, string caption,
            MessageBoxExButtons buttons, MessageBoxExIcon icon, MessageBoxExDefaultButton defaultButton)
        {
            this.Text = caption;//将消息标题赋值给窗口标题
            lblMsg.Text = text;
            picImg.Image = LoadIcon(icon);//根据ICON类型选取资源文件
            ControlUtility.SetControlCenterScreen(this);//将控件居中到父控件
            #region 按钮控件的显示方式
            // Only YesNo shows the Yes/No pair; OK and any other value show the single OK button.
            switch (buttons)
            {
                case MessageBoxExButtons.OK:
                    btnOK.Visible = true;//仅显示确定按钮
                    btnYes.Visible = btnNo.Visible = false;
                    break;
                case MessageBoxExButtons.YesNo:
                    btnYes.Visible = btnNo.Visible = true;//仅显示是/否按钮
                    btnOK.Visible = false;
                    break;
                default:
                    btnOK.Visible = true;//默认显示确定按钮
                    btnYes.Visible = btnNo.Visible = false;//隐藏是/否按钮
                    break;
            }
            #endregion
            #region 默认按钮聚焦方式
            // None and any other value leave focus alone. Button1 and Button2 focus btnYes and
            // btnNo, so they fit the Yes/No layout.
            switch (defaultButton)
            {
                case MessageBoxExDefaultButton.Button1:
                    btnYes.Focus(); //设置默认聚焦到是按钮
                    break;
                case MessageBoxExDefaultButton.Button2:
                    btnNo.Focus();//设置默认聚焦到否按钮
                    break;
            }
            #endregion
            // SoundPlayer.Play is asynchronous, so the dialog appears without waiting for the
            // sound to finish.
            PlaySound(icon);//播放提示声音
            // Blocks until a button or key handler sets DialogResult, then returns that value to
            // the caller.
            return base.ShowDialog();//此方法基于 Form 类的 ShowDialog 方法以模式对话框方式显示
        }
        /// <summary>
        /// 显示消息盒子,此方法基于 Form 类的 ShowDialog 方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <param name="caption">标题字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult Show(string text, string caption)
        {
            // Plain message with an OK button, the Msg icon and no focused button.
            return this.Show(text, caption, MessageBoxExButtons.OK, MessageBoxExIcon.Msg, MessageBoxExDefaultButton.None);
        }
        /// <summary>
        /// 显示消息盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult Show(string text)
        {
            // Same as the two-argument form, with the fixed default caption that every
            // one-argument overload uses.
            return this.Show(text, "系统提示", MessageBoxExButtons.OK, MessageBoxExIcon.Msg, MessageBoxExDefaultButton.None);
        }
        /// <summary>
        /// 问号类型的消息提示盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <param name="caption">标题字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowAsk(string text, string caption)
        {
            // The only overloads that show Yes/No; Yes gets the focus, and the result is
            // DialogResult.Yes or DialogResult.No.
            return this.Show(text, caption, MessageBoxExButtons.YesNo, MessageBoxExIcon.Ask, MessageBoxExDefaultButton.Button1);
        }
        /// <summary>
        ///  问号类型的消息提示盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowAsk(string text)
        {
            return this.ShowAsk(text, "系统提示");
        }
        /// <summary>
        /// 感叹号类型的消息提示盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <param name="caption">标题字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowWarning(string text, string caption)
        {
            // Warn icon and warning sound with a single OK button.
            return this.Show(text, caption, MessageBoxExButtons.OK, MessageBoxExIcon.Warn, MessageBoxExDefaultButton.None);
        }
        /// <summary>
        /// 感叹号类型的消息提示盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowWarning(string text)
        {
            return this.ShowWarning(text, "系统提示");
        }
        /// <summary>
        /// 叉号类型的消息提示盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <param name="caption">标题字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowError(string text, string caption)
        {
            // Error icon and error sound with a single OK button.
            return this.Show(text, caption, MessageBoxExButtons.OK, MessageBoxExIcon.Error, MessageBoxExDefaultButton.None);
        }
        /// <summary>
        /// 叉号类型的消息提示盒子,此方法基于Form类的ShowDialog方法以模式对话框方式显示
        /// </summary>
        /// <param name="text">消息字符串</param>
        /// <returns></returns>
        public System.Windows.Forms.DialogResult ShowError(string text)
        {
            return this.ShowError(text, "系统提示");
        }
        #endregion

        #region 单击按钮事件
        private void btnYes_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and ShowDialog returns this value.
            this.DialogResult = DialogResult.Yes;
        }

        private void btnNo_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.No;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        #endregion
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
                    // With OK shown, Enter returns OK; otherwise it returns Yes.
                    if (btnOK.Visible)
                    {
                        btnOK_Click(null, null);
                        return;
                    }
                    btnYes_Click(null, null);
                    break;
                case Keys.Back://取消
                    // Backspace returns No whichever buttons are shown, so it also dismisses a box
                    // that only has OK.
                    btnNo_Click(null, null);
                    break;
            }
        }
        #endregion

        /// <summary>
        /// 播放声音
        /// </summary>
        /// <param name="icon">播放声音类型</param>
        public static void PlaySound(MessageBoxExIcon icon)
        {
            //根据类型加载不同声音文件
            MemoryStream ms = null;
            // Ask, Error and Warn each have their own sound, and Success shares the Msg sound; any
            // other value leaves ms null and nothing is played.
            switch (icon)
            {
                case MessageBoxExIcon.Ask:
                    ms = new MemoryStream(Properties.Resources.QuestionSound);
                    break;
                case MessageBoxExIcon.Error:
                    ms = new MemoryStream(Properties.Resources.ErrorSound);
                    break;
                case MessageBoxExIcon.Warn:
                    ms = new MemoryStream(Properties.Resources.WarnSound);
                    break;
                case MessageBoxExIcon.Success:
                case MessageBoxExIcon.Msg:
                    ms = new MemoryStream(Properties.Resources.MsgSound);
                    break;
            }
            // Errors from creating or starting the player are swallowed, so a sound problem does
            // not stop the box from showing.
            try
            {
                if (ms != null)
                {
                    System.Media.SoundPlayer sPlay = new System.Media.SoundPlayer(ms);//初始化声音播放控件
                    sPlay.Play();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
