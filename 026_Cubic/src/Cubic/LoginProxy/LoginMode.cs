namespace Cubic.LoginProxy
{
    /// <summary>
    /// Cubic.Logon.dll与Cubic.Wizard.dll 接口定义：
    ///     登录向导模块是在登录窗口加载后显示
    /// 登录向导中使用是的登录的起始界面,用于登录向导模式
    /// </summary>
    internal enum LoginMode
    {
        /// <summary>常规登录,使用原有登录界面,由Cubic.Logon.dll调用</summary>
        NormalLogin = 'L',
        /// <summary>服务登录,受向导控制,控制隔离模式从服务模式登录,转为,由Cubic.Logon.dll调用</summary>
        ServiceLogin = 'S',
        /// <summary>验证授权码,检查授权码是否存在,受向导控制,由Cubic.Wizard.dll来调用</summary>
        AuthCodeCheck = 'A',
        /// <summary>登录ID检查,检查登录ID是否以存在,由Cubic.Wizard.dll调用</summary>
        LoginIdCheck = 'E'
    }
}
