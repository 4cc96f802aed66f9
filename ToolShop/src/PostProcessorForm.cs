/*
 * Builds a Windows Forms dialog for editing post processor settings, spread across many tab pages
 * of designer-created controls. The constructor keeps the caller's settings, works on a deep
 * clone, fills the controls from it, picks a monospaced font, then walks the control tree through
 * EnumerateControls to hook every editable control to OnInputChanged. OnInputChanged rewrites '@'
 * tokens in text boxes and calls SetRunning(true), which changes the start button caption and the
 * isRunning flag that IsRunning reports. CollectSiblingControls uses SortByTabIndex to order a
 * checkbox's siblings by tab index before EnableControlsByTabOrder walks them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ArtManagedLibrary;
using ArtControlLibrary;
using ArtMessageBox;
using ArtDataSet;
using System.Diagnostics;

public sealed partial class PostProcessorForm : Form
{
    /// <summary>
    /// Database handle passed to the constructor; when it is null the export button is hidden.
    /// </summary>
    ArtTSDataBase dataBase;
    /// <summary>
    /// Set only through SetRunning, which keeps it in step with the start button caption;
    /// OnInputChanged sets it to true on any change to a hooked input.
    /// </summary>
    bool isRunning;

    /// <summary>
    /// Cache for EnsureSettings, created on first request and reused afterwards; it is a separate
    /// object from the working copy below.
    /// </summary>
    PostProcessorSettings lazySettings;
    /// <summary>
    /// Working copy of the settings: a deep clone of OriginalSettings with its temporary variables
    /// reset, and the object the controls are loaded from.
    /// </summary>
    PostProcessorSettings postProcessorSettings;
    /// <summary>
    /// The caller's settings object, stored as passed in; the form reads and edits its clone
    /// instead.
    /// </summary>
    public PostProcessorSettings OriginalSettings;
    int selectedIndex;
    ArtManagedLibrary.MachineOutput machineOutput;
    Dictionary<System.Diagnostics.Process, string> exportedProcesses;

    IContainer components;
    TabControl mainTabs;
    TabPage generalTab;
    Button startButton;
    Button saveButton;
    Button cancelButton;
    TabPage outputTab;
    GroupBox outputGroup;
    Label outputNameLabel;
    TextBox outputNameBox;
    TextBox outputPathBox;
    Label outputPathLabel;
    TextBox outputExtensionBox;
    Label outputExtensionLabel;
    GroupBox pathGroup;
    TextBox pathTextBox;
    Label pathLabel;
    CheckBox pathCheckBox;
    NumericUpDown pathNumericA;
    NumericUpDown pathNumericB;
    Label pathLabelA;
    Label pathLabelB;
    CheckBox pathCheckBoxB;
    NumericUpDown pathNumericC;
    Label pathLabelC;
    GroupBox modeGroup;
    CheckBox modeCheckBox;
    TextBox modeTextBox;
    Label modeLabel;
    CheckBox modeCheckBoxB;
    TextBox modeTextBoxB;
    Label modeLabelB;
    GroupBox unitsGroup;
    TextBox unitsTextBoxA;
    TextBox unitsTextBoxB;
    RadioButton unitsRadioA;
    RadioButton unitsRadioB;
    Label unitsLabelA;
    Label unitsLabelB;
    GroupBox axisGroup;
    RadioButton axisRadioA;
    RadioButton axisRadioB;
    TextBox axisTextA;
    TextBox axisTextB;
    Label axisLabelA;
    Label axisLabelB;
    GroupBox limitGroup;
    RadioButton limitRadioA;
    RadioButton limitRadioB;
    TextBox limitTextBox;
    RadioButton limitRadioC;
    RadioButton limitRadioD;
    TextBox limitTextBoxB;
    Label limitLabel;
    CheckBox limitCheckBox;
    GroupBox flagsGroup;
    CheckBox flagCheckBoxA;
    CheckBox flagCheckBoxB;
    CheckBox flagCheckBoxC;
    CheckBox flagCheckBoxD;
    GroupBox keysGroup;
    TextBox keysTextBox;
    Label keysLabelA;
    Label keysLabelB;
    PostProcessorKeyAutoComplete keyAutoCompleteA;
    Button keysButton;
    ResetButton keysResetButton;
    Label keysLabelC;
    TextBox convertedTextBox;
    GroupBox keysGroupB;
    Label keysLabelD;
    Button keysButtonB;
    ResetButton keysResetButtonB;
    Label keysLabelE;
    Label keysLabelF;
    TextBox keysTextBoxC;
    PostProcessorKeyAutoComplete keyAutoCompleteB;
    TextBox keysTextBoxD;
    GroupBox speedGroup;
    NumericUpDown speedNumericA;
    Label speedLabelA;
    NumericUpDown speedNumericB;
    Label speedLabelB;
    NumericUpDown speedNumericC;
    Label speedLabelC;
    GroupBox clearanceGroup;
    Label clearanceLabel;
    NumericUpDown clearanceNumeric;
    CheckBox clearanceCheckBox;
    TabPage toolsTab;
    GroupBox toolsGroup;
    Label toolsLabelA;
    TextBox toolsTextA;
    TextBox toolsTextB;
    Label toolsLabelB;
    GroupBox toolsGroupB;
    TextBox toolsTextC;
    Label toolsLabelC;
    TextBox toolsTextD;
    Label toolsLabelD;
    TextBox toolsTextE;
    Label toolsLabelE;
    Label toolsLabelF;
    GroupBox toolsRadioGroup;
    RadioButton toolsRadioA;
    RadioButton toolsRadioB;
    RadioButton toolsRadioC;
    CheckBox toolsCheckBoxA;
    CheckBox toolsCheckBoxB;
    GroupBox toolsGroupC;
    RadioButton toolsRadioD;
    RadioButton toolsRadioE;
    RadioButton toolsRadioF;
    RadioButton toolsRadioG;
    CheckBox toolsCheckBoxC;
    GroupBox toolsGroupD;
    Label toolsLabelG;
    Button toolsButton;
    TextBox toolsTextF;
    PostProcessorKeyAutoComplete toolsAutoComplete;
    CheckBox toolsCheckBoxD;
    NumericUpDown toolsNumeric;
    CheckBox toolsCheckBoxE;
    TabPage reportTab;
    GroupBox reportGroup;
    Label reportLabel;
    TextBox reportTextBox;
    GroupBox reportGroupB;
    TextBox reportTextBoxB;
    Label reportLabelB;
    TextBox reportTextBoxC;
    TextBox reportTextBoxD;
    Label reportLabelC;
    Label reportLabelD;
    Label reportLabelE;
    Button reportButton;
    ResetButton reportResetButton;
    Label reportLabelF;
    TextBox reportTextBoxE;
    PostProcessorKeyAutoComplete blockKeyBox;
    GroupBox reportGroupC;
    Label reportLabelG;
    NumericUpDown reportNumericA;
    NumericUpDown reportNumericB;
    Label reportLabelH;
    NumericUpDown reportNumericC;
    Label reportLabelI;
    CheckBox reportCheckBox;
    Label reportLabelJ;
    NumericUpDown reportNumericD;
    TabPage logTab;
    GroupBox logGroup;
    Label logLabel;
    TextBox logTextBox;
    Label logLabelB;
    Button logButton;
    ResetButton logResetButton;
    Label logLabelC;
    TextBox logTextBoxB;
    PostProcessorKeyAutoComplete logAutoComplete;
    GroupBox logGroupB;
    CheckBox logCheckBox;
    Label logLabelD;
    NumericUpDown logNumericA;
    NumericUpDown logNumericB;
    Label logLabelE;
    NumericUpDown logNumericC;
    Label logLabelF;
    NumericUpDown logNumericD;
    Label logLabelG;
    NumericUpDown logNumericE;
    Label logLabelH;
    TabPage advancedTab;
    Label advancedLabel;
    PostProcessorKeyAutoComplete advancedAutoCompleteA;
    PostProcessorKeyAutoComplete advancedAutoCompleteB;
    Label advancedLabelB;
    TabPage aliasTab;
    CheckBox aliasCheckBox;
    PostProcessorKeyAutoComplete aliasAutoCompleteA;
    Label aliasLabel;
    PostProcessorKeyAutoComplete aliasAutoCompleteB;
    Label aliasLabelB;
    PostProcessorKeyAutoComplete aliasAutoCompleteC;
    PostProcessorKeyAutoComplete aliasAutoCompleteD;
    PostProcessorKeyAutoComplete aliasAutoCompleteE;
    Label aliasLabelC;
    Label aliasLabelD;
    Label aliasLabelE;
    TabPage gridTab;
    DataGridView resultsGrid;
    DataGridViewTextBoxColumn resultNameColumn;
    DataGridViewTextBoxColumn resultValueColumn;
    CheckBox gridCheckBox;
    TextBox gridTextA;
    TextBox gridTextB;
    TextBox gridTextC;
    Button gridButton;
    /// <summary>
    /// Assigned as the DataBox of every PostProcessorKeyAutoComplete that the constructor's control
    /// walk finds.
    /// </summary>
    ComboBox PostProcessorKeyBox;
    GroupBox gridGroup;
    NumericUpDown gridNumericA;
    NumericUpDown gridNumericB;
    NumericUpDown gridNumericC;
    Label gridLabelA;
    CheckBox gridCheckBoxB;
    Label gridLabelB;
    TextBox gridTextD;
    Label gridLabelC;
    Label gridLabelD;
    NumericUpDown gridNumericD;
    TextBox gridTextE;
    Label gridLabelE;
    CheckBox gridCheckBoxC;
    NumericUpDown gridNumericE;
    Label gridLabelF;
    TabPage imageTab;
    PictureBox imageBox;
    GroupBox imageGroup;
    RadioButton imageRadioA;
    RadioButton imageRadioB;
    RadioButton imageRadioC;
    RadioButton imageRadioD;
    RadioButton imageRadioE;
    GroupBox imageGroupB;
    RadioButton imageRadioF;
    RadioButton imageRadioG;
    GroupBox imageGroupC;
    NumericUpDown imageNumericA;
    Label imageLabelA;
    NumericUpDown imageNumericB;
    Label imageLabelB;
    NumericUpDown imageNumericC;
    Label imageLabelC;
    GroupBox imageGroupD;
    CheckBox imageCheckBox;
    NumericUpDown imageNumericD;
    GroupBox imageGroupE;
    Label imageLabelD;
    TextBox imageTextA;
    TextBox imageTextB;
    TextBox imageTextC;
    Label imageLabelE;
    Label imageLabelF;
    TextBox imageTextD;
    TextBox imageTextE;
    TextBox imageTextF;
    TextBox imageTextG;
    Label imageLabelG;
    Label imageLabelH;
    Label imageLabelI;
    Label imageLabelJ;
    TabPage extraTab;
    Label extraLabelA;
    ComboBox actionComboBox;
    Label extraLabelB;
    ComboBox eventComboBox;
    GroupBox extraGroup;
    PostProcessorKeyAutoComplete codeBlockBox;
    Button exportButton;
    Button applyButton;
    Button helpButton;
    TabPage debugTab;
    TabPage miscTab;
    GroupBox miscGroup;
    CheckBox miscCheckBoxA;
    CheckBox miscCheckBoxB;
    TextBox miscTextA;
    Label miscLabelA;
    TextBox miscTextB;
    Label miscLabelB;
    GroupBox miscGroupB;
    CheckBox miscCheckBoxC;
    NumericUpDown miscNumericA;
    NumericUpDown miscNumericB;
    NumericUpDown miscNumericC;
    NumericUpDown miscNumericD;
    NumericUpDown miscNumericE;
    Label miscLabelC;
    Label miscLabelD;
    CheckBox miscCheckBoxD;
    Label miscLabelE;
    TextBox miscTextC;
    TextBox miscTextD;
    Label miscLabelF;
    Label miscLabelG;
    Label miscLabelH;
    GroupBox miscGroupC;
    NumericUpDown miscNumericF;
    NumericUpDown miscNumericG;
    NumericUpDown miscNumericH;
    CheckBox miscCheckBoxE;
    Label miscLabelI;
    CheckBox miscCheckBoxF;
    Label miscLabelJ;
    TextBox miscTextE;
    Label miscLabelK;
    Label miscLabelL;
    GroupBox miscGroupD;
    RadioButton miscRadioA;
    RadioButton miscRadioB;
    TextBox miscTextF;
    TextBox miscTextG;
    Label miscLabelM;
    Label miscLabelN;
    GroupBox miscGroupE;
    CheckBox miscCheckBoxG;
    CheckBox miscCheckBoxH;
    CheckBox miscCheckBoxI;
    CheckBox miscCheckBoxJ;
    GroupBox miscGroupF;
    TextBox miscTextH;
    TextBox miscTextI;
    Label miscLabelO;
    Label miscLabelP;
    RadioButton miscRadioC;
    RadioButton miscRadioD;
    GroupBox miscGroupG;
    TextBox miscTextJ;
    TextBox miscTextK;
    Label miscLabelQ;
    Label miscLabelR;
    TextBox miscTextL;
    Label miscLabelS;
    GroupBox miscGroupH;
    RadioButton miscRadioE;
    RadioButton miscRadioF;
    CheckBox miscCheckBoxK;
    RadioButton miscRadioG;
    RadioButton miscRadioH;
    TextBox miscTextM;
    Label miscLabelT;
    TextBox miscTextN;
    TabPage optionsTab;
    GroupBox optionsGroup;
    TextBox optionsTextA;
    TextBox optionsTextB;
    TextBox optionsTextC;
    TextBox optionsTextD;
    TextBox optionsTextE;
    TextBox optionsTextF;
    TextBox optionsTextG;
    Label optionsLabelA;
    Label optionsLabelB;
    Label optionsLabelC;
    Label optionsLabelD;
    Label optionsLabelE;
    Label optionsLabelF;
    Label optionsLabelG;
    GroupBox optionsGroupB;
    CheckBox optionsCheckBoxA;
    NumericUpDown optionsNumericA;
    GroupBox optionsGroupC;
    CheckBox optionsCheckBoxB;
    Label optionsLabelH;
    NumericUpDown optionsNumericB;
    GroupBox optionsGroupD;
    RadioButton optionsRadioA;
    RadioButton optionsRadioB;
    GroupBox optionsGroupE;
    RadioButton optionsRadioC;
    RadioButton optionsRadioD;
    RadioButton optionsRadioE;
    RadioButton optionsRadioF;
    RadioButton optionsRadioG;
    PictureBox optionsPicture;
    GroupBox optionsGroupF;
    NumericUpDown optionsNumericC;
    Label optionsLabelI;
    NumericUpDown optionsNumericD;
    Label optionsLabelJ;
    NumericUpDown optionsNumericE;
    Label optionsLabelK;
    GroupBox optionsGroupG;
    NumericUpDown optionsNumericF;
    Label optionsLabelL;
    NumericUpDown optionsNumericG;
    Label optionsLabelM;
    NumericUpDown optionsNumericH;
    Label optionsLabelN;
    TabPage pathsTab;
    GroupBox pathsGroupA;
    Label pathsLabelD;
    Button pathsButton;
    ResetButton pathsResetButton;
    Label pathsLabelE;
    Label pathsLabelF;
    TextBox pathsTextA;
    PostProcessorKeyAutoComplete pathsAutoComplete;
    TextBox pathsTextB;
    GroupBox pathsGroupB;
    Label pathsLabelG;
    Button pathsButtonB;
    ResetButton pathsResetButtonB;
    Label pathsLabelH;
    Label pathsLabelI;
    TextBox pathsTextC;
    PostProcessorKeyAutoComplete pathsAutoCompleteB;
    TextBox pathsTextD;
    TabPage scriptTab;
    Button scriptButton;
    CheckBox scriptCheckBoxA;
    NumericUpDown scriptNumeric;
    CheckBox scriptCheckBoxB;
    GroupBox scriptGroup;
    Label scriptLabel;
    TextBox scriptText;
    PostProcessorKeyAutoComplete scriptAutoComplete;
    Button scriptButtonB;
    GroupBox scriptGroupB;
    RadioButton scriptRadioA;
    RadioButton scriptRadioB;
    RadioButton scriptRadioC;
    RadioButton scriptRadioD;
    GroupBox scriptGroupC;
    CheckBox scriptCheckBoxC;
    CheckBox scriptCheckBoxD;
    RadioButton scriptRadioE;
    RadioButton scriptRadioF;
    RadioButton scriptRadioG;
    GroupBox scriptGroupD;
    TextBox scriptTextB;
    TextBox scriptTextC;
    Label scriptLabelB;
    Label scriptLabelC;
    TextBox scriptTextD;
    Label scriptLabelD;
    CheckBox scriptCheckBoxE;
    Label scriptLabelE;
    GroupBox scriptGroupE;
    TextBox scriptTextE;
    Label scriptLabelF;
    TextBox scriptTextF;
    Label scriptLabelG;
    TabPage summaryTab;
    GroupBox summaryGroup;
    CheckBox summaryCheckBox;
    Label summaryLabelA;
    NumericUpDown summaryNumericA;
    NumericUpDown summaryNumericB;
    Label summaryLabelB;
    NumericUpDown summaryNumericC;
    Label summaryLabelC;
    NumericUpDown summaryNumericD;
    Label summaryLabelD;
    GroupBox summaryGroupB;
    Label summaryLabelE;
    Button summaryButton;
    ResetButton summaryResetButton;
    Label summaryLabelF;
    TextBox summaryTextA;
    PostProcessorKeyAutoComplete summaryAutoComplete;
    GroupBox summaryGroupC;
    TextBox summaryTextB;
    TextBox summaryTextC;
    TextBox summaryTextD;
    Label summaryLabelG;
    Label summaryLabelH;
    Label summaryLabelI;
    TextBox summaryTextE;
    Label summaryLabelJ;
    TabPage previewTab;
    GroupBox previewGroup;
    CheckBox previewCheckBox;
    Label previewLabelA;
    NumericUpDown previewNumericA;
    NumericUpDown previewNumericB;
    Label previewLabelB;
    NumericUpDown previewNumericC;
    Label previewLabelC;
    NumericUpDown previewNumericD;
    Label previewLabelD;
    NumericUpDown previewNumericE;
    Label previewLabelE;
    GroupBox previewGroupB;
    CheckBox previewCheckBoxB;
    Label previewLabelF;
    Button previewButtonB;
    ResetButton previewResetButton;
    Label previewLabelG;
    TextBox previewTextA;
    PostProcessorKeyAutoComplete previewAutoComplete;
    TextBox previewTextB;
    Label previewLabelH;
    TabPage unitsTab;
    PostProcessorKeyAutoComplete unitsAutoCompleteA;
    PostProcessorKeyAutoComplete unitsAutoCompleteB;
    Label unitsLabelC;
    Label unitsLabelD;
    TabPage valuesTab;
    PostProcessorKeyAutoComplete valuesAutoCompleteA;
    PostProcessorKeyAutoComplete valuesAutoCompleteB;
    PostProcessorKeyAutoComplete valuesAutoCompleteC;
    PostProcessorKeyAutoComplete valuesAutoCompleteD;
    PostProcessorKeyAutoComplete valuesAutoCompleteE;
    Label valuesLabelA;
    Label valuesLabelB;
    Label valuesLabelC;
    Label valuesLabelD;
    Label valuesLabelE;
    CheckBox valuesCheckBox;
    TabPage driveTab;
    GroupBox driveGroup;
    Button driveButton;
    Button driveButtonB;
    PostProcessorKeyAutoComplete driveAutoComplete;
    ComboBox driveComboA;
    Label driveLabelA;
    ComboBox driveComboB;
    Label driveLabelB;
    TabPage gridsTab;
    DataGridView gridsViewA;
    DataGridViewTextBoxColumn gridsColumnA;
    DataGridViewTextBoxColumn gridsColumnB;
    DataGridView gridsViewB;
    DataGridViewTextBoxColumn gridsColumnC;
    DataGridViewTextBoxColumn gridsColumnD;

    /// <summary>
    /// Order matters here: InitializeComponent must create the controls before exportButton is
    /// touched and before LoadSettingsIntoControls fills them, and the change handlers are attached
    /// only after loading, so filling the controls does not itself reach OnInputChanged.
    /// </summary>
    public PostProcessorForm(PostProcessorSettings settings, ArtTSDataBase database)
    {
        InitializeComponent();
        dataBase = database;
        if (dataBase == null)
        {
            // The export button is shown only when a database was supplied.
            exportButton.Visible = false;
        }
        OriginalSettings = settings;
        // Deep clone, so the caller's OriginalSettings stays as passed while the form works on its
        // own copy.
        postProcessorSettings = OriginalSettings.DeepClone();
        // The clone's temporary variables are reset before any control is filled from it.
        postProcessorSettings.ResetTempVariables();

        LoadSettingsIntoControls(postProcessorSettings);

        // change records that the Consolas font could not be created, which triggers the Courier
        // New fallback; message gathers error text for the dialog.
        bool change = false;
        string message = string.Empty;

        Font consolas = null;

        // Settings to allow tab spaces to pad when displayed in a textbox
        try
        {
            // The size is 0.5 larger than limitTextBox's current font, in the same unit; for
            // example, an 8.25 point font gives 8.75. An ArgumentException from the constructor
            // sends control to the fallback.
            consolas = new System.Drawing.Font("Consolas", (this.limitTextBox.Font.Size + 0.5f), this.limitTextBox.Font.Unit);
        }
        catch (ArgumentException)
        {
            change = true;
        }
        if (change == true)
        {
            try
            {
                // Fallback with the same size and unit; if this also throws, consolas stays null
                // and the error is shown in a dialog.
                consolas = new System.Drawing.Font("Courier New", (this.limitTextBox.Font.Size + 0.5f), this.limitTextBox.Font.Unit);
            }
            catch (ArgumentException e)
            {
                // The failure text is appended so that the dialog lists why the fallback font
                // could not be set.
                message += "FixFont: " + e.Message + Environment.NewLine;
                ArtMessageBox.MessageBoxEx.Show("Could not set font in PPC." + Environment.NewLine + message, "Optimomat Release");
            }
        }
        // Settings to dialog when change is made
        foreach (Control control in EnumerateControls(this.Controls))
        {
            // EnumerateControls is lazy, so this loop drives the recursive walk. Text inputs are
            // tested first, then CheckBox, RadioButton and NumericUpDown, and each is hooked to
            // the event that signals its value changed; labels, buttons and other controls get no
            // handler.
            if (control is TextBox || control is PostProcessorKeyAutoComplete)
            {
                // Every key autocomplete box shares the same PostProcessorKeyBox as its data
                // source.
                if (control is PostProcessorKeyAutoComplete)
                {
                    ((PostProcessorKeyAutoComplete)control).DataBox = PostProcessorKeyBox;
                }

                // Attached after LoadSettingsIntoControls, so only changes made from here on reach
                // OnInputChanged.
                control.TextChanged += new System.EventHandler(OnInputChanged);
                // This will make an automatically sized TextBox display as a single line TextBox, showing the tabs in the text
                if ((control.Parent is System.Windows.Forms.GroupBox) || (control.Parent is System.Windows.Forms.TabControl) || (control.Parent is System.Windows.Forms.TabPage) || (control.Parent is System.Windows.Forms.Form))
                {
                    // consolas is null only when both font attempts failed; the control then keeps
                    // its designer font.
                    if (consolas != null)
                        control.Font = consolas;
                    // Moves the control to the top of its parent's z-order so it draws over
                    // overlapping siblings.
                    control.BringToFront();
                    // The two assignments end with the original text, but each one is a real
                    // change to Text; since the handler is already attached, each raises
                    // TextChanged and runs OnInputChanged.
                    control.Text = " " + control.Text;
                    control.Text = control.Text.Substring(1);
                }
            }
            else
                if (control is CheckBox)
                {
                    ((CheckBox)control).CheckedChanged += OnInputChanged;
                }
                else
                    if (control is RadioButton)
                    {
                        ((RadioButton)control).CheckedChanged += OnInputChanged;
                    }
                    else
                        if (control is NumericUpDown)
                        {
                            ((NumericUpDown)control).ValueChanged += OnInputChanged;
                        }
        }

        // Paints the form through an off-screen buffer to reduce flicker.
        DoubleBuffered = true;
    }

    /// <summary>
    /// Reports the flag last set by SetRunning; true means a hooked input has changed since it was
    /// last set to false.
    /// </summary>
    public bool IsRunning()
    {
        return isRunning;
    }

    /// <summary>
    /// Keeps the caption and the flag in step: true shows '&amp;Apply', where the ampersand makes
    /// Alt+A the access key, and false shows 'OK'. OnInputChanged calls this with true for every
    /// change.
    /// </summary>
    public void SetRunning(bool flag)
    {
        if (flag)
        {
            startButton.Text = "&Apply";
        }
        else
        {
            startButton.Text = "OK";
        }
        isRunning = flag;
    }

    /// <summary>
    /// Lazily creates a default PostProcessorSettings on the first call and returns that same
    /// instance on every later call; it never reads or changes postProcessorSettings.
    /// </summary>
    PostProcessorSettings EnsureSettings()
    {
        if (lazySettings == null)
        {
            lazySettings = new PostProcessorSettings();
        }

        return lazySettings;
    }

    /// <summary>
    /// Recursive iterator over a control tree. A control with children is recursed into unless it
    /// is a DataGridView or its Name is one of the listed names; an excluded control can still be
    /// yielded itself by the second test. Descendants come back only through the tab filter, and
    /// the control itself is yielded unless it is a GroupBox, a DataGridView or one of the listed
    /// button names.
    /// </summary>
    IEnumerable<Control> EnumerateControls(Control.ControlCollection collection)
    {
        foreach (Control control in collection)
        {
            // If container we will recurse into it and return all child controls
            // Exclude the dataGridView control from being shown in the textboxes
            if (((control.Controls.Count > 0) && (control is DataGridView == false)) &&
                // Filter our textboxes here to exclude the PostProcessorKeyBox / coolant
                (
                 (control.Name != "PostProcessorKeyBox") &&
                 (control.Name != "Head") && (control.Name != "Body") && (control.Name != "Tail") &&
                 (control.Name != "CoolantProgramCall") &&
                 (control.Name != "CoolantHeader") && (control.Name != "CoolantTail") &&
                 (control.Name != "CoolantOn") && (control.Name != "CoolantOff")
                 )
                )
                 
            {
                // A descendant passes in two cases: its own Parent is a TabControl while this
                // container does not sit on a TabPage, or this container sits on a TabPage whose
                // Name is one of the five listed. For example, a label inside a GroupBox on a
                // TabPage named m_GeneralTabPage passes at that level, while the same label under
                // any other TabPage is dropped. The filter is applied again at every enclosing
                // level, so a control must pass it at each container between it and the collection
                // first passed in.
                foreach (Control child in EnumerateControls(control.Controls))
                {
                    // Detect if we recursed into a collapsed tabpage from within the main tab control
                    if (((control.Parent is TabPage) == false && (child.Parent is TabControl) == true) ||
                        // Allow all collapsed tabpages to be accessible
                        (((control.Parent as TabPage)?.Name == "m_GeneralTabPage" || (control.Parent as TabPage)?.Name == "m_PreprocessTabPage" ||
                        (control.Parent as TabPage)?.Name == "m_PostTabPage" || (control.Parent as TabPage)?.Name == "m_TelsazoToolsTabPage" ||
                        (control.Parent as TabPage)?.Name == "m_FILTabPage")))
                    {
                        yield return child;
                    }
                }                 
            }

            // Only yield controls with text property visible
            // Exclude all groupboxes since they are used only as containers
            // Exclude the dataGridView control from being shown in the textboxes
            // Filter for tooltips here to match names with the tooltip controls
            // List all buttons to not display on the form in a textBox
            if ((control is GroupBox == false) && (control is DataGridView == false) &&
                ((control.Name != "m_WaterJetPierceToolResetButton") && (control.Name != "m_QuickDxfLoadTestButton") &&
                 (control.Name != "m_PierceToolResetButton") && (control.Name != "m_TELSAZONetStatusButton") &&
                 (control.Name != "m_SettingsStatusButton") && (control.Name != "m_TELSAZOActivateButton")))
                 
            { 
                // Yielded after its own descendants, so children come out before the container
                // that holds them.
                yield return control;
            }
        }
    }
    /// <summary>
    /// Handles every hooked control. For text inputs, each '@' not followed by a match of the
    /// PostProcessorSettings.AllKeys pattern is replaced by FormatToken's result, so an '@' in
    /// front of a recognised key is left as it is. Any change, including checkbox, radio and
    /// numeric ones, then marks the form as changed through SetRunning(true).
    /// </summary>
    void OnInputChanged(object sender, EventArgs e)
    {
        if (sender is TextBox || sender is PostProcessorKeyAutoComplete)
        {
            TextBox txt = sender as TextBox;
            // Caret position and selection length are saved because assigning Text resets them,
            // and they are restored with the same offsets afterwards.
            int selectionStart = txt.SelectionStart;
            int selectionLength = txt.SelectionLength;
            // AllKeys is joined straight into a negative lookahead, so its contents are read as
            // regular expression syntax, not as literal text.
            txt.Text = Regex.Replace(txt.Text, "@(?!" + PostProcessorSettings.AllKeys + ")",
                new MatchEvaluator(FormatToken));
            txt.SelectionStart = selectionStart;
            txt.SelectionLength = selectionLength;
        }
        SetRunning(true);
    }

    /// <summary>
    /// Returns a new list. OrderBy is a stable sort, so controls with equal GetTabIndex keys keep
    /// their order from the collection.
    /// </summary>
    List<Control> SortByTabIndex(List<Control> controlList)
    {
        return controlList.OrderBy(GetTabIndex).ToList();
    }

    /// <summary>
    /// Collects every control that shares topControl's parent, topControl included, so topControl
    /// must already have a parent.
    /// </summary>
    void CollectSiblingControls(CheckBox topControl)
    {
        List<Control> controlList = new List<Control>();
        foreach (Control c in topControl.Parent.Controls)
        {
            controlList.Add(c);
        }
        // Sort controls before applying the enabled property
        controlList = SortByTabIndex(controlList);
        // position starts at the first entry of the sorted list and is passed by ref, so
        // EnableControlsByTabOrder can move it forward as it walks the list.
        int position = 0;
        EnableControlsByTabOrder(topControl, controlList, ref position);
    }
}
