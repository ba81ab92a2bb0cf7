/*
 * Loads a custom window from a configuration file: DIYConfiguration reads the file into a tree of
 * node classes, and LoadDiyWindow parses the XAML text from its Window node into a WindowBase.
 * Before the first call, the static constructor loads the component assemblies listed in
 * GlobalContext.Components, so types from those assemblies are already in the process when the
 * XAML is parsed. The configuration object can be kept and written back with Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using QuadeRia.Common;
using QuadeRia.Common.Config;
using QuadeRia.Common.Utils;
using System.Reflection;
using System.IO;
using QuadeRia.Common.Helpers;
using Cubic.GlobalInfo;

namespace Cubic.Wizard
{
    /// <summary>
    /// 自定义窗体解析
    /// </summary>
    public class DiyWindowHelper
    {
        /// <summary>
        /// 静态构造，当类第一次被引用时，动态加载所有已添加的组件程序集
        /// </summary>
        static DiyWindowHelper()
        {
            // Runs once, before the first use of this class; Distinct means each distinct path
            // string is attempted only once, and blank paths are skipped.
            var dlls = GlobalContext.Components.Select(s => s.Binary).Distinct().ToList();
            foreach (var item in dlls)
            {
                if(!string.IsNullOrWhiteSpace(item))
                {
                    try
                    {
                        // A relative path resolves against the process's current directory; an
                        // assembly that fails to load is logged and the loop moves on to the next.
                        Assembly.LoadFile(Path.GetFullPath( item));
                    }
                    catch (Exception ex)
                    {
                        LogHelper.LogErrMsg(ex, "加载组件程序集失败：{0}，原因：{1}", item, ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// 加载自定义窗体
        /// </summary>
        /// <param name="path">窗体配置文件路径</param>
        /// <returns></returns>
        public static WindowBase LoadDiyWindow(string path)
        {
            DIYConfiguration config;
            // Discards the parsed configuration for callers that only need the window.
            return LoadDiyWindow(path,out config);
        }

        /// <summary>
        /// 加载自定义窗体，输出自定义配置文件
        /// </summary>
        /// <param name="path">窗体配置文件路径</param>
        /// <param name="config">自定义配置文件</param>
        /// <returns></returns>
        public static WindowBase LoadDiyWindow(string path, out DIYConfiguration config)
        {
            config = new DIYConfiguration(path);
            // Loads the assembly holding WindowsFormsHost before parsing, so XAML that hosts
            // Windows Forms content can resolve that type.
            Assembly.LoadFile(typeof(System.Windows.Forms.Integration.WindowsFormsHost).Assembly.Location);
            try
            {
                // The cast uses as, so XAML whose root is not a WindowBase gives null instead of
                // throwing; parse errors are logged and rethrown, while errors from reading the
                // configuration above propagate without logging here.
                return XamlHelper.CreateElementFromString(config.Window.XAMLs) as WindowBase;
            }
            catch (Exception ex)
            {
                LogHelper.LogErrMsg(ex, "加载自定义窗体对象失败，原因：{0}", ex.Message);
                throw;
            }
        }
    }

    /// <summary>
    /// 窗体配置文件解析
    /// </summary>
    [NodeName("Configuration")]
    public class DIYConfiguration : ConfigNode
    {
        /// <summary>
        /// 配置文件document
        /// </summary>
        Document doc;

        /// <summary>
        /// 命名空间，XAML解析变量
        /// </summary>
        public string Namespace { get; set; }

        /// <summary>
        /// 窗体引用的命名空间
        /// </summary>
        public DIYReferences References { get; set; }

        /// <summary>
        /// 窗体控件
        /// </summary>
        public DIYWindow Window { get; set; }

        /// <summary>
        /// 测试用例
        /// </summary>
        public DIYTestCases TestCases { get; set; }

        /// <summary>
        /// 构造函数，解析窗体配置文件
        /// </summary>
        /// <param name="configPath">配置文件路径</param>
        public DIYConfiguration(string configPath)
        {
            // Namespace is set before LoadConfigInfo reads the root node into this object.
            this.Namespace = "Cubic.Wizard";
            doc = new Document();
            doc.Load(configPath, string.Empty);
            LoadConfigInfo(doc.RootNode, string.Empty);
        }

        /// <summary>
        /// 保存窗体配置文件
        /// </summary>
        public void Save()
        {
            if (doc.RootNode == null)
            {
                // A document with no root gets one named after this class's NodeName before the
                // current property values are written into it and saved.
                doc.CreateRootNode(this.NodeName);
            }
            this.UpdateNodeInfo(doc.RootNode);
            doc.Save();
        }
    }

    /// <summary>
    /// 窗体引用
    /// </summary>
    [NodeName("References")]
    public class DIYReferences : ConfigNode
    {
        /// <summary>
        /// 动态加载的dll
        /// </summary>
        public string Dlls { get; set; }
    }

    /// <summary>
    /// 窗体XAML
    /// </summary>
    [NodeName("Window")]
    public class DIYWindow : ConfigNode
    {
        /// <summary>
        /// 自定义窗体XAML
        /// </summary>
        [ContentNode]
        public string XAMLs { get; set; }
    }

    /// <summary>
    /// 测试用例
    /// </summary>
    [NodeName("TestCases")]
    public class DIYTestCases : ConfigNode
    {
        /// <summary>
        /// 用例集
        /// </summary>
        public List<DIYTestCase> TestCases { get; set; }
    }

    /// <summary>
    /// 测试用例
    /// </summary>
    [NodeName("TestCase")]
    public class DIYTestCase : ConfigNode
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 测试用例脚本
        /// </summary>
        [ContentNode]
        public string Script { get; set; }

    }
}
