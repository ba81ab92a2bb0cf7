namespace Cubic.Localization {
    /// <summary>
    /// Static class named MessageBox inside this namespace; unqualified uses here can shadow
    /// System.Windows.Forms.MessageBox.
    /// </summary>
    public static class MessageBox {
        /// <summary>
        /// Format string; {0} receives the missing path via string.Format.
        /// </summary>
        public static string PathNotFound = @"路径不存在：{0}！";
    }


    // Cubic
    public static class Cubic {
        // Cubic logon form
        public static string LogonTitle = @"登录 Cubic";
        /// <summary>
        /// Space between characters is part of the label text.
        /// </summary>
        public static string LogonBtnSingon = @"登 录";
        public static string LogonBtnCancel = @"取 消";
        public static string LogonLabID = @"帐 号:";
        public static string LogonLabPwd = @"密 码:";

    }

    // Cubic.Wizard
    public static class Wizard {
        // Header of a tab added in the window designer
        public static string DefaultTabItemHeader = @"新页面";
    }

}
