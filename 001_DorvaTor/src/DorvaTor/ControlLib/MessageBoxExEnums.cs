namespace DorvaTor.ControlLib
{
    /// <summary>
    /// 消息盒子的按钮类型
    /// </summary>
    public enum MessageBoxExButtons { OK, YesNo }

    /// <summary>
    /// 消息盒子的图标类型
    /// </summary>
    public enum MessageBoxExIcon { Ask, Success, Error, Msg, Warn }

    /// <summary>
    /// 消息盒子的默认聚焦按钮
    /// </summary>
    public enum MessageBoxExDefaultButton { None, Button1, Button2 }
}
