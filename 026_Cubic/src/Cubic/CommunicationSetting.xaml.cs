/*
 * Edits and saves the SOCKS5 proxy settings in a dialog whose data context is the window itself,
 * so its controls bind to its own dependency properties and commands. On opening,
 * LoadProxySettings fills those properties from the common config, decrypting the stored password
 * into the password box. Confirm checks the IP and port, writes a new ProxySetting with a
 * DES-encrypted password, and, if the proxy is on, copies the values into the static
 * ConnectionCenter fields. If it is off, it blanks them. Test uses the same checks, then opens a
 * TCP connection and runs the proxy handshake without saving anything.
 */
using Cubic.Config;
using Cubic.Config.System;
using Cubic.Connection;
using QuadeRia.Common.Helpers;
using Cubic.Wizard;

using System;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Input;
using System.Text.RegularExpressions;

using Encryption;

namespace Cubic
{
  /// <summary>
  /// CommunicationSetting.xaml 的交互逻辑
  /// </summary>
  public partial class CommunicationSetting : Window
  {
    #region Dependency Proeprty
    /// <summary>
    /// Each registration binds two-way by default, so the XAML controls write back without setting
    /// Mode. The port is kept as a string so any typed text can stay in the box until TryGetPortNum
    /// parses it.
    /// </summary>
    public static readonly DependencyProperty IsUsingProxyProperty = DependencyProperty.Register("IsUsingProxy", typeof(bool), typeof(CommunicationSetting), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    /// <summary>
    /// 代理IP地址
    /// </summary>
    public static readonly DependencyProperty ProxyServerIPProperty = DependencyProperty.Register("ProxyServerIP", typeof(string), typeof(CommunicationSetting), new FrameworkPropertyMetadata("127.0.0.1", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    /// <summary>
    /// 端口号
    /// </summary>
    public static readonly DependencyProperty ProxyServerPortProperty = DependencyProperty.Register("ProxyServerPort", typeof(string), typeof(CommunicationSetting), new FrameworkPropertyMetadata("1080", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    /// <summary>
    /// 用户名
    /// </summary>
    public static readonly DependencyProperty ProxyUserIdProperty = DependencyProperty.Register("ProxyUserId", typeof(string), typeof(CommunicationSetting), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    /// <summary>
    /// 代理密码
    /// </summary>
    public static readonly DependencyProperty ProxyPasswordProperty = DependencyProperty.Register("ProxyPassword", typeof(string), typeof(CommunicationSetting), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));
    #endregion

    /// <summary>
    /// 是否使用代理
    /// </summary>
    public bool IsUsingProxy
    {
      get { return (bool)GetValue(IsUsingProxyProperty); }
      set { SetValue(IsUsingProxyProperty, value); }
    }

    /// <summary>
    /// 代理IP地址
    /// </summary>
    public string ProxyServerIP
    {
      get { return (string)GetValue(ProxyServerIPProperty); }
      set { SetValue(ProxyServerIPProperty, value); }
    }

    /// <summary>
    /// 端口号
    /// </summary>
    public string ProxyServerPort
    {
      get { return (string)GetValue(ProxyServerPortProperty); }
      set { SetValue(ProxyServerPortProperty, value); }
    }

    /// <summary>
    /// 用户名
    /// </summary>
    public string ProxyUserId
    {
      get { return (string)GetValue(ProxyUserIdProperty); }
      set { SetValue(ProxyUserIdProperty, value); }
    }

    /// <summary>
    /// 代理密码
    /// </summary>
    public string ProxyPassword
    {
      get { return (string)GetValue(ProxyPasswordProperty); }
      set { SetValue(ProxyPasswordProperty, value); }
    }

    /// <summary>
    /// 确定命令
    /// </summary>
    public ICommand ConfirmCommand { get; private set; }

    /// <summary>
    /// 取消命令
    /// </summary>
    public ICommand CancelCommand { get; set; }

    /// <summary>
    /// 测试代理命令
    /// </summary>
    public ICommand TestProxyCommand { get; set; }

    /// <summary>
    /// The steps run in order: load the XAML, then create the commands, then set DataContext, then
    /// read the config.
    /// </summary>
    public CommunicationSetting()
    {
      InitializeComponent();

      // The command properties raise no change notification, so they are assigned before
      // DataContext is set, which lets the bindings see them on their first evaluation.
      ConfirmCommand = new ControlCommand(_ => ConfirmProxySetting());
      CancelCommand = new ControlCommand(_ => CloseWindow());

      TestProxyCommand = new ControlCommand(_ => TestProxy());

      //设置数据源
      DataContext = this;

      //加载代理配置
      LoadProxySettings();
    }

    #region Private Method
    /// <summary>
    /// 加载代理配置
    /// </summary>
    private void LoadProxySettings()
    {
      ProxySetting proxySettingCfg = null;
      //获取SOCKS代理配置信息
      ConfigTool.GetNodeInCommonConfig(out proxySettingCfg);
      if (proxySettingCfg != null)
      {
        this.IsUsingProxy = proxySettingCfg.IsUsingProxy;
        // An empty stored IP means only the on/off flag is loaded, and the port, user and password
        // keep their defaults.
        if (!string.IsNullOrEmpty(proxySettingCfg.ProxyServerIP))
        {
          this.ProxyServerIP = proxySettingCfg.ProxyServerIP;
          this.ProxyServerPort = proxySettingCfg.Port.ToString();
          this.ProxyUserId = proxySettingCfg.UserName;
          //解密后检验
          if (!string.IsNullOrEmpty(proxySettingCfg.Password))
          {
            // The decrypted text is also written into pbBox, because save and test read the
            // password from that box, not from the ProxyPassword property.
            this.ProxyPassword = EncryptManager.GetEncryptUtil(EncryptAlgorithms.DES).Decrypt(proxySettingCfg.Password);
            this.pbBox.Password = this.ProxyPassword;
          }
        }
      }
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
      CloseWindow();
    }

    private void Window_MouseMove(object sender, MouseEventArgs e)
    {
      // DragMove is called only while the left button is down, since WPF throws if it is called
      // without it.
      if (e.LeftButton == MouseButtonState.Pressed)
      {
        DragMove();
      }
    }

    /// <summary>
    /// 退出对话框
    /// </summary>
    private void CloseWindow()
    {
      this.Close();
    }

    /// <summary>
    /// 确定配置代理设置
    /// </summary>
    private void ConfirmProxySetting()
    {
      // Validation runs before anything else, whether or not the proxy is enabled, so a disabled
      // proxy still needs a well-formed IP and port before it can be saved.
      try
      {
        //验证IP
        if (!IsIPAddressValid()) return;

        //验证端口号
        ushort portNum;
        if (!TryGetPortNum(out portNum)) return;


        // When the proxy is off, the live ConnectionCenter values are blanked, and the port is set
        // to 0, before the config is written.
        if (IsUsingProxy == false)
        {
          //没有选择使用代理，则清空代理相关的信息
          Cubic.Connection.ConnectionCenter.ProxyServerIP = string.Empty;
          Cubic.Connection.ConnectionCenter.ProxyServerPort = 0;
          Cubic.Connection.ConnectionCenter.ProxyUser = string.Empty;
          Cubic.Connection.ConnectionCenter.ProxyPassword = string.Empty;
        }

        //保存配置
        ProxySetting proxySettingCfg = SaveProxySetting(portNum);

        // Only an enabled proxy pushes the new values into ConnectionCenter. The saved config is
        // passed along, so its password arrives still encrypted.
        if (IsUsingProxy)
        {
          //设置代理参数
          SetProxySetting(proxySettingCfg);
        }

        MessageBox.Show("代理服务器配置信息保存成功!", "提示", MessageBoxButton.OK);
        // The window closes only after a successful save. Any exception goes to the catch below,
        // and the dialog stays open.
        CloseWindow();
      }
      catch (Exception ex)
      {
        LogHelper.LogErrMsg(ex, "保存代理服务器配置出错");
        MessageBox.Show("保存代理服务器配置出错", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// 保存代理设置
    /// </summary>
    /// <param name="portNum">端口</param>
    private ProxySetting SaveProxySetting(ushort portNum)
    {
      // The password box value is copied into ProxyPassword first, so the text that gets encrypted
      // is what the user typed now.
      this.ProxyPassword = pbBox.Password;
      ProxySetting proxySettingCfg = new ProxySetting();
      proxySettingCfg.IsUsingProxy = this.IsUsingProxy;
      // The mode is always written as SOCKS5, whatever the dialog shows.
      proxySettingCfg.ProxyMode = "SOCKS5";
      proxySettingCfg.ProxyServerIP = this.ProxyServerIP;
      proxySettingCfg.Port = portNum;
      proxySettingCfg.UserName = this.ProxyUserId;
      //保存时加密
      proxySettingCfg.Password = EncryptManager.GetEncryptUtil(EncryptAlgorithms.DES).Encrypt(this.ProxyPassword);
      //保存为自定义配置
      ConfigTool.SaveCommonConfig(proxySettingCfg);
      // The returned object holds the encrypted password, and SetProxySetting decrypts it again.
      return proxySettingCfg;
    }

    /// <summary>
    /// 测试代理
    /// </summary>
    private void TestProxy()
    {
      try
      {
        //验证IP
        if (!IsIPAddressValid()) return;

        //验证端口号
        ushort portNum;
        if (!TryGetPortNum(out portNum)) return;

        this.ProxyPassword = pbBox.Password;

        // The TcpClient constructor connects to the proxy right away. The using block disposes it
        // after the handshake, so a test leaves no connection open.
        using (TcpClient client = new TcpClient(this.ProxyServerIP, portNum))
        {
          client.NoDelay = true;

          // The same proxy address and port are passed as the handshake arguments, along with the
          // current user and password. If it fails, it throws into the catch below.
          SocketProxy.ProxyConnect(client.Client, this.ProxyServerIP, portNum, this.ProxyUserId, this.ProxyPassword);
        }

        MessageBox.Show("成功连接到代理服务器!", "提示", MessageBoxButton.OK);
      }
      catch (Exception ex)
      {
        // Any connection or handshake failure is shown with its raw exception message and is not
        // logged.
        MessageBox.Show(ex.Message, "错误", MessageBoxButton.OK, MessageBoxImage.Error);
      }
    }

    /// <summary>
    /// 校验IP地址
    /// </summary>
    private bool IsIPAddressValid()
    {
      if (String.IsNullOrWhiteSpace(this.ProxyServerIP))
      {
        MessageBox.Show("请输入代理服务器IP地址!", "提示", MessageBoxButton.OK);
        return false;
      }
      string regex = @"^([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])\.([01]?\d\d?|2[0-4]\d|25[0-5])$";
      Regex objReg = new Regex(regex);
      if (!objReg.IsMatch(this.ProxyServerIP))
      {
        MessageBox.Show("代理服务器IP地址不正确!", "提示", MessageBoxButton.OK);
        return false;
      }
      return true;
    }

    /// <summary>
    /// 校验端口号
    /// </summary>
    private bool TryGetPortNum(out ushort port)
    {
      port = 0;
      if (String.IsNullOrWhiteSpace(this.ProxyServerPort))
      {
        MessageBox.Show("请输入代理服务器端口地址!", "提示", MessageBoxButton.OK);
        return false;
      }

      // ushort.TryParse accepts 0 to 65535. So "1080" gives 1080, "70000" or "abc" fails with the
      // message, and "0" is accepted.
      if (!ushort.TryParse(this.ProxyServerPort, out port))
      {
        MessageBox.Show("请输入正确的端口值(端口范围：0 ~ 65535)!", "提示", MessageBoxButton.OK);
        return false;
      }

      return true;
    }

    /// <summary>
    /// 设置代理参数
    /// </summary>
    private void SetProxySetting(ProxySetting proxySettingCfg)
    {
      Cubic.Connection.ConnectionCenter.ProxyServerIP = proxySettingCfg.ProxyServerIP;
      // Port is cast to ushort. The value here came from TryGetPortNum, so it already fits.
      Cubic.Connection.ConnectionCenter.ProxyServerPort = (ushort)proxySettingCfg.Port;
      Cubic.Connection.ConnectionCenter.ProxyUser = proxySettingCfg.UserName;
      // An empty or null stored password becomes string.Empty in ConnectionCenter instead of being
      // passed to Decrypt.
      if (!string.IsNullOrEmpty(proxySettingCfg.Password))
      {
        Cubic.Connection.ConnectionCenter.ProxyPassword = EncryptManager.GetEncryptUtil(EncryptAlgorithms.DES).Decrypt(proxySettingCfg.Password);
      }
      else
      {
        Cubic.Connection.ConnectionCenter.ProxyPassword = string.Empty;
      }
    }
    #endregion Private Method
  }
}
