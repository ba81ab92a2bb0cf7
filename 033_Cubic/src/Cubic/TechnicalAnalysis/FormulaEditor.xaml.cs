/*
 * Backs a modal WPF dialog that shows one technical-indicator formula and sends it to the server
 * as a SetTechIndicatorFormulaREQ. The constructor makes the window its own data context, fills
 * the line-draw combo box and fills AllGroups from the indicator list; the Loaded handler then
 * copies SelectedGroup, if a caller set one, into the text boxes, check boxes and combo boxes.
 * button1_Click reads those controls back, keeps up to four parameter rows that pass number and
 * range checks, and chooses the request by Flag: 0 sends UpdateFlag '0' and on success adds a new
 * formula to the matching indicator in AllGroups, while 2 sends FormulaID with UpdateFlag '2' and
 * rewrites the matching formula in place. FormulaID carries the loaded formula's id from the
 * Loaded handler to the Flag 2 save. button2_Click closes the dialog with a false result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using Cubic.GlobalInfo;
using System.Collections.ObjectModel;
using Cubic.Connection;
using static Cubic.GlobalInfo.RequestCenter;
using System.Windows;
using QUABETRO;

namespace Cubic.TechnicalAnalysis
{
    /// <summary>
    /// FormulaEditor.xaml 的交互逻辑
    /// </summary>
    public partial class FormulaEditor : Window
    {
        /// <summary>
        /// Indicator groups the dialog searches both when loading and after a successful save. It
        /// binds two-way by default and starts as null, but the constructor always replaces it with
        /// a filled collection.
        /// </summary>
        public readonly static DependencyProperty AllGroupsProperty = DependencyProperty.Register("AllGroups", typeof(ObservableCollection<TechIndicator>), typeof(FormulaEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public ObservableCollection<TechIndicator> AllGroups
        {
            set { SetValue(AllGroupsProperty, value); }
            get { return (ObservableCollection<TechIndicator>)GetValue(AllGroupsProperty); }
        }







        /// <summary>
        /// Formula the dialog edits. A caller has to set it before the window loads, because
        /// FormulaEditor_Loaded reads it only once to fill the controls. While it is null the form
        /// opens empty.
        /// </summary>
        public readonly static DependencyProperty SelectedGroupProperty = DependencyProperty.Register("SelectedGroup", typeof(TechIndicatorFormula), typeof(FormulaEditor), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault | FrameworkPropertyMetadataOptions.Journal));

        public TechIndicatorFormula SelectedGroup
        {
            set { SetValue(SelectedGroupProperty, value); }
            get { return (TechIndicatorFormula)GetValue(SelectedGroupProperty); }
        }

        public string FormulaText
        {
            set; get;
        }

        /// <summary>
        /// Chooses what button1_Click sends: 0 and 2 are handled and any other value makes the save
        /// button do nothing. The default of 0 means a window whose caller never sets Flag takes
        /// the path that adds a new formula.
        /// </summary>
        public readonly static DependencyProperty FlagProperty = DependencyProperty.Register("Flag", typeof(int), typeof(FormulaEditor), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault| FrameworkPropertyMetadataOptions.Journal));

        public int Flag
        {
            set { SetValue(FlagProperty, value); }
            get { return (int)GetValue(FlagProperty); }
        }
        /// <summary>
        /// Plain property rather than a dependency property. FormulaEditor_Loaded copies
        /// SelectedGroup's id into it, and the Flag 2 path sends it as req.formulaId and uses it to
        /// find the formula to update locally.
        /// </summary>
        public int FormulaID
        {
            set;
            get;
        }



        public FormulaEditor()
        {
            InitializeComponent();
            // With the window as its own DataContext, bindings in the XAML resolve against
            // AllGroups, SelectedGroup and Flag on this instance.
            this.DataContext = this;
            this.Loaded += this.FormulaEditor_Loaded;

            // The two line-draw choices have LineIDs 0 and 1. The save path converts the combo
            // box's SelectedValue to an int for lineDrawMethod, and the Loaded handler selects by
            // SelectedGroup.LineDrawMethod, so those ids are the values stored with a formula.
            List<LineDrawMethod> methods = new List<LineDrawMethod>();

            methods.Add(new LineDrawMethod() { LineName = "主图叠加", LineID = 0 });
            methods.Add(new LineDrawMethod() { LineName = "副图", LineID = 1 });

            cobLineDrawMethod.ItemsSource = methods;

            // The ObservableCollection constructor creates a new list filled with the items of
            // TechIndicator.TechIndicators. Adding or removing items in AllGroups therefore leaves
            // that source list's membership unchanged.
            AllGroups = new ObservableCollection<TechIndicator>(TechIndicator.TechIndicators);
        }



        /// <summary>
        /// Runs once, when the window has loaded, so every named control exists by then. It does
        /// nothing while SelectedGroup is null, and the form stays blank for entering a new
        /// formula.
        /// </summary>
        private void FormulaEditor_Loaded(object sender, RoutedEventArgs e)
        {
            if (SelectedGroup != null)
            {
                // Selects the indicator type by finding the first group whose Formulas contain an
                // entry with the same FormulaId. If no group holds that id, cobIndicatorType keeps
                // whatever selection it already had.
                foreach (TechIndicator ti in AllGroups)
                {
                    TechIndicatorFormula TIFs =
                        ti.Formulas.FirstOrDefault(p => p.FormulaId == SelectedGroup.FormulaId);
                    if (TIFs != null)
                    {
                        cobIndicatorType.SelectedValue = ti.IndicatorType;
                        break;
                    }
                }
                // FormulaID is stored here because button1_Click reads it in the Flag 2 path
                // instead of going back to SelectedGroup.
                FormulaID = SelectedGroup.FormulaId;
                txtFormulaName.Text = SelectedGroup.FormulaName;
                txtFormulaDesc.Text = SelectedGroup.FormulaDesc;
                txtFormulaScript.Text = SelectedGroup.FormulaScript;

                cobLineDrawMethod.SelectedValue = SelectedGroup.LineDrawMethod;


                // Only the character 'Y' checks a box. 'N' or any other value leaves it unchecked,
                // which the save path then writes back as 'N'.
                chkMasterMap.IsChecked = SelectedGroup.MasterMap == 'Y' ? true : false;
                PasswordFlag.IsChecked = SelectedGroup.PasswordFlag == 'Y' ? true : false;

                // The form has four fixed rows of parameter fields: name, minimum, maximum and
                // default. Parameters[0] to [3] fill rows One to Four in order. Parameters past
                // the fourth are not shown, and rows with no matching parameter keep their current
                // text.
                if (SelectedGroup.Parameters.Count > 0)
                {
                    txtGroupOne1.Text = SelectedGroup.Parameters[0].ParameterName;
                    txtGroupOne2.Text = SelectedGroup.Parameters[0].MinParameter.ToString();
                    txtGroupOne3.Text = SelectedGroup.Parameters[0].MaxParameter.ToString();
                    txtGroupOne4.Text = SelectedGroup.Parameters[0].ParameterDefault.ToString();
                    if (SelectedGroup.Parameters.Count > 1)
                    {
                        txtGroupTwo1.Text = SelectedGroup.Parameters[1].ParameterName;
                        txtGroupTwo2.Text = SelectedGroup.Parameters[1].MinParameter.ToString();
                        txtGroupTwo3.Text = SelectedGroup.Parameters[1].MaxParameter.ToString();
                        txtGroupTwo4.Text = SelectedGroup.Parameters[1].ParameterDefault.ToString();
                    }
                    if (SelectedGroup.Parameters.Count > 2)
                    {
                        txtGroupThree1.Text = SelectedGroup.Parameters[2].ParameterName;
                        txtGroupThree2.Text = SelectedGroup.Parameters[2].MinParameter.ToString();
                        txtGroupThree3.Text = SelectedGroup.Parameters[2].MaxParameter.ToString();
                        txtGroupThree4.Text = SelectedGroup.Parameters[2].ParameterDefault.ToString();
                    }
                    if (SelectedGroup.Parameters.Count > 3)
                    {
                        txtGroupFour1.Text = SelectedGroup.Parameters[3].ParameterName;
                        txtGroupFour2.Text = SelectedGroup.Parameters[3].MinParameter.ToString();
                        txtGroupFour3.Text = SelectedGroup.Parameters[3].MaxParameter.ToString();
                        txtGroupFour4.Text = SelectedGroup.Parameters[3].ParameterDefault.ToString();
                    }
                }


            }

        }

        /// <summary>
        /// Save handler. It builds one request, sends it with a long timeout, and updates AllGroups
        /// only after the server reports success. The two handled Flag cases differ only in
        /// formulaId, UpdateFlag and whether the local formula is added or updated.
        /// </summary>
        private void button1_Click(object sender, RoutedEventArgs e)
        {
            Protocol.SetTechIndicatorFormulaREQ req = new Protocol.SetTechIndicatorFormulaREQ();
            switch (Flag)
            {
                case 0:
                    {
                        // The description is the only field required here. If it is blank or
                        // whitespace the handler returns without sending anything or showing a
                        // message, and the window stays open.
                        if (String.IsNullOrWhiteSpace(txtFormulaDesc.Text)) return;
                        req.formulaName = txtFormulaName.Text;
                        // Convert.ToInt32 of a null SelectedValue gives 0, so an indicator type of
                        // 0 is sent when nothing is selected in the combo box.
                        req.IndicatorType = Convert.ToInt32(cobIndicatorType.SelectedValue);
                        req.formulaDesc = txtFormulaDesc.Text;
                        // Only the script is trimmed before sending. Name and description go to
                        // the server exactly as typed.
                        req.FormulaScript = txtFormulaScript.Text.Trim();
                        req.lineDrawMethod = Convert.ToInt32(cobLineDrawMethod.SelectedValue);

                        // IsChecked is a nullable bool, and .Value reads it directly. The check
                        // box state is sent as the character 'Y' or 'N'.
                        req.PasswordFlag = PasswordFlag.IsChecked.Value ? 'Y' : 'N';
                        req.MasterMap = chkMasterMap.IsChecked.Value ? 'Y' : 'N';
                        // tipg collects the parameter rows for the request and par collects the
                        // same rows for the local model. Each accepted row is added to both, so
                        // the two lists always hold the same rows in the same order.
                        Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup tipg = new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup();

                        ObservableCollection<TechIndicatorParameter> par = new ObservableCollection<TechIndicatorParameter>();

                        if (!String.IsNullOrWhiteSpace(txtGroupOne1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupOne2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupOne3.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupOne4.Text) &&
                            IsNumber(txtGroupOne2.Text) && IsNumber(txtGroupOne3.Text) && IsNumber(txtGroupOne4.Text) &&
                            Convert.ToDouble(txtGroupOne2.Text) <= Convert.ToDouble(txtGroupOne3.Text) &&
                            Convert.ToDouble(txtGroupOne4.Text) >= Convert.ToDouble(txtGroupOne2.Text) &&
                            Convert.ToDouble(txtGroupOne4.Text) <= Convert.ToDouble(txtGroupOne3.Text)
                            )
                        {
                            // ParameterId comes from the row's position, not from the count of
                            // accepted rows. If row One is dropped and row Two passes, the request
                            // holds one item with ParameterId 2.
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 1, ParameterName = txtGroupOne1.Text, MinParameter = Convert.ToDouble(txtGroupOne2.Text), MaxParameter = Convert.ToDouble(txtGroupOne3.Text), ParameterDefault = Convert.ToDouble(txtGroupOne4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 1, ParameterName = txtGroupOne1.Text, MinParameter = Convert.ToDouble(txtGroupOne2.Text), MaxParameter = Convert.ToDouble(txtGroupOne3.Text), ParameterDefault = Convert.ToDouble(txtGroupOne4.Text) });

                        }
                        // Rows Two to Four repeat the row One test on their own fields. Each row
                        // is judged independently, so any mix of kept and dropped rows can be
                        // sent, including none at all.
                        if (!String.IsNullOrWhiteSpace(txtGroupTwo1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupTwo2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupTwo3.Text) &&
                             !String.IsNullOrWhiteSpace(txtGroupTwo4.Text) &&
                            IsNumber(txtGroupTwo2.Text) && IsNumber(txtGroupTwo3.Text) && IsNumber(txtGroupTwo4.Text) &&
                            Convert.ToDouble(txtGroupTwo2.Text) <= Convert.ToDouble(txtGroupTwo3.Text) &&
                            Convert.ToDouble(txtGroupTwo4.Text) >= Convert.ToDouble(txtGroupTwo2.Text) &&
                            Convert.ToDouble(txtGroupTwo4.Text) <= Convert.ToDouble(txtGroupTwo3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 2, ParameterName = txtGroupTwo1.Text, MinParameter = Convert.ToDouble(txtGroupTwo2.Text), MaxParameter = Convert.ToDouble(txtGroupTwo3.Text), ParameterDefault = Convert.ToDouble(txtGroupTwo4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 2, ParameterName = txtGroupTwo1.Text, MinParameter = Convert.ToDouble(txtGroupTwo2.Text), MaxParameter = Convert.ToDouble(txtGroupTwo3.Text), ParameterDefault = Convert.ToDouble(txtGroupTwo4.Text) });

                        }
                        if (!String.IsNullOrWhiteSpace(txtGroupThree1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupThree2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupThree3.Text) &&
                             !String.IsNullOrWhiteSpace(txtGroupThree4.Text) &&
                            IsNumber(txtGroupThree2.Text) && IsNumber(txtGroupThree3.Text) && IsNumber(txtGroupThree4.Text) &&
                            Convert.ToDouble(txtGroupThree2.Text) <= Convert.ToDouble(txtGroupThree3.Text) &&
                            Convert.ToDouble(txtGroupThree4.Text) >= Convert.ToDouble(txtGroupThree2.Text) &&
                            Convert.ToDouble(txtGroupThree4.Text) <= Convert.ToDouble(txtGroupThree3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 3, ParameterName = txtGroupThree1.Text, MinParameter = Convert.ToDouble(txtGroupThree2.Text), MaxParameter = Convert.ToDouble(txtGroupThree3.Text), ParameterDefault = Convert.ToDouble(txtGroupThree4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 3, ParameterName = txtGroupThree1.Text, MinParameter = Convert.ToDouble(txtGroupThree2.Text), MaxParameter = Convert.ToDouble(txtGroupThree3.Text), ParameterDefault = Convert.ToDouble(txtGroupThree4.Text) });

                        }
                        if (!String.IsNullOrWhiteSpace(txtGroupFour1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupFour2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupFour3.Text) &&
                             !String.IsNullOrWhiteSpace(txtGroupFour4.Text) &&
                            IsNumber(txtGroupFour2.Text) && IsNumber(txtGroupFour3.Text) && IsNumber(txtGroupFour4.Text) &&
                            Convert.ToDouble(txtGroupFour2.Text) <= Convert.ToDouble(txtGroupFour3.Text) &&
                            Convert.ToDouble(txtGroupFour4.Text) >= Convert.ToDouble(txtGroupFour2.Text) &&
                            Convert.ToDouble(txtGroupFour4.Text) <= Convert.ToDouble(txtGroupFour3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 4, ParameterName = txtGroupFour1.Text, MinParameter = Convert.ToDouble(txtGroupFour2.Text), MaxParameter = Convert.ToDouble(txtGroupFour3.Text), ParameterDefault = Convert.ToDouble(txtGroupFour4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 4, ParameterName = txtGroupFour1.Text, MinParameter = Convert.ToDouble(txtGroupFour2.Text), MaxParameter = Convert.ToDouble(txtGroupFour3.Text), ParameterDefault = Convert.ToDouble(txtGroupFour4.Text) });

                        }

                        // The request carries only the rows that passed the test. An empty group
                        // is still sent when no row qualified.
                        req.TechIndicatorParameterSetGroupGroup = tipg;
                        // UpdateFlag '0' is sent with no formulaId assigned. The new formula's id
                        // comes from the server's answer further down.
                        req.UpdateFlag = '0';
                        Protocol.SetTechIndicatorFormulaANS ans = null;

                        try
                        {
                            // A thrown exception is shown in a message box and leaves ans null, so
                            // the window stays open for another try. If the reply is not a
                            // SetTechIndicatorFormulaANS, the "as" cast also gives null, and the
                            // handler ends without any message.
                            ans = ReqCenter.Request(req, Cubic.Connection.Timeout.Long) as Protocol.SetTechIndicatorFormulaANS;
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        if (ans != null)
                        {
                            // The dialog result is set only when the answer reports success. On
                            // a failure the message appears below and the window stays open.
                            if (!ans.ResponseFailed())
                            {
                                this.DialogResult = true;
                                // The indicator is found by the currently selected type. Setting
                                // DialogResult above closes the dialog, but the handler keeps
                                // running, so the controls can still be read here.
                                TechIndicator ti = AllGroups.FirstOrDefault(p => p.IndicatorType ==
                                                Convert.ToInt32(cobIndicatorType.SelectedValue));

                                if (ti != null)
                                {
                                    // The new local entry takes its id from ans.formulaId, cast to
                                    // int. It stores the script as typed, untrimmed, while the
                                    // request carried the trimmed text. par becomes its
                                    // Parameters, holding the same accepted rows that were sent.
                                    ti.Formulas.Add(new TechIndicatorFormula()
                                    {
                                        FormulaId = (int)ans.formulaId,
                                        FormulaDesc = txtFormulaDesc.Text,
                                        FormulaScript = txtFormulaScript.Text,
                                        LineDrawMethod = Convert.ToInt32(cobLineDrawMethod.SelectedValue),
                                        FormulaName = txtFormulaName.Text,
                                        PasswordFlag = PasswordFlag.IsChecked.Value ? 'Y' : 'N',
                                        MasterMap = chkMasterMap.IsChecked.Value ? 'Y' : 'N',
                                        Parameters = par
                                    }
                                    );
                                }
                            }
                            else
                            {
                                MessageBox.Show(ans.ErrorMessage.ErrMsg, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);

                            }

                        }

                        break;
                    }
                // Same control reading and row checks as the Flag 0 path. This path also sends the
                // id of the formula that was loaded.
                case 2:
                    {
                        if (String.IsNullOrWhiteSpace(txtFormulaDesc.Text)) return;
                        // FormulaID holds whatever FormulaEditor_Loaded copied from SelectedGroup.
                        // If no SelectedGroup was set, it is still the int default of 0.
                        req.formulaId = FormulaID;
                        req.formulaName = txtFormulaName.Text;
                        req.IndicatorType = Convert.ToInt32(cobIndicatorType.SelectedValue);
                        req.formulaDesc = txtFormulaDesc.Text;
                        req.FormulaScript = txtFormulaScript.Text.Trim();
                        req.lineDrawMethod = Convert.ToInt32(cobLineDrawMethod.SelectedValue);

                        req.PasswordFlag = PasswordFlag.IsChecked.Value ? 'Y' : 'N';
                        req.MasterMap = chkMasterMap.IsChecked.Value ? 'Y' : 'N';
                        Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup tipg = new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup();

                        ObservableCollection<TechIndicatorParameter> par = new ObservableCollection<TechIndicatorParameter>();

                        // The row test matches the Flag 0 path: four filled fields, parseable
                        // numbers, and minimum <= default <= maximum. A row that fails the test is
                        // left out of both tipg and par.
                        if (!String.IsNullOrWhiteSpace(txtGroupOne1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupOne2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupOne3.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupOne4.Text) &&
                            IsNumber(txtGroupOne2.Text) && IsNumber(txtGroupOne3.Text) && IsNumber(txtGroupOne4.Text) &&
                            Convert.ToDouble(txtGroupOne2.Text) <= Convert.ToDouble(txtGroupOne3.Text) &&
                            Convert.ToDouble(txtGroupOne4.Text) >= Convert.ToDouble(txtGroupOne2.Text) &&
                            Convert.ToDouble(txtGroupOne4.Text) <= Convert.ToDouble(txtGroupOne3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 1, ParameterName = txtGroupOne1.Text, MinParameter = Convert.ToDouble(txtGroupOne2.Text), MaxParameter = Convert.ToDouble(txtGroupOne3.Text), ParameterDefault = Convert.ToDouble(txtGroupOne4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 1, ParameterName = txtGroupOne1.Text, MinParameter = Convert.ToDouble(txtGroupOne2.Text), MaxParameter = Convert.ToDouble(txtGroupOne3.Text), ParameterDefault = Convert.ToDouble(txtGroupOne4.Text) });

                        }
                        if (!String.IsNullOrWhiteSpace(txtGroupTwo1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupTwo2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupTwo3.Text) &&
                             !String.IsNullOrWhiteSpace(txtGroupTwo4.Text) &&
                            IsNumber(txtGroupTwo2.Text) && IsNumber(txtGroupTwo3.Text) && IsNumber(txtGroupTwo4.Text) &&
                            Convert.ToDouble(txtGroupTwo2.Text) <= Convert.ToDouble(txtGroupTwo3.Text) &&
                            Convert.ToDouble(txtGroupTwo4.Text) >= Convert.ToDouble(txtGroupTwo2.Text) &&
                            Convert.ToDouble(txtGroupTwo4.Text) <= Convert.ToDouble(txtGroupTwo3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 2, ParameterName = txtGroupTwo1.Text, MinParameter = Convert.ToDouble(txtGroupTwo2.Text), MaxParameter = Convert.ToDouble(txtGroupTwo3.Text), ParameterDefault = Convert.ToDouble(txtGroupTwo4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 2, ParameterName = txtGroupTwo1.Text, MinParameter = Convert.ToDouble(txtGroupTwo2.Text), MaxParameter = Convert.ToDouble(txtGroupTwo3.Text), ParameterDefault = Convert.ToDouble(txtGroupTwo4.Text) });

                        }
                        if (!String.IsNullOrWhiteSpace(txtGroupThree1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupThree2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupThree3.Text) &&
                             !String.IsNullOrWhiteSpace(txtGroupThree4.Text) &&
                            IsNumber(txtGroupThree2.Text) && IsNumber(txtGroupThree3.Text) && IsNumber(txtGroupThree4.Text) &&
                            Convert.ToDouble(txtGroupThree2.Text) <= Convert.ToDouble(txtGroupThree3.Text) &&
                            Convert.ToDouble(txtGroupThree4.Text) >= Convert.ToDouble(txtGroupThree2.Text) &&
                            Convert.ToDouble(txtGroupThree4.Text) <= Convert.ToDouble(txtGroupThree3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 3, ParameterName = txtGroupThree1.Text, MinParameter = Convert.ToDouble(txtGroupThree2.Text), MaxParameter = Convert.ToDouble(txtGroupThree3.Text), ParameterDefault = Convert.ToDouble(txtGroupThree4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 3, ParameterName = txtGroupThree1.Text, MinParameter = Convert.ToDouble(txtGroupThree2.Text), MaxParameter = Convert.ToDouble(txtGroupThree3.Text), ParameterDefault = Convert.ToDouble(txtGroupThree4.Text) });

                        }
                        if (!String.IsNullOrWhiteSpace(txtGroupFour1.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupFour2.Text) &&
                            !String.IsNullOrWhiteSpace(txtGroupFour3.Text) &&
                             !String.IsNullOrWhiteSpace(txtGroupFour4.Text) &&
                            IsNumber(txtGroupFour2.Text) && IsNumber(txtGroupFour3.Text) && IsNumber(txtGroupFour4.Text) &&
                            Convert.ToDouble(txtGroupFour2.Text) <= Convert.ToDouble(txtGroupFour3.Text) &&
                            Convert.ToDouble(txtGroupFour4.Text) >= Convert.ToDouble(txtGroupFour2.Text) &&
                            Convert.ToDouble(txtGroupFour4.Text) <= Convert.ToDouble(txtGroupFour3.Text)
                            )
                        {
                            tipg.Items.Add(new Protocol.SetTechIndicatorFormulaREQ.TechIndicatorParameterSetGroup.TechIndicatorParameterSetGroupItem() { ParameterId = 4, ParameterName = txtGroupFour1.Text, MinParameter = Convert.ToDouble(txtGroupFour2.Text), MaxParameter = Convert.ToDouble(txtGroupFour3.Text), ParameterDefault = Convert.ToDouble(txtGroupFour4.Text) });
                            par.Add(new TechIndicatorParameter() { ParameterId = 4, ParameterName = txtGroupFour1.Text, MinParameter = Convert.ToDouble(txtGroupFour2.Text), MaxParameter = Convert.ToDouble(txtGroupFour3.Text), ParameterDefault = Convert.ToDouble(txtGroupFour4.Text) });

                        }

                        req.TechIndicatorParameterSetGroupGroup = tipg;
                        // UpdateFlag '2' together with formulaId sends this as a change to the
                        // existing formula rather than a new one.
                        req.UpdateFlag = '2';
                        Protocol.SetTechIndicatorFormulaANS ans = null;

                        try
                        {
                            ans = ReqCenter.Request(req, Cubic.Connection.Timeout.Long) as Protocol.SetTechIndicatorFormulaANS;
                        }
                        catch (Exception exc)
                        {
                            MessageBox.Show(exc.Message, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);
                        }
                        if (ans != null)
                        {
                            // The window closes only when the answer reports success. On a
                            // failure the message appears below and the window stays open.
                            if (!ans.ResponseFailed())
                            {
                                this.DialogResult = true;
                                // The local formula is looked up under the indicator type selected
                                // now. If the type was changed in the combo box before saving,
                                // only that group is searched for FormulaID.
                                TechIndicator ti = AllGroups.FirstOrDefault(p => p.IndicatorType ==
                                                Convert.ToInt32(cobIndicatorType.SelectedValue));

                                if (ti != null)
                                {
                                    // If no formula with FormulaID is found in that group, the
                                    // server-side change still stands but AllGroups is left
                                    // unchanged.
                                    TechIndicatorFormula tif = ti.Formulas.FirstOrDefault(p => p.FormulaId == FormulaID);


                                    if (tif != null)
                                    {
                                        tif.FormulaDesc = txtFormulaDesc.Text;
                                        tif.FormulaScript = txtFormulaScript.Text;
                                        tif.LineDrawMethod = Convert.ToInt32(cobLineDrawMethod.SelectedValue);
                                        tif.FormulaName = txtFormulaName.Text;
                                        tif.PasswordFlag = PasswordFlag.IsChecked.Value ? 'Y' : 'N';
                                        tif.MasterMap = chkMasterMap.IsChecked.Value ? 'Y' : 'N';
                                        // Assigning par replaces the whole parameter list. Rows
                                        // that were dropped or left empty are no longer listed for
                                        // this formula locally.
                                        tif.Parameters = par;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(ans.ErrorMessage.ErrMsg, "错误信息", MessageBoxButton.OK, MessageBoxImage.Error);

                            }
                        }

                        break;
                    }
                // Any Flag other than 0 or 2 sends nothing and leaves the window open.
                default:
                    break;
            }
        }

        /// <summary>
        /// In a window shown as a dialog, setting DialogResult to false closes it. The caller then
        /// sees false, and AllGroups has not been changed by this click.
        /// </summary>
        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private static bool IsNumber(string text)
        {
            double value;
            return Double.TryParse(text, out value);
        }


    }
}
