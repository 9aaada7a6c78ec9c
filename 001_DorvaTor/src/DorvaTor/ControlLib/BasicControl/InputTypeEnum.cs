namespace DorvaTor.ControlLib.BasicControl
{
    /// <summary>
    /// 输入框的样式
    /// </summary>
    public enum InputTypeEnum { String, Integer, Decimal }
}
