namespace SerialTest.DefineControl
{
    /// <summary>
    /// HEX值显示框的输入类型
    /// </summary>
    public enum InputTypeEnums { Hexadecimal, String }
}
