using System;
using System.Data;
using System.Windows.Forms;

namespace SerialTest.DefineControl
{
    /// <summary>
    /// 自定义HEX值显示框
    /// </summary>
    class HexTextBox : System.Windows.Forms.TextBox
    {
        private InputTypeEnums inputType;
        /// <summary>
        ///输入框类型
        /// </summary>
        public InputTypeEnums InputType
        {
            get
            {
                return inputType;
            }
            set
            {
                this.inputType = value;
            }
        }
        /// <summary>
        /// 按键按下
        /// </summary>
        /// <param name="e"></param>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            switch (this.inputType)
            {
                // The text is kept as two-digit groups separated by single spaces, as in "AB CD
                // EF", so every third character is a space.
                case InputTypeEnums.Hexadecimal:
                    if (IsHexChar(e.KeyChar))
                    {
                        // The space is added before the typed digit lands. With "AB" (length 2),
                        // 2+1 divides by 3, so the text becomes "AB " and the digit goes after it.
                        // The caret is moved to the end, so the digit is appended.
                        if ((this.Text.Length + 1) % 3 == 0)
                        {
                            this.Text += " ";
                            this.Select(this.Text.Length, 0);
                        }
                        e.Handled = false;
                    }
                    else
                    {
                        // Non-hex keys are rejected here, Backspace included; the block below may
                        // allow it again.
                        e.Handled = true;
                    }
                    //处理BackSpace事件
                    if (e.KeyChar == 8)//BackSpace
                    {
                        if (this.SelectionLength > 0) e.Handled = false;//当为选择模式时
                        else
                        {
                            // Caret after a group's second digit such as 5: in "AB CD" this
                            // selects " CD", so Backspace leaves "AB". After the first group, at 2,
                            // "AB " is selected, so Backspace leaves "CD".
                            if ((this.SelectionStart + 1) % 3 == 0)//如SelectionStart 方法返回2，则这时的位置为"a(1.) $b(2.) c"可以替换内容的位置
                            {

                                // Three characters or fewer is a single group, so the whole text
                                // is cleared instead.
                                if ((this.Text.Length) <= 3)
                                {
                                    this.Text = "";//当为首位时
                                }
                                else
                                    this.Select(Math.Max(this.SelectionStart - 3, 0), 3);
                                e.Handled = false;
                            }
                            // Caret at a group start such as 3: in "AB CD" this selects "AB ", so
                            // Backspace leaves "CD". At 0 there is nothing before the caret.
                            if (this.SelectionStart % 3 == 0)//如SelectionStart 方法返回3，则这时的位置为"a $(1.)b (2.)c"可以替换内容的位置
                            {
                                if ((this.Text.Length) <= 3)
                                {
                                    this.Text = "";//当为首位时
                                }
                                else if (this.SelectionStart > 0)
                                    this.Select(this.SelectionStart - 3, 3);
                                e.Handled = false;
                            }
                        }
                    }
                    break;
                case InputTypeEnums.String:
                    break;
            }
        }
        /// <summary>
        /// 失去焦点处理
        /// </summary>
        /// <param name="e"></param>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            switch (this.inputType)
            {
                case InputTypeEnums.Hexadecimal:
                    if (!string.IsNullOrEmpty(this.Text))
                    {
                        string[] parts = this.Text.Split(' ');
                        // A half-typed last group is padded with a zero, so "AB C" becomes "AB
                        // C0".
                        if (parts[parts.Length - 1].Length == 1)
                        {
                            this.Text += "0";
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// 判断字符是不是16进制的字符
        /// </summary>
        /// <param name="c">键盘按键</param>
        /// <returns></returns>
        private bool IsHexChar(char c)
        {
            if (c >= '0' && c <= '9')
            {
                return true;
            }
            if (c >= 'a' && c <= 'f')
            {
                return true;
            }
            if (c >= 'A' && c <= 'F')
            {
                return true;
            }
            return false;
        }
    }
}
