namespace DorvaTor.ControlLib
{
    /// <summary>
    /// 更新提示文字的代理
    /// </summary>
    public delegate void UpdateMessage(string text);

    /// <summary>
    /// 异步执行的工作代理，传入进度框以便调用ChangeMessage
    /// </summary>
    public delegate void WorkingHandler(AsyncExecuteForm form);

    /// <summary>
    /// 工作完成的代理
    /// </summary>
    public delegate void WorkCompleteHandler();

    /// <summary>
    /// 进度条刷新的代理
    /// </summary>
    public delegate void ChangeProgressHandler();
}
