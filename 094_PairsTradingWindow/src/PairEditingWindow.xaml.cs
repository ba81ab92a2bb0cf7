/*
 * Builds and edits a pair of two symbol groups, G1 and G2, as a WPF window over a SymbolPairEditor
 * that holds the groups and applies every change. Each group has its own dependency properties for
 * the typed code, quantity, stock-or-combo flag, selected row and row being edited, plus its own
 * commands, created in OnFirstActived, that validate those fields before calling the editor.
 * Editing runs StartEditing, then Modify or CancelEditing; while a row is open, removing is
 * refused and adding first closes the edit. Import and export go through .xlsx files, and Commit
 * validates the pair, commits it and closes the window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ClientPlatformInterfaceBase;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Controls;
using QuadeRia.Common.Helpers;
using Cubic.Quotation;
using Cubic.Wizard;
using Microsoft.Win32;
using OfficeOpenXml;
using PairsTradingWindow.Core;
using PairsTradingWindow.Entity;

namespace PairsTradingWindow
{
    /// <summary>
    /// Window, Caption, OnCancel, OnFirstActived and OnDispose come from WindowBase. Every G1
    /// member has a G2 twin with the same logic and the group roles swapped, so a change to one
    /// side usually has to be made on the other as well.
    /// </summary>
    public class PairEditingWindow:WindowBase
    {
        #region 依赖属性
        /// <summary>
        /// 当前选择的组合配对对象及其编辑器
        /// </summary>
        public SymbolPairEditor SymbolPairEditor
        {
            // Holds the pair being built: Group1, Group2, PairName and Parent are all read from
            // it, and every command ends in a call on it. The constructor assigns it, and both
            // OnCancel and OnDispose dispose it, so the window expects it to be non-null for its
            // whole life.
            get { return (SymbolPairEditor)GetValue(SymbolPairEditorProperty); }
            set { SetValue(SymbolPairEditorProperty, value); }
        }

        /// <summary>
        /// 当前选择的组合配对对象及其编辑器变更事件
        /// </summary>
        public event PropertyChangedHandler SymbolPairEditorChanged;

        /// <summary>
        /// 当前选择的组合配对对象及其编辑器
        /// </summary>
        public static readonly DependencyProperty SymbolPairEditorProperty = DependencyProperty.Register("SymbolPairEditor",
                                                                                                typeof(SymbolPairEditor),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(
                                                                                                    null,
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// 第一组正逆向标示
        /// </summary>
        public char G1SCFlag
        {
            // Starts as 'S'. Once OnFirstActived has subscribed OnG1SCFlagChanged, each change
            // clears SymbolIdG1 and recomputes IsStockG1 and AmountTypeG1. Only the value 'C' is
            // treated specially; any other character counts as stock.
            get { return (char)GetValue(G1SCFlagProperty); }
            set { SetValue(G1SCFlagProperty, value); }
        }

        /// <summary>
        /// 第一组正逆向标示变更事件
        /// </summary>
        public event PropertyChangedHandler G1SCFlagChanged;

        /// <summary>
        /// 第一组正逆向标示
        /// </summary>
        public static readonly DependencyProperty G1SCFlagProperty = DependencyProperty.Register("G1SCFlag",
                                                                                                typeof(char),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(
                                                                                                    'S',
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// 第二组正逆向标示
        /// </summary>
        public char G2SCFlag
        {
            // Same role for G2, also starting at 'S'. Setting it to 'C', for example, makes
            // OnG2SCFlagChanged set IsStockG2 to false and AmountTypeG2 to 2, so the next
            // AddItemG2 looks the code up among the custom combos.
            get { return (char)GetValue(G2SCFlagProperty); }
            set { SetValue(G2SCFlagProperty, value); }
        }

        /// <summary>
        /// 第二组正逆向标示变更事件
        /// </summary>
        public event PropertyChangedHandler G2SCFlagChanged;

        /// <summary>
        /// 第二组正逆向标示
        /// </summary>
        public static readonly DependencyProperty G2SCFlagProperty = DependencyProperty.Register("G2SCFlag",
                                                                                                typeof(char),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(
                                                                                                    'S',
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// G1是否股票
        /// </summary>
        public bool IsStockG1
        {
            // Defaults to true to match the 'S' default of G1SCFlag. It is derived from G1SCFlag
            // in OnG1SCFlagChanged and selects the branch in AddItemG1: true adds SymbolIdG1 as
            // one symbol, false expands a custom combo into its legs.
            get { return (bool)GetValue(IsStockG1Property); }
            set { SetValue(IsStockG1Property, value); }
        }

        /// <summary>
        /// G1是否股票变更事件
        /// </summary>
        public event PropertyChangedHandler IsStockG1Changed;

        /// <summary>
        /// G1是否股票
        /// </summary>
        public static readonly DependencyProperty IsStockG1Property = DependencyProperty.Register("IsStockG1",
                                                                                                typeof(bool),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(true,
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// G2是否股票
        /// </summary>
        public bool IsStockG2
        {
            // G2 twin of IsStockG1, derived from G2SCFlag and read only by AddItemG2 to pick
            // between the single-symbol and the custom-combo path.
            get { return (bool)GetValue(IsStockG2Property); }
            set { SetValue(IsStockG2Property, value); }
        }

        /// <summary>
        /// G2是否股票变更事件
        /// </summary>
        public event PropertyChangedHandler IsStockG2Changed;

        /// <summary>
        /// G2是否股票
        /// </summary>
        public static readonly DependencyProperty IsStockG2Property = DependencyProperty.Register("IsStockG2",
                                                                                                typeof(bool),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(true,
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// 商品代码
        /// </summary>
        public ObservableCollection<SymbolBase> SourceSymbolsG1
        {
            // Starts as null and is neither read nor assigned anywhere in this class, so its
            // contents come only from outside the code shown here.
            get { return (ObservableCollection<SymbolBase>)GetValue(SourceSymbolsG1Property); }
            set { SetValue(SourceSymbolsG1Property, value); }
        }

        /// <summary>
        /// 商品代码变更事件
        /// </summary>
        public event PropertyChangedHandler SourceSymbolsG1Changed;

        /// <summary>
        /// 商品代码
        /// </summary>
        public static readonly DependencyProperty SourceSymbolsG1Property = DependencyProperty.Register("SourceSymbolsG1",
                                                                                                typeof(ObservableCollection<SymbolBase>),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(
                                                                                                    null,
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// 商品代码
        /// </summary>
        public ObservableCollection<SymbolBase> SourceSymbolsG2
        {
            // G2 twin of SourceSymbolsG1; it likewise starts as null and this class never touches
            // it.
            get { return (ObservableCollection<SymbolBase>)GetValue(SourceSymbolsG2Property); }
            set { SetValue(SourceSymbolsG2Property, value); }
        }

        /// <summary>
        /// 商品代码变更事件
        /// </summary>
        public event PropertyChangedHandler SourceSymbolsG2Changed;

        /// <summary>
        /// 商品代码
        /// </summary>
        public static readonly DependencyProperty SourceSymbolsG2Property = DependencyProperty.Register("SourceSymbolsG2",
                                                                                                typeof(ObservableCollection<SymbolBase>),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(
                                                                                                    null,
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// G1商品代码
        /// </summary>
        public string SymbolIdG1
        {
            // The code typed for G1, matched against Symbol.ServerCode. StartEditingG1 fills it
            // from the selected row, while flag changes and CancellEditingG1 reset it to null.
            // AddItemG1 rejects both null and "", but CanModifyG1 checks only for null.
            get { return (string)GetValue(SymbolIdG1Property); }
            set { SetValue(SymbolIdG1Property, value); }
        }

        /// <summary>
        /// G1商品代码变更事件
        /// </summary>
        public event PropertyChangedHandler SymbolIdG1Changed;

        /// <summary>
        /// G1商品代码
        /// </summary>
        public static readonly DependencyProperty SymbolIdG1Property = DependencyProperty.Register("SymbolIdG1",
                                                                                               typeof(string),
                                                                                               typeof(PairEditingWindow),
                                                                                               new FrameworkPropertyMetadata(null,
                                                                                                                             FrameworkPropertyMetadataOptions.
                                                                                                                                 BindsTwoWayByDefault |
                                                                                                                             FrameworkPropertyMetadataOptions.
                                                                                                                                 Journal,
                                                                                                                             DefaultPropertyChangedCallback));

        /// <summary>
        /// G2商品代码
        /// </summary>
        public string SymbolIdG2
        {
            // G2 twin of SymbolIdG1, filled by StartEditingG2 and reset to null by
            // OnG2SCFlagChanged and CancellEditingG2.
            get { return (string)GetValue(SymbolIdG2Property); }
            set { SetValue(SymbolIdG2Property, value); }
        }

        /// <summary>
        /// G2商品代码变更事件
        /// </summary>
        public event PropertyChangedHandler SymbolIdG2Changed;

        /// <summary>
        /// G2商品代码
        /// </summary>
        public static readonly DependencyProperty SymbolIdG2Property = DependencyProperty.Register("SymbolIdG2",
                                                                                               typeof(string),
                                                                                               typeof(PairEditingWindow),
                                                                                               new FrameworkPropertyMetadata(null,
                                                                                                                             FrameworkPropertyMetadataOptions.
                                                                                                                                 BindsTwoWayByDefault |
                                                                                                                             FrameworkPropertyMetadataOptions.
                                                                                                                                 Journal,
                                                                                                                             DefaultPropertyChangedCallback));

        /// <summary>
        /// 组合列表
        /// </summary>
        public ObservableCollection<SymbolBase> ComboSymbols
        {
            // Filled once in the constructor from QuotationCenter.QuotCenter.ComboSymbols and
            // never reassigned by this class afterwards.
            get { return (ObservableCollection<SymbolBase>)GetValue(ComboSymbolsProperty); }
            set { SetValue(ComboSymbolsProperty, value); }
        }

        /// <summary>
        /// 组合列表变更事件
        /// </summary>
        public event PropertyChangedHandler ComboSymbolsChanged;

        /// <summary>
        /// 组合列表
        /// </summary>
        public static readonly DependencyProperty ComboSymbolsProperty = DependencyProperty.Register("ComboSymbols",
                                                                                                typeof(ObservableCollection<SymbolBase>),
                                                                                                typeof(PairEditingWindow),
                                                                                                new FrameworkPropertyMetadata(
                                                                                                    null,
                                                                                                    FrameworkPropertyMetadataOptions.BindsTwoWayByDefault |
                                                                                                    FrameworkPropertyMetadataOptions.Journal,
                                                                                                    DefaultPropertyChangedCallback));

        /// <summary>
        /// 数量G1
        /// </summary>
        public long? AmountG1
        {
            // Nullable so the field can be left blank: CancellEditingG1 sets it to null, while the
            // registered default is 0. Every path that reads AmountG1.Value first rejects null and
            // values of zero or less, so .Value is only reached with a positive number.
            get { return (long?)GetValue(AmountG1Property); }
            set { SetValue(AmountG1Property, value); }
        }

        /// <summary>
        /// 数量G1变更事件
        /// </summary>
        public event PropertyChangedHandler AmountG1Changed;

        /// <summary>
        /// 数量
        /// </summary>
        public static readonly DependencyProperty AmountG1Property = DependencyProperty.Register("AmountG1",
                                                                                         typeof(long?),
                                                                                         typeof(PairEditingWindow),
                                                                                         new FrameworkPropertyMetadata(0L,
                                                                                                                       FrameworkPropertyMetadataOptions.
                                                                                                                           BindsTwoWayByDefault |
                                                                                                                       FrameworkPropertyMetadataOptions.
                                                                                                                           Journal,
                                                                                                                       DefaultPropertyChangedCallback));

        /// <summary>
        /// 数量G2
        /// </summary>
        public long? AmountG2
        {
            // G2 twin of AmountG1: null after CancellEditingG2, 0 by default, and checked for a
            // positive value before AddItemG2, ModifyG2 or the save in CancellEditingG2 uses it.
            get { return (long?)GetValue(AmountG2Property); }
            set { SetValue(AmountG2Property, value); }
        }

        /// <summary>
        /// 数量G2变更事件
        /// </summary>
        public event PropertyChangedHandler AmountG2Changed;

        /// <summary>
        /// 数量
        /// </summary>
        public static readonly DependencyProperty AmountG2Property = DependencyProperty.Register("AmountG2",
                                                                                         typeof(long?),
                                                                                         typeof(PairEditingWindow),
                                                                                         new FrameworkPropertyMetadata(0L,
                                                                                                                       FrameworkPropertyMetadataOptions.
                                                                                                                           BindsTwoWayByDefault |
                                                                                                                       FrameworkPropertyMetadataOptions.
                                                                                                                           Journal,
                                                                                                                       DefaultPropertyChangedCallback));

        /// <summary>
        /// 数量类型G1
        /// </summary>
        public int AmountTypeG1
        {
            // Set only by OnG1SCFlagChanged: 0 while IsStockG1 is true and 2 otherwise. This class
            // never reads it.
            get { return (int)GetValue(AmountTypeG1Property); }
            set { SetValue(AmountTypeG1Property, value); }
        }

        /// <summary>
        /// 数量类型G1变更事件
        /// </summary>
        public event PropertyChangedHandler AmountTypeG1Changed;

        /// <summary>
        /// 数量类型G1
        /// </summary>
        public static readonly DependencyProperty AmountTypeG1Property = DependencyProperty.Register("AmountTypeG1",
                                                                                                     typeof(int),
                                                                                                     typeof(PairEditingWindow),
                                                                                                     new FrameworkPropertyMetadata(
                                                                                                         0,
                                                                                                         FrameworkPropertyMetadataOptions.
                                                                                                             BindsTwoWayByDefault |
                                                                                                         FrameworkPropertyMetadataOptions.
                                                                                                             Journal,
                                                                                                         DefaultPropertyChangedCallback));

        /// <summary>
        /// 数量类型G2
        /// </summary>
        public int AmountTypeG2
        {
            // G2 twin of AmountTypeG1, kept at 0 or 2 by OnG2SCFlagChanged according to IsStockG2.
            get { return (int)GetValue(AmountTypeG2Property); }
            set { SetValue(AmountTypeG2Property, value); }
        }

        /// <summary>
        /// 数量类型G2变更事件
        /// </summary>
        public event PropertyChangedHandler AmountTypeG2Changed;

        /// <summary>
        /// 数量类型G2
        /// </summary>
        public static readonly DependencyProperty AmountTypeG2Property = DependencyProperty.Register("AmountTypeG2",
                                                                                                     typeof(int),
                                                                                                     typeof(PairEditingWindow),
                                                                                                     new FrameworkPropertyMetadata(
                                                                                                         0,
                                                                                                         FrameworkPropertyMetadataOptions.
                                                                                                             BindsTwoWayByDefault |
                                                                                                         FrameworkPropertyMetadataOptions.
                                                                                                             Journal,
                                                                                                         DefaultPropertyChangedCallback));

        /// <summary>
        /// 正在编辑的商品组合G1
        /// </summary>
        public SymbolGroupItem EditingSymbolGroupItemG1
        {
            // Non-null means G1 is in edit mode. StartEditingG1 sets it; ModifyG1 and
            // CancellEditingG1 clear it. RemoveItemFromG1 refuses to act while it is set,
            // AddItemG1 closes the edit before adding, and CanModifyG1 reads its Symbol, so it
            // must be set before ModifyG1 runs.
            get { return (SymbolGroupItem)GetValue(EditingSymbolGroupItemG1Property); }
            set { SetValue(EditingSymbolGroupItemG1Property, value); }
        }

        /// <summary>
        /// 正在编辑的商品组合G1变更事件
        /// </summary>
        public event PropertyChangedHandler EditingSymbolGroupItemG1Changed;

        /// <summary>
        /// 正在编辑的商品组合G2
        /// </summary>
        public SymbolGroupItem EditingSymbolGroupItemG2
        {
            // G2 twin of EditingSymbolGroupItemG1; non-null blocks RemoveItemFromG2 and makes
            // AddItemG2 close the edit before adding.
            get { return (SymbolGroupItem)GetValue(EditingSymbolGroupItemG2Property); }
            set { SetValue(EditingSymbolGroupItemG2Property, value); }
        }

        /// <summary>
        /// 正在编辑的商品组合G2变更事件
        /// </summary>
        public event PropertyChangedHandler EditingSymbolGroupItemG2Changed;


        /// <summary>
        /// 正在编辑的商品组合G1
        /// </summary>
        public static readonly DependencyProperty EditingSymbolGroupItemG1Property = DependencyProperty.Register("EditingSymbolGroupItemG1",
                                                                                                                        typeof(
                                                                                                                            SymbolGroupItem),
                                                                                                                        typeof(
                                                                                                                            PairEditingWindow),
                                                                                                                        new FrameworkPropertyMetadata(
                                                                                                                            null,
                                                                                                                            FrameworkPropertyMetadataOptions
                                                                                                                                .
                                                                                                                                BindsTwoWayByDefault |
                                                                                                                            FrameworkPropertyMetadataOptions
                                                                                                                                .
                                                                                                                                Journal,
                                                                                                                            DefaultPropertyChangedCallback)
                                                                    );

        /// <summary>
        /// 正在编辑的商品组合G2
        /// </summary>
        public static readonly DependencyProperty EditingSymbolGroupItemG2Property = DependencyProperty.Register("EditingSymbolGroupItemG2",
                                                                                                                typeof(
                                                                                                                    SymbolGroupItem),
                                                                                                                typeof(
                                                                                                                    PairEditingWindow),
                                                                                                                new FrameworkPropertyMetadata(
                                                                                                                    null,
                                                                                                                    FrameworkPropertyMetadataOptions
                                                                                                                        .
                                                                                                                        BindsTwoWayByDefault |
                                                                                                                    FrameworkPropertyMetadataOptions
                                                                                                                        .
                                                                                                                        Journal,
                                                                                                                    DefaultPropertyChangedCallback)
            );

        /// <summary>
        /// 选中的商品组合 G1
        /// </summary>
        public SymbolGroupItem SelectedSymbolGroupItemG1
        {
            // The G1 row currently selected. StartEditingG1 copies it into the editing fields and
            // RemoveItemFromG1 removes it. Because it can change while an edit is open, modify and
            // cancel work on EditingSymbolGroupItemG1 instead.
            get { return (SymbolGroupItem)GetValue(SelectedSymbolGroupItemG1Property); }
            set { SetValue(SelectedSymbolGroupItemG1Property, value); }
        }

        /// <summary>
        /// 选中的商品组合 G1 变更事件
        /// </summary>
        public event PropertyChangedHandler SelectedSymbolGroupItemG1Changed;

        /// <summary>
        /// 选中的商品组合 G2 
        /// </summary>
        public SymbolGroupItem SelectedSymbolGroupItemG2
        {
            // G2 twin of SelectedSymbolGroupItemG1, the source row for StartEditingG2 and
            // RemoveItemFromG2.
            get { return (SymbolGroupItem)GetValue(SelectedSymbolGroupItemG2Property); }
            set { SetValue(SelectedSymbolGroupItemG2Property, value); }
        }

        /// <summary>
        /// 选中的商品组合 G2 变更事件
        /// </summary>
        public event PropertyChangedHandler SelectedSymbolGroupItemG2Changed;

        /// <summary>
        /// 选中的商品组合 G1属性
        /// </summary>
        public static readonly DependencyProperty SelectedSymbolGroupItemG1Property = DependencyProperty.Register("SelectedSymbolGroupItemG1",
                                                                                                                  typeof(SymbolGroupItem),
                                                                                                                  typeof(PairEditingWindow),
                                                                                                                  new FrameworkPropertyMetadata
                                                                                                                      (
                                                                                                                      null,
                                                                                                                      FrameworkPropertyMetadataOptions
                                                                                                                          .
                                                                                                                          BindsTwoWayByDefault |
                                                                                                                      FrameworkPropertyMetadataOptions
                                                                                                                          .
                                                                                                                          Journal,
                                                                                                                      DefaultPropertyChangedCallback)
                                                                    );
        /// <summary>
        /// 选中的商品组合 G2 属性
        /// </summary>
        public static readonly DependencyProperty SelectedSymbolGroupItemG2Property = DependencyProperty.Register("SelectedSymbolGroupItemG2",
                                                                                                                  typeof(SymbolGroupItem),
                                                                                                                  typeof(PairEditingWindow),
                                                                                                                  new FrameworkPropertyMetadata
                                                                                                                      (
                                                                                                                      null,
                                                                                                                      FrameworkPropertyMetadataOptions
                                                                                                                          .
                                                                                                                          BindsTwoWayByDefault |
                                                                                                                      FrameworkPropertyMetadataOptions
                                                                                                                          .
                                                                                                                          Journal,
                                                                                                                      DefaultPropertyChangedCallback)
                                                                    );
        /// <summary>
        /// 设置选中商品组合为编辑状态命令 G1
        /// </summary>
        public ICommand StartEditingCommandG1
        {
            // Like every command property here, it is registered with
            // FrameworkPropertyMetadata(callback) and so defaults to null. It stays null until
            // OnFirstActived assigns a DelegateCommand that runs StartEditingG1.
            get { return (ICommand)GetValue(StartEditingCommandG1Property); }
            set { SetValue(StartEditingCommandG1Property, value); }
        }
        /// <summary>
        /// 设置选中商品组合为编辑状态命令 G2
        /// </summary>
        public ICommand StartEditingCommandG2
        {
            // Runs StartEditingG2 once OnFirstActived has assigned it; until then it is null.
            get { return (ICommand)GetValue(StartEditingCommandG2Property); }
            set { SetValue(StartEditingCommandG2Property, value); }
        }
        /// <summary>
        /// 取消编辑命令 G1
        /// </summary>
        public ICommand CancelEditingCommandG1
        {
            // Runs CancellEditingG1, which may offer to save the open G1 edit before clearing the
            // G1 editing fields.
            get { return (ICommand)GetValue(CancelEditingCommandG1Property); }
            set { SetValue(CancelEditingCommandG1Property, value); }
        }
        /// <summary>
        /// 取消编辑命令 G2
        /// </summary>
        public ICommand CancelEditingCommandG2
        {
            // Runs CancellEditingG2, the G2 counterpart of the cancel-with-optional-save flow.
            get { return (ICommand)GetValue(CancelEditingCommandG2Property); }
            set { SetValue(CancelEditingCommandG2Property, value); }
        }
        /// <summary>
        /// 移除商品命令 G1
        /// </summary>
        public ICommand RemoveItemCommandG1
        {
            // Runs RemoveItemFromG1, which does nothing while a G1 edit is open.
            get { return (ICommand)GetValue(RemoveItemCommandG1Property); }
            set { SetValue(RemoveItemCommandG1Property, value); }
        }
        /// <summary>
        /// 移除商品命令 G2
        /// </summary>
        public ICommand RemoveItemCommandG2
        {
            // Runs RemoveItemFromG2, which does nothing while a G2 edit is open.
            get { return (ICommand)GetValue(RemoveItemCommandG2Property); }
            set { SetValue(RemoveItemCommandG2Property, value); }
        }

        /// <summary>
        /// 增加商品命令 G1
        /// </summary>
        public ICommand AddItemCommandG1
        {
            // Runs AddItemG1, which validates SymbolIdG1 and AmountG1, closes any open G1 edit and
            // adds either one symbol or every leg of a custom combo to Group1.
            get { return (ICommand)GetValue(AddItemCommandG1Property); }
            set { SetValue(AddItemCommandG1Property, value); }
        }
        /// <summary>
        /// 增加商品命令 G2
        /// </summary>
        public ICommand AddItemCommandG2
        {
            // Runs AddItemG2, the Group2 counterpart of AddItemG1, with duplicates checked against
            // Group1.
            get { return (ICommand)GetValue(AddItemCommandG2Property); }
            set { SetValue(AddItemCommandG2Property, value); }
        }
        /// <summary>
        /// 修改命令 G1
        /// </summary>
        public ICommand ModifyCommandG1
        {
            // Runs ModifyG1, which writes SymbolIdG1 and AmountG1 into the row being edited once
            // CanModifyG1 passes.
            get { return (ICommand)GetValue(ModifyCommandG1Property); }
            set { SetValue(ModifyCommandG1Property, value); }
        }
        /// <summary>
        /// 修改命令 G2
        /// </summary>
        public ICommand ModifyCommandG2
        {
            // Runs ModifyG2, which applies the G2 fields to EditingSymbolGroupItemG2 once
            // CanModifyG2 passes.
            get { return (ICommand)GetValue(ModifyCommandG2Property); }
            set { SetValue(ModifyCommandG2Property, value); }
        }
        /// <summary>
        /// 设置选中商品组合为编辑状态命令 G1
        /// </summary>
        public static readonly DependencyProperty StartEditingCommandG1Property = DependencyProperty.Register("StartEditingCommandG1",
                                                                                                               typeof(ICommand),
                                                                                                               typeof(PairEditingWindow),
                                                                                                               new FrameworkPropertyMetadata(
                                                                                                                   DefaultControlCommandChangedCallback));

        /// <summary>
        /// 设置选中商品组合为编辑状态命令 G2
        /// </summary>
        public static readonly DependencyProperty StartEditingCommandG2Property = DependencyProperty.Register("StartEditingCommandG2",
                                                                                                               typeof(ICommand),
                                                                                                               typeof(PairEditingWindow),
                                                                                                               new FrameworkPropertyMetadata(
                                                                                                                   DefaultControlCommandChangedCallback));

        /// <summary>
        /// 取消编辑命令
        /// </summary>
        public static readonly DependencyProperty CancelEditingCommandG1Property = DependencyProperty.Register("CancelEditingCommandG1",
                                                                                                                typeof(ICommand),
                                                                                                                typeof(PairEditingWindow),
                                                                                                                new FrameworkPropertyMetadata(
                                                                                                                    DefaultControlCommandChangedCallback));


        /// <summary>
        /// 取消编辑命令
        /// </summary>
        public static readonly DependencyProperty CancelEditingCommandG2Property = DependencyProperty.Register("CancelEditingCommandG2",
                                                                                                                typeof(ICommand),
                                                                                                                typeof(PairEditingWindow),
                                                                                                                new FrameworkPropertyMetadata(
                                                                                                                    DefaultControlCommandChangedCallback));

        /// <summary>
        /// 移除商品命令 G1
        /// </summary>
        public static readonly DependencyProperty RemoveItemCommandG1Property = DependencyProperty.Register("RemoveItemCommandG1",
                                                                                                            typeof(ICommand),
                                                                                                            typeof(PairEditingWindow),
                                                                                                            new FrameworkPropertyMetadata(
                                                                                                                DefaultControlCommandChangedCallback));

        /// <summary>
        /// 移除商品命令 G2
        /// </summary>
        public static readonly DependencyProperty RemoveItemCommandG2Property = DependencyProperty.Register("RemoveItemCommandG2",
                                                                                                            typeof(ICommand),
                                                                                                            typeof(PairEditingWindow),
                                                                                                            new FrameworkPropertyMetadata(
                                                                                                                DefaultControlCommandChangedCallback));

        /// <summary>
        /// 增加商品命令 G1
        /// </summary>
        public static readonly DependencyProperty AddItemCommandG1Property = DependencyProperty.Register("AddItemCommandG1",
                                                                                                         typeof(ICommand),
                                                                                                         typeof(PairEditingWindow),
                                                                                                         new FrameworkPropertyMetadata(
                                                                                                             DefaultControlCommandChangedCallback));

        /// <summary>
        /// 增加商品命令 G2
        /// </summary>
        public static readonly DependencyProperty AddItemCommandG2Property = DependencyProperty.Register("AddItemCommandG2",
                                                                                                         typeof(ICommand),
                                                                                                         typeof(PairEditingWindow),
                                                                                                         new FrameworkPropertyMetadata(
                                                                                                             DefaultControlCommandChangedCallback));

        /// <summary>
        /// 修改命令 G1
        /// </summary>
        public static readonly DependencyProperty ModifyCommandG1Property = DependencyProperty.Register("ModifyCommandG1",
                                                                                                        typeof(ICommand),
                                                                                                        typeof(PairEditingWindow),
                                                                                                        new FrameworkPropertyMetadata(
                                                                                                            DefaultControlCommandChangedCallback));
        /// <summary>
        /// 修改命令 G2
        /// </summary>
        public static readonly DependencyProperty ModifyCommandG2Property = DependencyProperty.Register("ModifyCommandG2",
                                                                                                        typeof(ICommand),
                                                                                                        typeof(PairEditingWindow),
                                                                                                        new FrameworkPropertyMetadata(
                                                                                                            DefaultControlCommandChangedCallback));

        /// <summary>
        /// 导入命令
        /// </summary>
        public ICommand ImportPairCommand
        {
            // Runs ImportPair, which lets the user pick an .xlsx file and hands its first named
            // sheet to SymbolPairEditor.Import.
            get { return (ICommand)GetValue(ImportPairCommandProperty); }
            set { SetValue(ImportPairCommandProperty, value); }
        }

        /// <summary>
        /// 导入命令
        /// </summary>
        public static readonly DependencyProperty ImportPairCommandProperty = DependencyProperty.Register("ImportPairCommand",
                                                                                                          typeof(ICommand),
                                                                                                          typeof(PairEditingWindow),
                                                                                                          new FrameworkPropertyMetadata(
                                                                                                              DefaultControlCommandChangedCallback));

        /// <summary>
        /// 导出命令
        /// </summary>
        public ICommand ExportPairCommand
        {
            // Runs ExportPair, which lets the user pick a target file and calls
            // SymbolPairEditor.Export on it.
            get { return (ICommand)GetValue(ExportPairCommandProperty); }
            set { SetValue(ExportPairCommandProperty, value); }
        }

        /// <summary>
        /// 导出命令
        /// </summary>
        public static readonly DependencyProperty ExportPairCommandProperty = DependencyProperty.Register("ExportPairCommand",
                                                                                                          typeof(ICommand),
                                                                                                          typeof(PairEditingWindow),
                                                                                                          new FrameworkPropertyMetadata(
                                                                                                              DefaultControlCommandChangedCallback));

        /// <summary>
        /// 取消编辑命令
        /// </summary>
        protected override void OnCancel()
        {
            // The editor is disposed before the window closes, so nothing entered after the last
            // successful Commit is kept.
            SymbolPairEditor.Dispose();
            base.Close();
        }

        /// <summary>
        /// 提交编辑命令
        /// </summary>
        public ICommand CommitCommand
        {
            // Runs Commit, the only path here that closes the window after a successful
            // SymbolPairEditor.Commit.
            get { return (ICommand)GetValue(CommitCommandProperty); }
            set { SetValue(CommitCommandProperty, value); }
        }

        /// <summary>
        /// 提交编辑命令
        /// </summary>
        public static readonly DependencyProperty CommitCommandProperty = DependencyProperty.Register("CommitCommand",
                                                                                                      typeof(ICommand),
                                                                                                      typeof(PairEditingWindow),
                                                                                                      new FrameworkPropertyMetadata(
                                                                                                          DefaultControlCommandChangedCallback));
        #endregion

        /// <summary>
        /// Internal, so only code in this assembly can open the window. The caller supplies the
        /// editor. Commands are not created here, so every command property stays null until the
        /// window is first activated.
        /// </summary>
        internal PairEditingWindow(SymbolPairEditor spe)
        {
            // Loads the XAML markup into this instance; the properties below are set only after
            // the markup has been loaded.
            Application.LoadComponent(this, XamlHelper.GetRelativeUri("PairEditingWindow.xaml", UriKind.Relative));
            // The editor belongs to this window from here on: OnCancel and OnDispose both dispose
            // it.
            SymbolPairEditor = spe;
            ComboSymbols=new ObservableCollection<SymbolBase>(QuotationCenter.QuotCenter.ComboSymbols.Cast<SymbolBase>());//这里得到的应该是一个复制的商品集合，否则后面从集合中删除自定义组合时，总行情中的集合也会删除（被同时删掉了，这个地方对删除商品组合的操作还是存在一定风险的）。
        }

        /// <summary>
        /// Runs once, on the first activation. It subscribes to the two flag change events and
        /// creates one DelegateCommand per command property, each bound to the private method of
        /// the same purpose.
        /// </summary>
        protected override void OnFirstActived()
        {
            base.OnFirstActived();

            // These handlers are attached only here, so a flag change made before the first
            // activation leaves SymbolIdG1/G2, IsStockG1/G2 and AmountTypeG1/G2 untouched.
            G1SCFlagChanged += OnG1SCFlagChanged;
            G2SCFlagChanged += OnG2SCFlagChanged;

            // Add and Modify share the typed code and quantity fields of their group; Modify
            // applies them to the editing row, while Add creates new rows.
            AddItemCommandG1 = new DelegateCommand(AddItemG1);
            AddItemCommandG2 = new DelegateCommand(AddItemG2);
            ModifyCommandG1 = new DelegateCommand(ModifyG1);
            ModifyCommandG2 = new DelegateCommand(ModifyG2);

            // Start and cancel editing switch a group in and out of edit mode through
            // EditingSymbolGroupItemG1/G2.
            StartEditingCommandG1 = new DelegateCommand(StartEditingG1);
            StartEditingCommandG2 = new DelegateCommand(StartEditingG2);
            CancelEditingCommandG1 = new DelegateCommand(CancellEditingG1);
            CancelEditingCommandG2 = new DelegateCommand(CancellEditingG2);

            RemoveItemCommandG1 = new DelegateCommand(RemoveItemFromG1);
            RemoveItemCommandG2 = new DelegateCommand(RemoveItemFromG2);

            ImportPairCommand = new DelegateCommand(ImportPair);
            ExportPairCommand = new DelegateCommand(ExportPair);

            // Commit is the final step; it validates the whole pair, not just the last edit.
            CommitCommand = new DelegateCommand(Commit);


        }

        /// <summary>
        /// Base cleanup runs first, then the editor is disposed, just as OnCancel does before
        /// closing.
        /// </summary>
        public override void OnDispose()
        {
            base.OnDispose();

            SymbolPairEditor.Dispose();

        }
        //导出配对策略
        private void ExportPair()
        {
            // The filter admits only .xlsx files, the format ExcelPackage reads back in
            // GetExcelSheets.
            var sfd = new SaveFileDialog
                          {
                              InitialDirectory = @"C:\",//打开时显示的初始位置,
                              Title = "请选择您要导出文件的位置",
                              Filter = "excel 文档|*.xlsx"
                          };

            // ShowDialog returns a nullable bool; GetValueOrDefault turns both false and null into
            // false, so the export runs only when the user confirmed a file.
            if (sfd.ShowDialog().GetValueOrDefault() && sfd.ValidateNames)
            {
                
                try
                {
                    // Any exception thrown while writing lands in the catch below; on success an
                    // OK box with the exclamation icon confirms the export.
                    SymbolPairEditor.Export(sfd.FileName);
                    MessageBox.Show(Window, @"数据导出成功。", Caption, MessageBoxButton.OK,
                                    MessageBoxImage.Exclamation);
                }
                catch (Exception ex)
                {
                    // The exception object itself is passed to the log for the {0} slot; the user
                    // sees only a generic failure message.
                    PairManagementCore.PlatformProxy.LogErrMsg("导出文件失败:{0}", ex);
                    MessageBox.Show(Window, @"数据导出失败。", Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Returns the names of all worksheets whose name is not blank, in workbook order. For a
        /// workbook with sheets "Pairs" and "Notes" the result is ["Pairs", "Notes"]. A missing
        /// file gives a message box and an empty list, never null.
        /// </summary>
        private List<string> GetExcelSheets(string strPath)
        {
            var sheetList = new List<string>();
            if (File.Exists(strPath))
            {
                // Opened read-only and released by the using blocks, so the file is closed again
                // before SymbolPairEditor.Import opens it by path.
                using (var stream = new FileStream(strPath, FileMode.Open, FileAccess.Read))
                {
                    using (var package = new ExcelPackage(stream))
                    {

                        // Blank or whitespace-only sheet names are skipped, so the first entry may
                        // not be the workbook's first sheet.
                        sheetList.AddRange(package.Workbook.Worksheets.Where(ws => !string.IsNullOrWhiteSpace(ws.Name)).Select(ws => ws.Name));

                    }
                }
            }
            else
            {
                // Shown without an owner window, unlike the other message boxes in ImportPair and
                // ExportPair.
                MessageBox.Show("您要打开的Exce不存在", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            return sheetList;
        }

        /// <summary>
        /// Picks a file, reads its sheet names and imports only the first sheet. Any exception from
        /// reading or importing is logged and reported as a failed import; the editor's state after
        /// a failed import depends on SymbolPairEditor.Import.
        /// </summary>
        private void ImportPair()
        {
            var ofd = new OpenFileDialog
                          {
                              Filter = "Text files (*.xls)|*.xlsx",
                              InitialDirectory = @"C:\",//打开时显示的初始位置
                              Title = "请选择要导入的文件"
                          };

            // CheckFileExists makes the dialog itself insist on an existing file, and
            // GetValueOrDefault treats a null result as cancel.
            if (ofd.ShowDialog().GetValueOrDefault() && ofd.CheckFileExists)
            {
                try
                {
                    var importPath = ofd.FileName;
                    // GetExcelSheets never returns null, so in practice the null test always
                    // passes and only the count decides.
                    var sheets = GetExcelSheets(importPath);
                    if (sheets != null && sheets.Count>0)
                    {
                        // Only the first named sheet is imported; any further sheets are ignored.
                        SymbolPairEditor.Import(sheets[0], importPath);
                    }

                    // Shown even when the list was empty and nothing was imported, because it sits
                    // outside the count check.
                    MessageBox.Show(Window, "导入完成。", Caption, MessageBoxButton.OK, MessageBoxImage.Exclamation);

                }
                catch (Exception ex)
                {
                    PairManagementCore.PlatformProxy.LogErrMsg("数据导入失败：{0}", ex);
                    MessageBox.Show(Window, @"导入失败。", Caption, MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }

        }
        /// <summary>
        /// Checks run in a fixed order and each can stop the commit: empty name, an empty group,
        /// zero quantities (Yes/No), quantities that are not multiples of 100 (OK/Cancel) and a
        /// name already used by another pair (OK/Cancel). Only after all of them pass is
        /// SymbolPairEditor.Commit called.
        /// </summary>
        private void Commit()
        {
            // Both null and "" are rejected; a name made of spaces passes this test.
            if (string.IsNullOrEmpty(SymbolPairEditor.PairName))
            {
                MessageBox.Show(Window, "配对名称不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Both groups need at least one row; a pair with one empty side never reaches the
            // editor's Commit.
            if (!SymbolPairEditor.Group1.Any() || !SymbolPairEditor.Group2.Any())
            {
                MessageBox.Show(Window, "有组合未包含任何产品！", "提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return;
            }

            // Any zero in either group prompts once. Any answer other than Yes, including closing
            // the box, cancels the commit.
            if (SymbolPairEditor.Group1.Any(x => x.ExecuteQty == 0) || SymbolPairEditor.Group2.Any(x => x.ExecuteQty == 0))
            {
                MessageBoxResult result1 = MessageBox.Show(Window, "组合中商品数量为0，你确定要提交吗？", Caption, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result1 != MessageBoxResult.Yes)
                {
                    return;
                }
            }

            // A quantity of 250 leaves 50 and triggers this prompt, while 300 does not. A zero
            // that was accepted above leaves 0 and so passes here. Only Cancel stops the commit;
            // OK continues.
            if (SymbolPairEditor.Group1.Any(x => x.ExecuteQty % 100 != 0) || SymbolPairEditor.Group2.Any(x => x.ExecuteQty % 100 != 0))
            {
                if (MessageBox.Show(Window, "组合商品中有零股数量,您确定要提交吗？", Caption, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.Cancel)
                {
                    return;
                }
            }

            // The && short-circuits, so the question is asked only when some pair in
            // SymbolPair.SymbolPairs other than SymbolPairEditor.Parent already has this name;
            // Parent itself never counts as a clash.
            if (SymbolPair.SymbolPairs.Any(x => x.PairName == SymbolPairEditor.PairName && x != SymbolPairEditor.Parent) && MessageBoxResult.Cancel == MessageBox.Show(Window, "配对名称已存在，是否仍使用此名称？", Caption, MessageBoxButton.OKCancel, MessageBoxImage.Question))
            {
                return;
            }

            // Returns a pair of values: Item1 tells whether the commit succeeded and Item2 carries
            // the error text shown when it did not.
            var commitResult = SymbolPairEditor.Commit(); //提交配对编辑对象到行应用
            // On success the window closes without disposing the editor here; OnDispose does that
            // later.
            if (commitResult.Item1)
            {
                base.Close();
            }
            else
            {
                // The window stays open with every edit intact, so the user can correct the
                // entries and commit again.
                MessageBox.Show(String.Format("设置配对信息出错:{0}", commitResult.Item2), "提示", MessageBoxButton.OK,
                                MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// AmountG1.Value cannot throw here because CanModifyG1 returns false whenever AmountG1 is
        /// null.
        /// </summary>
        private void ModifyG1()
        {
            if (!CanModifyG1())
            {
                return;
            }
            // The change is applied to the editing row, the one validation checks against, even
            // if another row is selected now. Clearing EditingSymbolGroupItemG1 ends edit mode.
            SymbolPairEditor.ModifyG1(EditingSymbolGroupItemG1, SymbolIdG1, AmountG1.Value);
            EditingSymbolGroupItemG1 = null;
        }

        /// <summary>
        /// Shows a message and returns false at the first failed rule: code is null, quantity is
        /// missing or not positive, the code already sits on another Group1 row, or the code is in
        /// Group2. It reads EditingSymbolGroupItemG1.Symbol, so a G1 edit must be open.
        /// </summary>
        private bool CanModifyG1()
        {
            // Only null is rejected here; an empty string passes on to the duplicate checks,
            // unlike in AddItemG1.
            if (SymbolIdG1 == null)
            {
                MessageBox.Show(Window, @"代码不能为空", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
            // Both a blank field and values such as 0 or -5 fail, so AmountG1.Value is positive
            // after this point.
            if (!AmountG1.HasValue || AmountG1 <= 0)
            {
                MessageBox.Show(Window, @"数量必须大于0", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
            // Keeping the row's own code is allowed. If the row holds A and the code is changed to
            // B while another Group1 row already holds B, the change is refused.
            if (EditingSymbolGroupItemG1.Symbol.ServerCode != SymbolIdG1 && SymbolPairEditor.Group1.Any(x => x.Symbol.ServerCode == SymbolIdG1))
            {
                MessageBox.Show(@"该组合已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
            // No exception for the edited row is needed here, because that row belongs to Group1;
            // any Group2 row with the same code blocks the change.
            if (SymbolPairEditor.Group2.Any(x => x.Symbol.ServerCode == SymbolIdG1))
            {
                MessageBox.Show(@"组合2已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }

            return true;
        }

        /// <summary>
        /// G2 twin of ModifyG1: applies SymbolIdG2 and AmountG2 to the editing row after
        /// CanModifyG2 passes, then leaves edit mode.
        /// </summary>
        private void ModifyG2()
        {
            if (!CanModifyG2())
            {
                return;
            }

            // The change is applied to the editing row, the one validation checks against, even
            // if another row is selected now. Clearing EditingSymbolGroupItemG2 ends edit mode.
            SymbolPairEditor.ModifyG2(EditingSymbolGroupItemG2, SymbolIdG2, AmountG2.Value);
            EditingSymbolGroupItemG2 = null;
        }

        /// <summary>
        /// Same rule order as CanModifyG1 with the groups swapped: duplicates inside Group2 ignore
        /// the row being edited, and any Group1 row with the code blocks the change. It also reads
        /// EditingSymbolGroupItemG2.Symbol, so a G2 edit must be open.
        /// </summary>
        private bool CanModifyG2()
        {
            if (SymbolIdG2 == null)
            {
                MessageBox.Show(Window, @"代码不能为空", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
            if (!AmountG2.HasValue || AmountG2 <= 0)
            {
                MessageBox.Show(Window, @"数量必须大于0", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
            if (EditingSymbolGroupItemG2.Symbol.ServerCode != SymbolIdG2 && SymbolPairEditor.Group2.Any(x => x.Symbol.ServerCode == SymbolIdG2))
            {
                MessageBox.Show(@"该组合已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }
            if (SymbolPairEditor.Group1.Any(x => x.Symbol.ServerCode == SymbolIdG2))
            {
                MessageBox.Show("组合1已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing while a G1 edit is open. Otherwise it removes the selected row; what
        /// happens when nothing is selected depends on SymbolPairEditor.RemoveElementFromgG1.
        /// </summary>
        private void RemoveItemFromG1()
        {
            if (EditingSymbolGroupItemG1 != null)//如果正在编辑，不能执行此命令
            {
                return;
            }

            // The selected row is passed as it stands, with no null check in this method.
            SymbolPairEditor.RemoveElementFromgG1(SelectedSymbolGroupItemG1);
        }

        /// <summary>
        /// G2 twin of RemoveItemFromG1: blocked during a G2 edit, otherwise hands
        /// SelectedSymbolGroupItemG2 to the editor.
        /// </summary>
        private void RemoveItemFromG2()
        {
            if (EditingSymbolGroupItemG2 != null)//如果正在编辑，不能执行此命令
            {
                return;
            }

            SymbolPairEditor.RemoveElementFromgG2(SelectedSymbolGroupItemG2);
        }

        /// <summary>
        /// Leaves G1 edit mode and offers to save first. With no open edit it returns at once and
        /// leaves SymbolIdG1 and AmountG1 untouched.
        /// </summary>
        private void CancellEditingG1()
        {
            if (EditingSymbolGroupItemG1 == null)
            {
                return;
            }
            // The && chain stops early: no question is asked when the code is null or the quantity
            // is blank or not positive, and CanModifyG1, which can show its own message, runs only
            // after Yes. If it fails, the changes are dropped without a second question.
            if (SymbolIdG1 != null && AmountG1.HasValue && AmountG1 > 0 && MessageBoxResult.Yes == MessageBox.Show(Window, "是否保存所做的修改？", "确认", MessageBoxButton.YesNo, MessageBoxImage.Question) && CanModifyG1())
            {
                // Runs before the editing row is cleared below, because ModifyG1 needs that row.
                SymbolPairEditor.ModifyG1(EditingSymbolGroupItemG1, SymbolIdG1, AmountG1.Value);
            }
            // These three lines run whatever was chosen, so the G1 entry fields end up blank
            // (null, not 0) after any cancel.
            EditingSymbolGroupItemG1 = null;
            AmountG1 = null;
            SymbolIdG1 = null;
        }

        /// <summary>
        /// G2 twin of CancellEditingG1: may ask to save, validates with CanModifyG2 only after Yes,
        /// then clears EditingSymbolGroupItemG2, AmountG2 and SymbolIdG2 in every case.
        /// </summary>
        private void CancellEditingG2()
        {
            if (EditingSymbolGroupItemG2 == null)
            {
                return;
            }
            if (SymbolIdG2 != null && AmountG2.HasValue && AmountG2 > 0 && MessageBoxResult.Yes == MessageBox.Show(Window, "是否保存所做的修改？", "确认", MessageBoxButton.YesNo, MessageBoxImage.Question) && CanModifyG2())
            {
                SymbolPairEditor.ModifyG2(EditingSymbolGroupItemG2, SymbolIdG2, AmountG2.Value);
            }
            EditingSymbolGroupItemG2 = null;
            AmountG2 = null;
            SymbolIdG2 = null;
        }

        /// <summary>
        /// Copies the selected G1 row into the entry fields. A row must be selected, since its
        /// ExecuteQty and Symbol are read directly. An open edit is replaced without any save
        /// prompt.
        /// </summary>
        private void StartEditingG1()
        {
            // The editing row is set first because the two lines below read from it.
            EditingSymbolGroupItemG1 = SelectedSymbolGroupItemG1;
            // The row's ExecuteQty goes into the nullable AmountG1, so the field shows the row's
            // current quantity.
            AmountG1 = EditingSymbolGroupItemG1.ExecuteQty;
            SymbolIdG1 = EditingSymbolGroupItemG1.Symbol.ServerCode;
        }

        /// <summary>
        /// G2 twin of StartEditingG1: needs a selected G2 row and replaces any open G2 edit without
        /// a prompt.
        /// </summary>
        private void StartEditingG2()
        {
            EditingSymbolGroupItemG2 = SelectedSymbolGroupItemG2;
            AmountG2 = EditingSymbolGroupItemG2.ExecuteQty;
            SymbolIdG2 = EditingSymbolGroupItemG2.Symbol.ServerCode;
        }

        /// <summary>
        /// Validates the typed code and quantity, closes any open G1 edit, then adds to Group1
        /// either the single symbol SymbolIdG1 or, when IsStockG1 is false, every leg of the
        /// matching custom combo.
        /// </summary>
        private void AddItemG1()
        {
            // Unlike CanModifyG1, an empty string is rejected here as well as null.
            if (SymbolIdG1 == null || SymbolIdG1 == "")
            {
                MessageBox.Show(Window, @"商品代码不能为空", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return;
            }

            // Checked before an open edit is closed, so with a blank or non-positive quantity the
            // edit stays open and nothing changes.
            if (!AmountG1.HasValue || AmountG1 <= 0)
            {
                MessageBox.Show(Window, @"数量必须大于0", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return;
            }

            // An open edit is closed first, which may prompt to save it. Saved (是), the edited row
            // now holds the typed code and quantity and nothing is added; dropped, the add that
            // follows works on the SymbolIdG1 and AmountG1 values as they stood before
            // CancellEditingG1 cleared them.
            if (EditingSymbolGroupItemG1 != null)
            {
                SymbolGroupItem editing = EditingSymbolGroupItemG1;
                string symbolId = SymbolIdG1;
                long? amount = AmountG1;
                CancellEditingG1();
                // Compares the row after the cancel with the typed values. Say the row held 100
                // and 200 was typed: answering Yes makes the row 200, which matches, so nothing is
                // added; answering No leaves 100, which does not match, so 200 is added. If the
                // typed values already equalled the row, it matches either way and nothing is
                // added.
                if (editing.ExecuteQty == amount && editing.Symbol == QuotationCenter.QuotCenter.GetSymbol(symbolId))
                {
                    return;
                }
                // Restores the fields that CancellEditingG1 set to null, so the add below can read
                // AmountG1.Value.
                SymbolIdG1 = symbolId;
                AmountG1 = amount;
            }

            // The combo path finds the code among CustomComboSymbol.CustomComboSymbols by
            // ServerCode. If no combo has that code, nothing is added and no message is shown.
            if (!IsStockG1)
            {
                // FirstOrDefault takes the first combo with this ServerCode, so if two combos
                // share a code only the first is used.
                CustomComboSymbol cs = CustomComboSymbol.CustomComboSymbols.FirstOrDefault(x => x.ServerCode == SymbolIdG1);

                if (cs != null)
                {
                    //判断是否重复
                    if (
                        cs.Items.Any(
                            item => SymbolPairEditor.Group2.Any(x => x.Symbol == item.Symbol)))
                    {
                        // Shown when any one leg of the combo is already in Group2; no leg is
                        // added then, so the combo is added whole or not at all as far as Group2
                        // overlap goes. Legs are compared by Symbol, not by ServerCode.
                        MessageBox.Show(@"组合2已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                        return;
                    }
                    // There is no check here for legs already in Group1; how a repeated symbol is
                    // handled is up to AddSymbolGroup1.
                    foreach (ComboSymbolItem item in cs.Items)
                    {
                        // Each leg's quantity is scaled by the typed amount: with AmountG1 3 and
                        // legs of 100 and 200, Group1 gets 300 and 600.
                        SymbolPairEditor.AddSymbolGroup1(item.Symbol, AmountG1.Value * item.ExecuteQty);
                    }
                }
            }
            else
            {
                // On the stock path the Group2 check compares ServerCode strings, while the combo
                // path above compares Symbol objects.
                if (
                    SymbolPairEditor.Group2.Any(x => x.Symbol.ServerCode == SymbolIdG1))
                {
                    MessageBox.Show(@"组合2已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    return;
                }
                // The symbol object is looked up by its code; what GetSymbol returns for an
                // unknown code, and how AddSymbolGroup1 treats it, is outside this method.
                SymbolPairEditor.AddSymbolGroup1(QuotationCenter.QuotCenter.GetSymbol(SymbolIdG1), AmountG1.Value);
            }
        }

        /// <summary>
        /// G2 twin of AddItemG1: same validation and edit-closing steps, then either a single
        /// symbol or the legs of a custom combo go into Group2, each checked against Group1 for
        /// overlap.
        /// </summary>
        private void AddItemG2()
        {
            if (SymbolIdG2 == null || SymbolIdG2 == "")
            {
                MessageBox.Show(Window, @"商品代码不能为空", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return;
            }

            if (!AmountG2.HasValue || AmountG2 <= 0)
            {
                MessageBox.Show(Window, @"数量必须大于0", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                return;
            }

            // An open edit is closed first, which may prompt to save it. Saved (是), the edited row
            // now holds the typed code and quantity and nothing is added; dropped, the add that
            // follows works on the SymbolIdG2 and AmountG2 values as they stood before
            // CancellEditingG2 cleared them.
            if (EditingSymbolGroupItemG2 != null)
            {
                SymbolGroupItem editing = EditingSymbolGroupItemG2;
                string symbolId = SymbolIdG2;
                long? amount = AmountG2;
                // CancellEditingG2 may save the edit, and the comparison below then decides
                // whether the add still runs.
                CancellEditingG2();
                if (editing.ExecuteQty == amount && editing.Symbol == QuotationCenter.QuotCenter.GetSymbol(symbolId))
                {
                    return;
                }
                SymbolIdG2 = symbolId;
                AmountG2 = amount;
            }
            // With IsStockG2 false, a code that matches no custom combo adds nothing and shows no
            // message.
            if (!IsStockG2)
            {
                CustomComboSymbol cs = CustomComboSymbol.CustomComboSymbols.FirstOrDefault(x => x.ServerCode == SymbolIdG2);

                if (cs != null)
                {
                    //判断是否重复
                    if (
                        cs.Items.Any(
                            item => SymbolPairEditor.Group1.Any(x => x.Symbol == item.Symbol)))
                    {
                        MessageBox.Show(@"组合1已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);

                        return;
                    }
                    foreach (ComboSymbolItem item in cs.Items)
                    {
                        // Leg quantities are multiplied by AmountG2: an amount of 2 with a leg of
                        // 500 adds 1000 to Group2.
                        SymbolPairEditor.AddSymbolGroup2(item.Symbol, AmountG2.Value * item.ExecuteQty);
                    }
                }
            }
            else
            {
                if (
                    SymbolPairEditor.Group1.Any(x => x.Symbol.ServerCode == SymbolIdG2))
                {
                    MessageBox.Show(@"组合1已经添加了该产品！", @"提示", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
                // Reached only after the Group1 overlap check passed for this code.
                SymbolPairEditor.AddSymbolGroup2(QuotationCenter.QuotCenter.GetSymbol(SymbolIdG2), AmountG2.Value);
            }
        }

        /// <summary>
        /// Attached to G2SCFlagChanged in OnFirstActived. Clearing the code first means a code
        /// typed for one kind is not reused for the other.
        /// </summary>
        private void OnG2SCFlagChanged()
        {
            SymbolIdG2 = null;
            // Only 'C' turns the stock mode off: 'S', or any other character, gives true.
            IsStockG2 = !G2SCFlag.Equals('C');
            // Keeps AmountTypeG2 in step with IsStockG2: 0 for stock, 2 otherwise.
            AmountTypeG2 = IsStockG2 ? 0 : 2;
        }

        /// <summary>
        /// G1 twin of OnG2SCFlagChanged: it clears SymbolIdG1, sets IsStockG1 to false only for
        /// 'C', and sets AmountTypeG1 to 0 or 2 to match.
        /// </summary>
        private void OnG1SCFlagChanged()
        {
            SymbolIdG1 = null;
            IsStockG1 = !G1SCFlag.Equals('C');
            AmountTypeG1 = IsStockG1 ? 0 : 2;
        }
    }
}
