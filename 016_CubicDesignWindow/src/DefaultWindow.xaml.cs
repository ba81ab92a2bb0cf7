/*
 * Hosts a designer for user-defined windows. It has a list of named windows, a palette of
 * components filtered by two flag characters and product checks, and a ViewDesigner area where
 * layout templates and components are put together. On first activation it loads the palette
 * assemblies, the saved window names, and each window's XAML and references from DiyWindowsPath.
 * Changing the selected window serializes the designer back into the window being left and
 * rebuilds the designer from the new window's XAML. Files are written only on OK, but deleting a
 * window removes its file at once.
 */
using Cubic.Business;
using Cubic.GlobalInfo;
using Cubic.GlobalInfo.EntityClass;
using Cubic.Wizard;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using Component = Cubic.GlobalInfo.EntityClass.Component;

namespace Cubic.DesignWindow
{
    /// <summary>
    /// DefaultWindow.xaml 的交互逻辑
    /// </summary>
    public class DefaultWindow : WindowBase
    {
        /// <summary>
        /// Names of the windows as loaded in InitInfo. OK deletes a file for each of these before
        /// saving every current window, so a renamed or removed window leaves no file under its old
        /// name.
        /// </summary>
        private System.Collections.Generic.List<string> OldNameList { get; set; }

        /// <summary>
        /// 所有组件
        /// </summary>
        private System.Collections.Generic.List<Cubic.GlobalInfo.EntityClass.Component> AllComponentList { get; set; }

        /// <summary>
        /// 右侧设计区
        /// </summary>
        private ViewDesigner ViewDesign;

        /// <summary>
        /// 当前选中的模板标签
        /// </summary>
        private Label SelectLabel;

        /// <summary>
        /// 用于存储由右侧自定义窗体的可选控件
        /// </summary>
        public static readonly DependencyProperty ComponentsProperty = DependencyProperty.Register("Components", typeof(ObservableCollection<ComponentInfo>), typeof(DefaultWindow),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// Components属性
        /// </summary>
        public ObservableCollection<ComponentInfo> Components
        {
            get { return (ObservableCollection<ComponentInfo>)GetValue(ComponentsProperty); }
            set { SetValue(ComponentsProperty, value); }
        }
        /// <summary>
        /// Components属性改变时发生
        /// </summary>
        public event PropertyChangedHandler ComponentsChanged;

        /// <summary>
        /// 用于存储左侧组件列表
        /// </summary>
        public static readonly DependencyProperty ComponentListProperty = DependencyProperty.Register("ComponentList", typeof(ObservableCollection<Component>), typeof(DefaultWindow),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// ComponentList属性
        /// </summary>
        public ObservableCollection<Component> ComponentList
        {
            get { return (ObservableCollection<Component>)GetValue(ComponentListProperty); }
            set { SetValue(ComponentListProperty, value); }
        }
        /// <summary>
        /// ComponentList属性改变时发生
        /// </summary>
        public event PropertyChangedHandler ComponentListChanged;

        /// <summary>
        /// 用于存储当前选中的窗体
        /// </summary>
        public static readonly DependencyProperty SelectComponentProperty = DependencyProperty.Register("SelectComponent", typeof(ComponentInfo), typeof(DefaultWindow),
              new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// SelectComponent属性
        /// </summary>
        public ComponentInfo SelectComponent
        {
            get { return (ComponentInfo)GetValue(SelectComponentProperty); }
            set { SetValue(SelectComponentProperty, value); }
        }
        /// <summary>
        /// SelectComponent属性改变时发生
        /// </summary>
        public event PropertyChangedHandler SelectComponentChanged;

        /// <summary>
        /// 得到索索和生成索引
        /// </summary>
        public static readonly DependencyProperty SFFlagProperty = DependencyProperty.Register("SFFlag", typeof(char), typeof(DefaultWindow),
              new FrameworkPropertyMetadata('S', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 得到索索和生成索引
        /// </summary>
        public char SFFlag
        {
            // Defaults to 'S'. The palette filter compares it with each Component's SymbolType,
            // and the constructor sets it to 'F' when the user has none of three products.
            get { return (char)GetValue(SFFlagProperty); }
            set { SetValue(SFFlagProperty, value); }
        }
        /// <summary>
        /// SFFlag属性改变时发生
        /// </summary>
        public event PropertyChangedHandler SFFlagChanged;

        /// <summary>
        /// 操作类型
        /// </summary>
        public static readonly DependencyProperty OperateTypeProperty = DependencyProperty.Register("OperateType", typeof(char), typeof(DefaultWindow),
              new FrameworkPropertyMetadata('Q', FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));
        /// <summary>
        /// 操作类型
        /// </summary>
        public char OperateType
        {
            // Defaults to 'Q'. The palette filter compares it with each Component's OperateType,
            // together with SFFlag.
            get { return (char)GetValue(OperateTypeProperty); }
            set { SetValue(OperateTypeProperty, value); }
        }
        /// <summary>
        /// OperateType属性改变时发生
        /// </summary>
        public event PropertyChangedHandler OperateTypeChanged;

        /// <summary>
        /// The ComponentInfo whose XAML is currently loaded in the designer.
        /// DIYWindow_SelectComponentChanged writes the designer's output back into it before
        /// loading the next selection.
        /// </summary>
        private ComponentInfo OldSelectCompotent;

        public DefaultWindow()
        {
            // Without any of these three products, the search flag changes from its default 'S' to
            // 'F'. This runs before the change handlers are attached below, so it does not rebuild
            // the palette while AllComponentList is still unset.
            if (!Cubic.Business.UserHelper.IsHasAnyProduct(new string[] { Cubic.GlobalInfo.ProductInfo.RWTC_STD_SQ_000001,
                Cubic.GlobalInfo.ProductInfo.RWTC_STD_SQ_000002, Cubic.GlobalInfo.ProductInfo.RWTC_STD_ST_000001}))
            {
                this.SFFlag = 'F';
            }
            // Loads the markup into this instance. The named elements looked up below exist only
            // after this call.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("DefaultWindow.xaml", UriKind.Relative));
            // ViewDesign is both a field and a name in the view, so the view has no x:Class: a
            // double-click on a window's name edits it, on a palette component picks it to add.
            GetElementByName<ListBox>("ComponentsList").MouseDoubleClick += (s, e) => EditCompotentNameCommand.Execute(new object[] { s, e });
            GetElementByName<ListBox>("PaletteList").MouseDoubleClick += (s, e) => SelectComponentCommand.Execute(new object[] { s, e });
            this.SelectComponentChanged += DIYWindow_SelectComponentChanged;
            // Components is created here so the list exists before InitInfo adds the saved windows
            // on first activation.
            Components = new ObservableCollection<ComponentInfo>();
            OldNameList = new List<string>();

            // Both flags share one handler, which rebuilds the palette from AllComponentList.
            SFFlagChanged += DefaultWindow_SFFlagAndOperateTypeChanged;
            OperateTypeChanged += DefaultWindow_SFFlagAndOperateTypeChanged;
        }

        /// <summary>
        /// 索引和类别变化。左侧关联查询组件
        /// </summary>
        private void DefaultWindow_SFFlagAndOperateTypeChanged()
        {
            //如果是索引，则判断是否有相应索引的产品，否则清空组件列表
            if ((this.SFFlag == 'F') && (this.OperateType == 'T'))
            {
                // Each of the three listed combinations checks one product; without that product
                // the palette is emptied and no filtering is done. A combination not listed here,
                // such as 'F' with 'Q', is filtered without a product check.
                if (!UserHelper.IsHasProduct(Cubic.GlobalInfo.ProductInfo.RWTC_STD_FT_000001))
                {
                    this.ComponentList = new ObservableCollection<Component>();
                    return;
                }
            }
            else if ((this.SFFlag == 'S') && (this.OperateType == 'T'))
            {
                if (!UserHelper.IsHasProduct(Cubic.GlobalInfo.ProductInfo.RWTC_STD_ST_000001))
                {
                    this.ComponentList = new ObservableCollection<Component>();
                    return;
                }
            }
            else if ((this.SFFlag == 'S') && (this.OperateType == 'Q'))
            {
                if (!UserHelper.IsHasProduct(Cubic.GlobalInfo.ProductInfo.RWTC_STD_SQ_0000012))
                {
                    this.ComponentList = new ObservableCollection<Component>();
                    return;
                }
            }
            //过滤出一致的组件列表
            this.ComponentList = new ObservableCollection<Component>(AllComponentList.Where(p => p.SymbolType == this.SFFlag && p.OperateType == this.OperateType));
        }

        /// <summary>
        /// 选择的窗体发生变化，刷新右侧自定义窗体
        /// </summary>
        private void DIYWindow_SelectComponentChanged()
        {
            // Before switching, the designer's current content and the references it uses are
            // serialized into the window being left. This is how edits survive a change of
            // selection. If serialization throws, the method returns before OldSelectCompotent is
            // updated and before the designer is reloaded.
            if (OldSelectCompotent != null)
            {
                string reference = "";
                try
                {
                    OldSelectCompotent.XamlString = ViewDesign.GetXamlString(out reference);
                    OldSelectCompotent.References = reference;
                }
                catch (Exception)
                {
                    MessageBox.Show("保存窗体失败", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }
            OldSelectCompotent = SelectComponent;

            // Clears the template label highlight so that no label is marked for the newly
            // selected window.
            if (SelectLabel != null)
            {
                SelectLabel.Background = Brushes.Wheat;
                SelectLabel = null;
            }

            // With no selection, the designer is emptied and its reference list is reset.
            if (SelectComponent != null)
            {
                Refresh(SelectComponent);
            }
            else
            {
                ViewDesign.Referrences = new List<string>();
                ViewDesign.Root.Content = null;
            }
        }

        /// <summary>
        /// 第一次加载，缓存当前的右侧自定义窗体
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // The designer is looked up here rather than in the constructor, and both InitInfo and
            // the handlers below use it.
            ViewDesign = GetElementByName<ViewDesigner>("ViewDesign");

            InitInfo();

            // Called directly once, because the constructor's flag change happened before the
            // handlers were attached and ComponentList is otherwise still unset.
            DefaultWindow_SFFlagAndOperateTypeChanged();

            if (Window != null)
            {
                // Delete pressed in the host window removes the designer's selected component.
                Window.PreviewKeyDown += Window_PreviewKeyDown;
            }
        }

        /// <summary>
        /// 得到自定义窗体名
        /// </summary>
        /// <returns></returns>
        private string GetNewComponentName()
        {
            string newName = "";
            string firstName = "自定义窗体";
            // Returns the first free numbered name. Example: with 自定义窗体1 and 自定义窗体3 taken, i=1 is
            // skipped and 自定义窗体2 is returned. The loop ends because Components holds a finite
            // number of names.
            for (int i = 1; ; i++)
            {
                if (Components.Count(o => o.Name == firstName + i.ToString()) > 0)
                {
                    continue;
                }
                newName = firstName + i.ToString();
                break;
            }
            return newName;
        }

        /// <summary>
        /// 初始化信息
        /// </summary>
        private void InitInfo()
        {
            // Reads the shared component list and loads each Binary path with Assembly.LoadFrom,
            // so those types are in the process before XAML using them is parsed. Distinct loads a
            // repeated path once, blank paths are skipped, and any load failure aborts
            // initialisation with the path in the message.
            AllComponentList = GlobalContext.Components;
            if (AllComponentList != null)
            {
                var asList = GlobalContext.Components.Select(x => x.Binary).Distinct().ToList();
                foreach (var item in asList)
                {
                    if (!string.IsNullOrWhiteSpace(item))
                    {
                        try
                        {
                            Assembly.LoadFrom(item);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(string.Format("加载程序集{0}失败", item), ex);
                        }
                    }
                }
            }
            //窗体名字
            if (GlobalContext.UserContext.DiyWindowNames != null)
            {
                // Each saved name becomes a ComponentInfo. OriginalName records the name its file
                // has on disk, which Save and DeleteWindow use to find the file after a rename.
                // The PropertyChanged hook checks the name when editing ends.
                foreach (var item in GlobalContext.UserContext.DiyWindowNames)
                {
                    ComponentInfo ci = new ComponentInfo();
                    ci.Name = item;
                    ci.OriginalName = item;//备份
                    ci.PropertyChanged += ci_PropertyChanged;
                    Components.Add(ci);
                    OldNameList.Add(item);
                }
            }
            //自定义窗体
            foreach (var item in Components)
            {
                if (!string.IsNullOrWhiteSpace(item.Name))
                {
                    // Each named window's XAML and its list of referenced DLLs are read from
                    // <DiyWindowsPath>\<Name>.xaml through DIYConfiguration.
                    string path = Path.Combine(GlobalContext.UserContext.DiyWindowsPath, item.Name + ".xaml");
                    var dlConfig = new DIYConfiguration(path);
                    item.XamlString = dlConfig.Window.XAMLs;
                    item.References = dlConfig.References.Dlls;

                    // Loads the assembly that contains WindowsFormsHost into the process.
                    Assembly.LoadFile(typeof(System.Windows.Forms.Integration.WindowsFormsHost).Assembly.Location);
                }
                else
                {
                    // An entry with a blank name reads no file; the designer is emptied instead,
                    // which requires ViewDesign to be set already.
                    ViewDesign.Referrences = new List<string>();
                    ViewDesign.Root.Content = null;
                }
            }
        }

        /// <summary>
        /// 只读窗体发生变化
        /// </summary>
        private void ci_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only when IsReadOnly becomes true, that is, when name editing ends. A name
            // shared with another window, or a blank name, sets IsModifyAllow to false; otherwise
            // this handler changes nothing.
            if (e.PropertyName == "IsReadOnly")
            {
                var componentInfo = sender as ComponentInfo;
                if (componentInfo != null)
                {
                    if (componentInfo.IsReadOnly)
                    {
                        //检测名字是否重复
                        if (!GroupNameCheck(componentInfo.Name) || string.IsNullOrWhiteSpace(componentInfo.Name))
                        {
                            componentInfo.IsModifyAllow = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="ci"></param>
        private void Save(ComponentInfo ci)
        {
            // Writes one window to <DiyWindowsPath>\<Name>.xaml. The folder is created if missing;
            // if it still does not exist, the save is abandoned with a warning.
            string folder = GlobalContext.UserContext.DiyWindowsPath;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            if (!Directory.Exists(folder))
            {
                MessageBox.Show(string.Format("找不到指定路径{0}", folder), "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            ViewDesign.IsMaximized = true;
            //删除旧文件
            string oldFile = Path.Combine(folder, ci.OriginalName + ".xaml");
            if (File.Exists(oldFile))
            {
                File.Delete(oldFile);
            }
            //创建文件
            string newFile = Path.Combine(folder, ci.Name + ".xaml");
            if (File.Exists(newFile))
            {
                File.Delete(newFile);
            }
            var dlConfig = new DIYConfiguration(newFile)
            {
                References = { Dlls = ci.References },
                Window = { XAMLs = ci.XamlString }
            };
            dlConfig.Save();
            // Records the saved name so that a later rename or delete targets this file.
            ci.OriginalName = ci.Name;
        }

        /// <summary>
        /// 刷新
        /// </summary>
        /// <param name="ci"></param>
        private void Refresh(ComponentInfo ci)
        {
            if (!string.IsNullOrWhiteSpace(ci.XamlString))
            {
                // The saved XAML is a Container wrapping the designed content. Width and Height
                // are set to NaN so the container sizes to its content. The content is detached
                // from the container before it goes to the designer, since a WPF element can have
                // only one logical parent.
                var diyWindow = XamlHelper.CreateElementFromString(ci.XamlString) as Cubic.Wizard.Container;
                diyWindow.Width = diyWindow.Height = Double.NaN;
                var diy = diyWindow.Content;
                diyWindow.Content = null;
                // The root is cleared and made the selected design tool, so AppendComponent places
                // the content at the root.
                ViewDesign.Root.Content = null;
                ViewDesign.Root.Select();
                ViewDesign.SelectedDesignTool = ViewDesign.Root;
                ViewDesign.AppendComponent(diy as FrameworkElement);
            }
            else
            {
                ViewDesign.Referrences = new List<string>();
                ViewDesign.Root.Content = null;
            }
        }

        /// <summary>
        /// 收集当前自定义窗口名
        /// </summary>
        private void TriggerMainWindow()
        {
            ObservableCollection<string> nameList = new ObservableCollection<string>();
            foreach (var item in Components)
            {
                nameList.Add(item.Name);
            }
        }

        /// <summary>
        /// DIY Xaml模板文件路径：程序目录\Templates\HorizontalSplit.xaml  ：横分隔符 
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private FrameworkElement GetFrameworkElementByName(string name)
        {
            // Templates are read as UTF-8 from <ExecutionPath>\Templates\<name>.xaml; a missing
            // file throws from FileStream.
            string path = Path.Combine(GlobalContext.ExecutionPath, "Templates\\" + name + ".xaml");
            string XamlStr = null;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                using (StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8))
                {
                    XamlStr = sr.ReadToEnd();
                }
            }
            {
                // Parsed with XmlResolver set to null, so no external resources are resolved. The
                // markup of the first child node is then passed to XamlHelper to build the
                // element.
                XmlDocument dom = new XmlDocument();
                dom.XmlResolver = null;
                dom.LoadXml(XamlStr);

                XmlElement root = dom.ChildNodes[0] as XmlElement;
                return XamlHelper.CreateElementFromString(root.OuterXml) as FrameworkElement;
            }
        }

        /// <summary>
        /// 窗体名字编写
        /// </summary>
        /// <param name="Name"></param>
        /// <returns></returns>
        private bool GroupNameCheck(string Name)
        {
            // Counts windows with exactly this name. The window being checked counts itself once,
            // so a count of 0 or 1 means the name is unique. Example: with names A, B, A, checking
            // A gives 2 and returns false.
            int number = Components.Count(o => { if (o.Name == Name) { return true; } return false; });
            if (number > 1)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除窗体
        /// </summary>
        /// <param name="name"></param>
        private void DeleteOldCompotent(string name)
        {
            // Handles the folder the same way Save does, then removes only <name>.xaml if it is
            // present; a missing file is ignored.
            string folder = GlobalContext.UserContext.DiyWindowsPath;
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            if (!Directory.Exists(folder))
            {
                MessageBox.Show(string.Format("找不到指定路径{0}", folder), "提示", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }
            //删除旧文件
            string oldFile = Path.Combine(folder, name + ".xaml");
            if (File.Exists(oldFile))
            {
                File.Delete(oldFile);
            }
        }

        /// <summary>
        /// 添加窗体
        /// </summary>
        public ICommand AddWindow
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Creates a window with the next free default name and selects it, which goes
                    // through the SelectComponentChanged handler. OriginalName stays unset until
                    // Save.
                    ComponentInfo ci = new ComponentInfo();
                    ci.Name = GetNewComponentName();
                    ci.PropertyChanged += ci_PropertyChanged;
                    Components.Add(ci);
                    this.SelectComponent = ci;
                });
            }
        }

        /// <summary>
        /// 窗体名字编辑
        /// </summary>
        public ICommand WindowNameEdit
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Makes the selected window's name editable; ci_PropertyChanged checks the
                    // name when IsReadOnly is set back to true.
                    if (SelectComponent != null)
                    {
                        SelectComponent.IsReadOnly = false;
                    }
                });
            }
        }

        /// <summary>
        /// 删除窗体
        /// </summary>
        public ICommand DeleteWindow
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    if (SelectComponent != null)
                    {
                        if (!Components.Contains(SelectComponent))
                        {
                            return;
                        }
                        var result = MessageBox.Show(string.Format("是否删除{0}", SelectComponent.Name), "删除", MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        if (result == MessageBoxResult.No)
                        {
                            return;
                        }
                        // Picks the window to select after removal. The first window keeps index
                        // 0, the last moves to Count-2, and a middle index is kept, which after
                        // Remove points at the following window. Example: deleting index 2 of 3
                        // selects index 1; deleting index 1 of 3 selects the former third window.
                        int topindex = Components.IndexOf(SelectComponent);
                        if (topindex == 0)
                        {
                            topindex = 0;
                        }
                        else if (topindex == Components.Count - 1)
                        {
                            topindex = Components.Count - 2;
                        }

                        var diyWindow = SelectComponent;
                        Components.Remove(diyWindow);
                        // The file and the user's name entry are removed at once, by OriginalName,
                        // rather than when OK is pressed, so Cancel does not bring them back.
                        DeleteOldCompotent(diyWindow.OriginalName);
                        GlobalContext.UserContext.DiyWindowNames.Remove(diyWindow.OriginalName);
                        // When the last window is removed, SelectComponent is left unchanged.
                        if (Components.Count > 0)
                        {
                            SelectComponent = Components[topindex];
                        }
                    }
                });
            }
        }

        /// <summary>
        /// 窗体列表项目双击事件  编辑窗体名
        /// </summary>
        public ICommand EditCompotentNameCommand
        {
            get
            {
                return new DelegateCommand<ListBox, MouseButtonEventArgs>((s, e) =>
                {
                    //用户双击右侧文本框，文本框可编辑状态
                    DependencyObject hiddenParent = (DependencyObject)e.OriginalSource;
                    // Walks up from the clicked element to a ListBoxItem. A double-click that
                    // finds no ListBoxItem, such as one on empty list space, is ignored.
                    while (hiddenParent != null && !(hiddenParent is ListBoxItem))
                    {
                        hiddenParent = ViewHelper.GetParentObject(hiddenParent);
                    }
                    if (hiddenParent == null)
                    {
                        return;
                    }
                    //指明当前文本框bool值为false  可编辑
                    if (SelectComponent != null)
                    {
                        SelectComponent.IsReadOnly = false;
                    }
                });
            }
        }

        /// <summary>
        /// 左侧模板容器列表项目点击事件 设置当前选中的自定义窗口文本标签Label对象的背景色和模板类型
        /// </summary>
        public ICommand TemplateLabelClick
        {
            get
            {
                return new DelegateCommand<Label, MouseButtonEventArgs>((cc, e) =>
                {
                    //设置当前选中的自定义窗口文本标签Label对象的背景色
                    var selectedBrush = TryFindResource("DiyWindowLabel_Select_Background_ColorBrush") as SolidColorBrush;
                    // Every click highlights the label and clears the designer, so a template
                    // replaces whatever layout was being designed.
                    cc.Background = selectedBrush;

                    //清空编辑区
                    ViewDesign.Referrences = new List<string>();
                    ViewDesign.Root.Content = null;
                    ViewDesign.Root.Select();
                    ViewDesign.SelectedDesignTool = ViewDesign.Root;

                    // If another label was selected, its brush is restored and this label's
                    // template, Template<Tag>, is appended. If the same label was clicked again,
                    // it is deselected and the designer stays empty. If no label was selected,
                    // this one is selected and its template appended. Template load errors are
                    // caught and ignored, leaving the designer empty.
                    if (SelectLabel != null)
                    {
                        if (!SelectLabel.Equals(cc))
                        {
                            //恢复上一个标签的背景色
                            var cirno = TryFindResource("DiyWindowLabel_Background_ColorBrush") as SolidColorBrush;
                            SelectLabel.Background = cirno;

                            SelectLabel = cc;

                            //将当前tag对应的模板添加到编辑区
                            try
                            {
                                FrameworkElement diyCompotent = GetFrameworkElementByName("Template" + cc.Tag.ToString());
                                ViewDesign.AppendComponent(diyCompotent);
                            }
                            catch (Exception)
                            {

                            }
                        }
                        else
                        {
                            //恢复当前标签的背景色
                            var cirno = TryFindResource("DiyWindowLabel_Background_ColorBrush") as SolidColorBrush;
                            SelectLabel.Background = cirno;
                            SelectLabel = null;
                        }
                    }
                    else
                    {
                        SelectLabel = cc;
                        //将当前tag对应的模板添加到编辑区
                        try
                        {
                            FrameworkElement diyCompotent = GetFrameworkElementByName("Template" + cc.Tag.ToString());
                            ViewDesign.AppendComponent(diyCompotent);
                        }
                        catch (Exception)
                        {

                        }
                    }
                });
            }
        }

        /// <summary>
        /// 组件列表项目双击事件  设置待添加的组件
        /// </summary>
        public ICommand SelectComponentCommand
        {
            get
            {
                return new DelegateCommand<ListBox, MouseButtonEventArgs>((s, e) =>
                {
                    //判断双击位置是否在列表项上
                    DependencyObject hiddenParent = (DependencyObject)e.OriginalSource;
                    // Same ListBoxItem walk as the name editor, so only double-clicks on an item
                    // are acted on.
                    while (hiddenParent != null && !(hiddenParent is ListBoxItem))
                    {
                        hiddenParent = ViewHelper.GetParentObject(hiddenParent);
                    }
                    if (hiddenParent == null)
                    {
                        return;
                    }
                    //判断双击项目是否为空
                    if (s.SelectedItem != null)
                    {
                        var selectedItem = s.SelectedItem;
                        if (selectedItem is Cubic.GlobalInfo.EntityClass.Component)
                        {
                            // Setting null before assigning means picking the same palette item
                            // twice still changes the value.
                            ViewDesign.NewComponentInfo = null;
                            ViewDesign.NewComponentInfo = selectedItem as Cubic.GlobalInfo.EntityClass.Component;

                        }
                    }
                });
            }
        }

        /// <summary>
        /// 版式[横切]
        /// </summary>
        public ICommand HorizontalCut
        {
            get
            {
                return new DelegateCommand(() =>
               {
                   // Appends the HorizontalSplit template without clearing the designer. Unlike
                   // the template labels, a missing template file throws here.
                   FrameworkElement diyCompotent = GetFrameworkElementByName("HorizontalSplit");
                   ViewDesign.AppendComponent(diyCompotent);
               });
            }
        }

        /// <summary>
        /// 版式[竖切]
        /// </summary>
        public ICommand VerticalCut
        {
            get
            {
                return new DelegateCommand(() =>
               {
                   // Same as HorizontalCut, using the VerticalSplit template.
                   FrameworkElement diyCompotent = GetFrameworkElementByName("VerticalSplit");
                   ViewDesign.AppendComponent(diyCompotent);
               });
            }
        }

        /// <summary>
        /// 版式[分页]
        /// </summary>
        public ICommand AddTabControl
        {
            get
            {
                return new DelegateCommand(() =>
                {
                    // Same pattern, using the TabSelect template.
                    FrameworkElement diyCompotent = GetFrameworkElementByName("TabSelect");
                    ViewDesign.AppendComponent(diyCompotent);
                });
            }
        }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // As a tunnelling preview handler, it receives Delete before the focused child control
            // does.
            if (e.Key == Key.Delete)
            {
                ViewDesign.RemoveComponent();
            }
        }

        /// <summary>
        /// 运行测试
        /// </summary>
        public ICommand RunTestCommand
        {
            get
            {
                return new ControlCommand((cc) =>
                {
                    //保存XAML
                    string reference = "";
                    string xmal = "";
                    try
                    {
                        // Serializes the current design without storing it in any ComponentInfo; a
                        // serialization error ends the test silently.
                        xmal = ViewDesign.GetXamlString(out reference);
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    // The XAML is built as a WindowBase and shown maximized and modal over this
                    // window, captioned with the selected window's name.
                    var testWindow = XamlHelper.CreateElementFromString(xmal) as WindowBase;
                    testWindow.Caption = SelectComponent != null ? SelectComponent.Name : "";
                    testWindow.WindowStartState = System.Windows.WindowState.Maximized;
                    testWindow.ShowDialog(this.Window, null);
                }, null, false, "");
            }
        }

        /// <summary>
        /// 确认
        /// </summary>
        public IControlCommand OKButtonCommand
        {
            get
            {
                string REF_ControlCommandLoading = "OKButtonCommand";
                return new ControlCommand((cc) =>
                {
                    // The designer's content is first stored into the selected window, since the
                    // only other place that does this is a change of selection. Then the files
                    // named at load are deleted, each current window is written under its current
                    // name, and the user's name list is rebuilt from Components before closing. A
                    // serialization failure stops before any file is touched.
                    if (Window != null)
                    {
                        if (SelectComponent != null)
                        {
                            //保存XAML
                            string reference = "";
                            try
                            {
                                SelectComponent.XamlString = ViewDesign.GetXamlString(out reference);
                                SelectComponent.References = reference;
                            }
                            catch (Exception)
                            {
                                MessageBox.Show("保存窗体失败", "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }
                        }
                        //删除旧窗体
                        foreach (var item in OldNameList)
                        {
                            DeleteOldCompotent(item);
                        }
                        //保存XAML
                        foreach (var item in Components)
                        {
                            Save(item);
                        }
                        GlobalContext.UserContext.DiyWindowNames.Clear();
                        foreach (var item in Components)
                        {
                            GlobalContext.UserContext.DiyWindowNames.Add(item.Name);
                        }

                        Window.Close();
                    }
                }, null, false, REF_ControlCommandLoading);
            }
        }

        /// <summary>
        /// 取消
        /// </summary>
        public IControlCommand CancelButtonCommand
        {
            get
            {
                string REF_CommandLoading = "CancelButtonCommand";
                return new ControlCommand((cc) =>
                {
                    // Closes without writing any window; designs and renames held only in memory
                    // are dropped.
                    if (Window != null)
                    {
                        Window.Close();
                    }
                }, null, false, REF_CommandLoading);
            }
        }
    }
}
