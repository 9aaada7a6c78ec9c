using System;
using System.Data;
using System.Windows.Forms;

namespace DorvaTor.ControlLib.BasicControl
{
    public class TextBoxEx : System.Windows.Forms.TextBox
    {
        private InputTypeEnum inputType;
        /// <summary>
        /// 输入框的样式
        /// </summary>
        public InputTypeEnum InputType
        {
            get
            {
                return inputType;
            }
            set
            {
                inputType = value;       
                //当是整数或者小数时 若字段为空 则文本显示零
                if (value == InputTypeEnum.Integer || value == InputTypeEnum.Decimal)
                {
                    // Switching to Integer or Decimal turns empty or whitespace-only text into
                    // "0". Any other text is kept.
                    if (string.IsNullOrEmpty(Text.Trim()))
                        Text = "0";
                }
            }
        }
        private bool canSelectAll = true;
        /// <summary>
        /// 获得焦点时，是否全选内容
        /// </summary>
        public bool CanSelectAll
        {
            get
            {
                return canSelectAll;
            }
            set
            {
                canSelectAll = value;
            }
        }
        /// <summary>
        ///  获得焦点，全选文字
        /// </summary>
        /// <param name="e"></param>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e); 
            if (this.CanSelectAll)//选择文字
            {
                this.SelectAll();
            }
            else//将光标移动到文字最后
            {
                this.Select(this.Text.Length, 0);
            }
        }
        /// <summary>
        /// 回车按下向外引发的事件
        /// </summary>
        public event EventHandler KeyDownEnter;

        #region 预处理按键消息
        /// <summary>
        /// 按键事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            switch (e.KeyCode)
            {
                // Up and Down move focus to the previous or next tab-stop control in the parent,
                // wrapping around. Parent is used without a check, so it must be set.
                case Keys.Up:    // ↑  
                    this.Parent.SelectNextControl(this, false, true, false, true);
                    break;
                case Keys.Enter:    //回车
                    if (KeyDownEnter != null)
                        KeyDownEnter(this, e);
                    break;
                case Keys.Down:    // ↓ 
                    this.Parent.SelectNextControl(this, true, true, false, true);
                    break;
                // The * key appends a decimal point at the end, only in Decimal mode and at most
                // once, and puts the caret after it.
                case Keys.Multiply:    //*
                    if (this.inputType == InputTypeEnum.Decimal)//小数
                    {
                        if (this.Text.IndexOf(".") < 0)//未打小数点
                        {
                            this.Text = this.Text + ".";
                            this.SelectionStart = this.Text.Length;
                        }
                    }                        
                    break;
            }
        }
        #endregion
        /// <summary>
        /// 按键按下
        /// </summary>     
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            switch (this.inputType)
            {
                case InputTypeEnum.Integer://数字文本框
                    // Integer mode accepts only digits and Backspace (8).
                    if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar != 8)
                    {
                        e.Handled = true;
                    }
                    break;
                case InputTypeEnum.Decimal://小数文本框
                    // In Decimal mode, digits and Backspace always pass. Every other character
                    // goes to CheckInput, where true means reject.
                    if (e.KeyChar < '0' || e.KeyChar > '9')
                    {
                        if (e.KeyChar != 8)
                        {
                            if (CheckInput(e.KeyChar))//判断输入框字符正确性
                            {
                                e.Handled = true;
                            }
                        }
                    }
                    break;
            }
        }

        #region 判断输入框字符正确性
        //判断输入框字符正确性
        private bool CheckInput(char value)
        {
            // Returns true to reject. A '.' is accepted only when the caret is not at the start,
            // the text is not empty and has no '.' yet. For example, "12" with the caret at 2
            // becomes "12.", while a second '.' in "1.5" is refused. Every other character is
            // rejected.
            bool flag = false;
            switch (value)
            {
                case '.':
                    if (this.SelectionStart == 0)
                        flag = true;
                    else if (this.TextLength == 0)
                        flag = true;
                    else if (this.Text.IndexOf(value) >= 0)
                        flag = true;
                    break;
                default:
                    flag = true;
                    break;
            }
            return flag;
        }
        #endregion
    }
}
