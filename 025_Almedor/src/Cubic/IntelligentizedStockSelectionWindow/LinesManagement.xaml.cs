/*
 * Shows two lists of nine line slots, predefined and customized, loaded from a repository, and
 * lets the user pick a line to make current and save it to or delete it from a customized slot.
 * Loading waits until EndInit: initView fetches both lists, wraps each Line in a LineViewModel,
 * pads each list with empty slots, selects the first slots and creates the four commands.
 * setCurrentLine copies a slot's Line into CurrentLine. Save and delete change the selected
 * customized slot, then send every customized slot's Line back through the repository. The
 * repository field is set only in initView, so the commands work only after EndInit has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Cubic.Wizard;
using QuadeRia.Common;
using QuadeRia.Common.Commands;
using QuadeRia.Common.Helpers;
using Cubic.IntelligentizedStockSelectionWindow.Models;
using Cubic.IntelligentizedStockSelectionWindow.Repositories;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace Cubic.IntelligentizedStockSelectionWindow
{
    public class LinesManagement : WindowBase
    {
        #region Commands

        /// <summary>
        /// None of the command properties has a default, so they hold null until initView assigns
        /// DelegateCommand instances.
        /// </summary>
        public static readonly DependencyProperty SetCurrentLineCommandProperty = DependencyProperty.Register("SetCurrentLineCommand", typeof(ICommand), typeof(LinesManagement),
            new FrameworkPropertyMetadata( ControlBase.DefaultControlCommandChangedCallback));

        public ICommand SetCurrentLineCommand
        {
            get { return (ICommand)GetValue(SetCurrentLineCommandProperty); }
            set { SetValue(SetCurrentLineCommandProperty, value); }
        }

        public static readonly DependencyProperty ClearCurrentLineCommandProperty = DependencyProperty.Register("ClearCurrentLineCommand", typeof(ICommand), typeof(LinesManagement),
            new FrameworkPropertyMetadata( ControlBase.DefaultControlCommandChangedCallback));

        public ICommand ClearCurrentLineCommand
        {
            get { return (ICommand)GetValue(ClearCurrentLineCommandProperty); }
            set { SetValue(ClearCurrentLineCommandProperty, value); }
        }

        public static readonly DependencyProperty SaveCurrentLineCommandProperty = DependencyProperty.Register("SaveCurrentLineCommand", typeof(ICommand), typeof(LinesManagement),
            new FrameworkPropertyMetadata( ControlBase.DefaultControlCommandChangedCallback));

        public ICommand SaveCurrentLineCommand
        {
            get { return (ICommand)GetValue(SaveCurrentLineCommandProperty); }
            set { SetValue(SaveCurrentLineCommandProperty, value); }
        }

        public static readonly DependencyProperty DelCurrentLineCommandProperty = DependencyProperty.Register("DelCurrentLineCommand", typeof(ICommand), typeof(LinesManagement),
            new FrameworkPropertyMetadata( ControlBase.DefaultControlCommandChangedCallback));

        public ICommand DelCurrentLineCommand
        {
            get { return (ICommand)GetValue(DelCurrentLineCommandProperty); }
            set { SetValue(DelCurrentLineCommandProperty, value); }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Chooses which slot list the user is working in; save and delete are enabled only under
        /// Customized, and setCurrentLine skips empty slots only under Customized.
        /// </summary>
        public enum LineCategory
        {
            Predefined,
            Customized
        }

        /// <summary>
        /// Defaults to Predefined, so the save and delete commands start disabled.
        /// </summary>
        public static readonly DependencyProperty SelectedLineCategoryProperty = DependencyProperty.Register("SelectedLineCategory", typeof(LineCategory), typeof(LinesManagement),
            new FrameworkPropertyMetadata(LineCategory.Predefined, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public LineCategory SelectedLineCategory
        {
            get { return (LineCategory)GetValue(SelectedLineCategoryProperty); }
            set { SetValue(SelectedLineCategoryProperty, value); }
        }

        public event PropertyChangedHandler SelectedLineCategoryChanged;

        /// <summary>
        /// Assigned once in initView, after which it holds exactly PREDEFINEDLINESCOUNT entries.
        /// </summary>
        public static readonly DependencyProperty PredefinedLinesProperty = DependencyProperty.Register("PredefinedLines", typeof(ObservableCollection<LineViewModel>), typeof(LinesManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<LineViewModel> PredefinedLines
        {
            get { return (ObservableCollection<LineViewModel>)GetValue(PredefinedLinesProperty); }
            set { SetValue(PredefinedLinesProperty, value); }
        }

        public event PropertyChangedHandler PredefinedLinesChanged;

        public static readonly DependencyProperty SelectedPredefinedLineProperty = DependencyProperty.Register("SelectedPredefinedLine", typeof(LineViewModel), typeof(LinesManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public LineViewModel SelectedPredefinedLine
        {
            get { return (LineViewModel)GetValue(SelectedPredefinedLineProperty); }
            set { SetValue(SelectedPredefinedLineProperty, value); }
        }

        public event PropertyChangedHandler SelectedPredefinedLineChanged;

        /// <summary>
        /// Fixed at CUSTOMIZEDLINESCOUNT slots: an empty slot is a LineViewModel whose Line is
        /// null, and save and delete change a slot's Line but never add or remove slots.
        /// </summary>
        public static readonly DependencyProperty CustomizedLinesProperty = DependencyProperty.Register("CustomizedLines", typeof(ObservableCollection<LineViewModel>), typeof(LinesManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public ObservableCollection<LineViewModel> CustomizedLines
        {
            get { return (ObservableCollection<LineViewModel>)GetValue(CustomizedLinesProperty); }
            set { SetValue(CustomizedLinesProperty, value); }
        }

        public event PropertyChangedHandler CustomizedLinesChanged;

        public static readonly DependencyProperty SelectedCustomizedLineProperty = DependencyProperty.Register("SelectedCustomizedLine", typeof(LineViewModel), typeof(LinesManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public LineViewModel SelectedCustomizedLine
        {
            get { return (LineViewModel)GetValue(SelectedCustomizedLineProperty); }
            set { SetValue(SelectedCustomizedLineProperty, value); }
        }

        public event PropertyChangedHandler SelectedCustomizedLineChanged;

        public static readonly DependencyProperty CurrentLineProperty = DependencyProperty.Register("CurrentLine", typeof(Line), typeof(LinesManagement),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal, ControlBase.DefaultPropertyChangedCallback));

        public Line CurrentLine
        {
            get { return (Line)GetValue(CurrentLineProperty); }
            set { SetValue(CurrentLineProperty, value); }
        }

        public event PropertyChangedHandler CurrentLineChanged;

        #endregion

        #region Constructors

        /// <summary>
        /// Both lists are truncated or padded to these counts: a repository result of 12 lines
        /// keeps the first 9, and a result of 4 gets 5 empty slots after them.
        /// </summary>
        private const int PREDEFINEDLINESCOUNT = 9;
        private const int CUSTOMIZEDLINESCOUNT = 9;

        public LinesManagement()
        {
            // In design mode the constructor returns before the markup is loaded.
            if (ViewHelper.IsInDesignMode)
            {
                return;
            }

            System.Windows.Application.LoadComponent(this, XamlHelper.GetRelativeUri("LinesManagement.xaml", UriKind.Relative));
        }

        private Repositories.IRepository _repository = null;

        /// <summary>
        /// Loading happens after base initialization completes rather than in the constructor, and
        /// this is the only place the repository and commands are created.
        /// </summary>
        public override void EndInit()
        {
            base.EndInit();

            initView();
        }

        private void initView()
        {
            this._repository = RepositoryFactory.GetRepository();
            var predefinedLines = _repository.GetPredefinedLines();
            var customizedLines = _repository.GetCustomizedLines();

            this.PredefinedLines = new ObservableCollection<LineViewModel>();
            this.CustomizedLines = new ObservableCollection<LineViewModel>();

            fillLineViewModelCollection(predefinedLines, PredefinedLines, PREDEFINEDLINESCOUNT);
            fillLineViewModelCollection(customizedLines, CustomizedLines, CUSTOMIZEDLINESCOUNT);

            // Padding makes both lists nine long, so both checks pass; if the repository returned
            // no predefined lines, CurrentLine starts as the null Line of an empty slot.
            if (PredefinedLines.Count > 0)
            {
                this.SelectedPredefinedLine = this.PredefinedLines.First();
                this.CurrentLine = this.SelectedPredefinedLine.Line;
            }

            // The customized selection is set but not made current; only the predefined slot feeds
            // CurrentLine at startup.
            if(CustomizedLines.Count > 0)
            {
                this.SelectedCustomizedLine = this.CustomizedLines.First();
            }

            // Clear needs a CurrentLine; save needs the Customized category and a selected slot;
            // delete also needs that slot to hold a Line; SetCurrentLine is always executable.
            this.ClearCurrentLineCommand = new DelegateCommand(clearCurrentLine, canClearCurrentLine);
            this.SaveCurrentLineCommand = new DelegateCommand(saveCurrentLine, canSaveCurrentLine);
            this.SetCurrentLineCommand = new DelegateCommand<LineViewModel>(setCurrentLine);
            this.DelCurrentLineCommand = new DelegateCommand(delCurrentLine, canDelCurrentLine);
        }

        #endregion

        private void selectedCustomizedLineChanged()
        {
        }

        /// <summary>
        /// Appends to target without clearing it, then pads until target reaches capacity, counting
        /// items already present. A null source yields capacity empty slots; a source of 3 lines
        /// with capacity 9 and an empty target yields 3 wrapped slots and 6 empty ones.
        /// </summary>
        private void fillLineViewModelCollection(IList<Line> source, IList<LineViewModel> target, int capacity)
        {
            if (source != null)
            {
                // Select and Take are lazy, so the wrappers are created while the foreach below
                // enumerates them.
                var tempLines = source.Select(l => new LineViewModel() { Line = l });
                tempLines = tempLines.Take(capacity);

                foreach (var tempLine in tempLines)
                {
                    target.Add(tempLine);
                }
            }

            while (target.Count < capacity)
            {
                target.Add(new LineViewModel());
            }
        }

        /// <summary>
        /// The argument arrives as the command parameter. Under Customized, a null or empty slot
        /// leaves CurrentLine unchanged; under Predefined, the slot's Line is assigned directly
        /// even when it is null.
        /// </summary>
        private void setCurrentLine(LineViewModel lineViewModel)
        {
            if (this.SelectedLineCategory == LineCategory.Customized)
            {
                if (lineViewModel != null && lineViewModel.HasValue)
                {
                    this.CurrentLine = lineViewModel.Line;
                }
            }
            else
            {
                this.CurrentLine = lineViewModel.Line;
            }
        }

        private void clearCurrentLine()
        {
            this.CurrentLine = null;
        }

        /// <summary>
        /// When the selected slot already holds a Line, a Yes/No box asks first: Yes overwrites it,
        /// No writes into the first empty slot and selects that slot. When the selected slot is
        /// empty, it is written without asking. Example: slots 0 to 2 filled, slot 1 selected,
        /// answer No, so CurrentLine goes into slot 3 and slot 3 becomes selected.
        /// </summary>
        private void saveCurrentLine()
        {
            if (this.SelectedCustomizedLine.HasValue)
            {
                var result = MessageBox.Show("是否覆盖档案？", "档案覆盖", MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    this.SelectedCustomizedLine.Line = this.CurrentLine;
                }
                else
                {
                    // Searches in slot order; when every slot is full, nextLine is null and no
                    // slot changes.
                    var nextLine = this.CustomizedLines.Where(l => !l.HasValue).FirstOrDefault();

                    if (nextLine != null)
                    {
                        nextLine.Line = this.CurrentLine;
                        this.SelectedCustomizedLine = nextLine;
                    }
                }
            }
            else
            {
                this.SelectedCustomizedLine.Line = this.CurrentLine;
            }

            // Runs on every branch, including a No answer that found no free slot.
            saveAllLines();
        }

        /// <summary>
        /// The list passed on has one element per slot in display order, with null for each empty
        /// slot.
        /// </summary>
        private void saveAllLines()
        {
            var lines = this.CustomizedLines.Select(l => l.Line);
            _repository.SaveCustomizedLines(lines.ToList());
        }

        private bool canSaveCurrentLine()
        {
            if (this.SelectedLineCategory == LineCategory.Customized && this.SelectedCustomizedLine != null)
            {
                return true;
            }

            return false;
        }

        private bool canClearCurrentLine()
        {
            if(this.CurrentLine == null)
            {
                return false;
            }

            return true;
        }

        private void delCurrentLine()
        {
            // Any answer but Yes returns before anything is changed or saved.
            var result = MessageBox.Show("是否删除档案？", "档案删除", MessageBoxButton.YesNo, MessageBoxImage.Question);

            if (result != MessageBoxResult.Yes)
            {
                return;
            }

            // Clears the display and empties the selected slot, leaving the slot itself in the
            // list, then persists all slots.
            this.CurrentLine = null;
            this.SelectedCustomizedLine.Line = null;

            saveAllLines();
        }

        private bool canDelCurrentLine()
        {
            // Requires an occupied selected slot under Customized, so deleting an empty slot is
            // never offered.
            if (this.SelectedLineCategory == LineCategory.Customized && this.SelectedCustomizedLine != null && this.SelectedCustomizedLine.Line != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Wraps one slot; HasValue is true exactly when Line is not null. The Line setter raises
        /// change notifications for both Line and HasValue, so bindings on HasValue update when a
        /// slot is filled or emptied.
        /// </summary>
        public class LineViewModel : NotifyObjectBase
        {
            private Models.Line _line;

            public Line Line
            {
                get { return _line; }
                set
                {
                    _line = value;

                    OnPropertyChanged(() => Line);
                    OnPropertyChanged(() => HasValue);
                }
            }

            public bool HasValue
            {
                get
                {
                    if (this.Line == null)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }
    }
}
