/*
 * Draws a thin indeterminate progress bar in which a small image block slides right across the
 * control and jumps back to the left edge in a loop. A background thread drives the loop by
 * posting UI updates with BeginInvoke. The new Visible and Enabled properties start and stop that
 * thread outside the designer. Resizing pins the height at 7 and keeps the width at 130 or more.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace DorvaTor.ControlLib.BasicControl
{
    /// <summary>
    /// 自定义进度条类
    /// </summary>
    public class ProgressBarEx : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.PictureBox pictureBox1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBarEx));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(23, 7);
            // 
            // ProgressBarEx
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.Controls.Add(this.pictureBox1);
            this.Enabled = false;
            this.Name = "ProgressBarEx";
            this.Size = new System.Drawing.Size(130, 7);
            this.Resize += new System.EventHandler(this.ProgressBarEx_Resize);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shared between the animation thread and the UI-thread delegates. True means the block
        /// moves right on the next tick, and false means it is reset to the left edge.
        /// </summary>
        private bool go = true;

        public ProgressBarEx()
        {
            //初始化组件
            InitializeComponent();
            // Goes through the new Visible setter, so the control starts hidden with no thread;
            // setting Visible to true later starts the animation.
            Visible = false;
        }

        #region 通过线程实现进度

        #region 定待刷新的方式

        /// <summary>
        /// 显示进度状态
        /// </summary>
        private void ProgressGo()
        {
            // Each delegate is built once and then reused on every tick instead of being allocated
            // every 40 ms.
            ChangeProgressHandler moveBlock = null;
            ChangeProgressHandler restartBlock = null;
            while (true)
            {
                //属性设置和多线程操作，在Invoke中防止主线程阻塞
                if (go)
                {
                    if (moveBlock == null)
                        moveBlock = delegate
                        {
                            // The block moves 3 px per 40 ms tick, about 75 px per second. Once it
                            // reaches the right edge, restartBlock puts it back at the start.
                            pictureBox1.Left += 3;
                            if (pictureBox1.Left >= this.Width)
                                go = false;
                        };
                    // BeginInvoke posts without waiting, so the loop never blocks on the UI thread
                    // while the update itself runs there.
                    BeginInvoke(moveBlock);
                }
                else
                {
                    if (restartBlock == null)
                        restartBlock = delegate
                        {
                            pictureBox1.Left = 0;
                            go = true;
                        };
                    BeginInvoke(restartBlock);
                }
                Thread.Sleep(40);
            }
        }

        private void StartThread()
        {
            // BeginInvoke needs a window handle, so the handle is created before the thread first
            // posts to it.
            if (!IsHandleCreated) CreateHandle();
            if (t == null)
            {
                t = new System.Threading.Thread(new ThreadStart(ProgressGo));
                t.IsBackground = true;
                t.Start();
            }
            else if (!t.IsAlive)
            {
                t.Start();
            }
        }

        /// <summary>
        /// 停止刷新
        /// </summary>
        private void StopThread()
        {
            if (t != null)
            {
                // The loop in ProgressGo has no exit, so Abort is what ends it; clearing t lets
                // StartThread create a new thread.
                t.Abort();
                t = null;
            }
        }
        #endregion

        private System.Threading.Thread t;

        #endregion

        /// <summary>
        /// 设置控件的Enabled样式
        /// </summary>
        public new bool Enabled
        {
            set
            {
                // InitializeComponent sets Enabled to false through this setter, so the control
                // takes no input and Visible alone drives the animation.
                base.Enabled = value;
                //设计时模式下不显示进度
                if (this.Site == null)
                {
                    if (value)
                    {
                        pictureBox1.Left = 0;
                        pictureBox1.Visible = true;
                        StartThread();
                    }
                    else
                    {
                        pictureBox1.Visible = false;
                        StopThread();
                    }
                }
            }
            get
            {
                return base.Enabled;
            }
        }

        /// <summary>
        /// 改变可见性时的事件
        /// </summary>
        public new bool Visible
        {
            set
            {
                base.Visible = value;
                if (this.Site == null)
                {
                    if (value)
                    {
                        // Every show restarts the block at the left edge; hiding only stops the
                        // thread and leaves the block where it was.
                        pictureBox1.Left = 0;
                        if (!pictureBox1.Visible)
                            pictureBox1.Visible = true;
                        StartThread();
                    }
                    else
                    {
                        StopThread();
                    }
                }
            }
            get
            {
                return base.Visible;
            }
        }

        /// <summary>
        /// 尺寸改变事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Clamps the size, so a width of 100 becomes 130 and any height becomes 7. Setting
            // Height and Width here raises a resize again, but that pass finds the values already
            // in range.
            Height = 7;//设置高度为7
            if (Width < 130)
                Width = 130;
        }

        private void ProgressBarEx_Resize(object sender, EventArgs e)
        {
            // Same clamp as OnResize, attached to the Resize event in InitializeComponent, so both
            // run on each resize.
            Height = 7;//设置高度为7
            if (Width < 130)
                Width = 130;
        }
    }
}
