/*
 * Copies post-processor settings between a PostProcessorSettings object and the form's controls,
 * and sets up which grouped options are enabled. LoadFormOptionLists fills the combo boxes and the
 * replacement autocomplete list, then toggles check boxes so their change handlers run.
 * LoadSettingsIntoControls and SaveControlsIntoSettings copy the same fields field by field in
 * opposite directions. Lengths are kept in millimetres and shown in inches or millimetres
 * according to UseImperial. Saving writes the controls into OriginalSettings and persists it, then
 * replaces the working copy postProcessorSettings with a deep clone and reloads the controls from
 * that clone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Ai = CaldaRen;

using ArtManagedLibrary;
using ArtControlLibrary;
using System.Text.RegularExpressions;

public sealed partial class PostProcessorForm : Form {
    #region CODE

    #region SETUP

    /// <summary>
    /// Collects every sibling in the radio button's parent container and passes them to
    /// EnableControlsByTabOrder. The controls that follow the button in tab order are then enabled
    /// or disabled to match its Checked state.
    /// </summary>
    void SetupRadioGroupEnabling(RadioButton radioButton) {
        Control control;
        List<Control> controls = new List<Control>();
        foreach (Control ctrl in radioButton.Parent.Controls) {
            control = ctrl;
            controls.Add(control);
        }
        // EnableControlsByTabOrder's index test only works when controls arrive in ascending
        // TabIndex order, so the list is reordered before the walk.
        controls = SortByTabIndex(controls);
        // Starting at 0 lets the first control after the radio button qualify, because every
        // candidate must also have a TabIndex above the button's own.
        int i = 0;
        EnableControlsByTabOrder(radioButton, controls, ref i);
    }
    /// <summary>
    /// Enables or disables the controls after source in tab order, following source's Checked
    /// state, and recurses into nested check boxes and radio buttons. The index is shared by ref,
    /// so a control handled inside a recursive call is skipped by the caller's loop.
    /// </summary>
    void EnableControlsByTabOrder(Control source, List<Control> controls, ref int index) {
        // A source that is neither a CheckBox nor a RadioButton counts as unchecked, so every
        // control in its range is disabled.
        bool cb = false;
        if (source is CheckBox) {
            cb = ((CheckBox)source).Checked;
        }
        else if (source is RadioButton) {
            cb = ((RadioButton)source).Checked;
        }
        // A numeric Tag sets how many following tab positions belong to source. With no Tag, or
        // one that does not parse as an integer, the range is open-ended and covers all later
        // controls.
        int? ctrlTabIndex = null;
        if (source.Tag != null) {
            int tabTemp;
            if (int.TryParse(source.Tag.ToString(), out tabTemp)) { ctrlTabIndex = tabTemp; }
        }
        if (ctrlTabIndex != null) {
            // Turns the relative Tag into an absolute upper TabIndex. For example, a source at
            // TabIndex 5 with Tag "3" controls TabIndex 6 through 8.
            ctrlTabIndex += source.TabIndex;
        }
        foreach (Control c in controls) {
            // The index test skips controls already claimed by a nested call. In the example
            // above, if TabIndex 6 is a checked box with Tag "1", the recursion handles 7 and
            // leaves index at 7, so the outer loop continues at 8.
            if (c.TabIndex > source.TabIndex && c.TabIndex > index) {
                if (ctrlTabIndex == null || c.TabIndex <= ctrlTabIndex) {
                    // The index moves forward even when controls are being disabled. An unchecked
                    // source therefore claims its whole range without recursing, and nested
                    // options stay disabled whatever their own state.
                    index = c.TabIndex;
                    if (!cb) {
                        c.Enabled = false;
                    }
                    else {
                        // Only an enabled, checked parent lets a nested check box or radio button
                        // decide the state of its own dependents.
                        c.Enabled = true;
                        if (c is CheckBox) {
                            EnableControlsByTabOrder((CheckBox)c, controls, ref index);
                        }
                        else if (c is RadioButton) {
                            EnableControlsByTabOrder((RadioButton)c, controls, ref index);
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Empty event handler; attaching it to an event has no effect.
    /// </summary>
    void OnNoOpEvent1(Object sender, EventArgs args) {
    }
    /// <summary>
    /// Prepares the form's lists and initial control state. It clears both combo boxes first, so
    /// calling it again does not duplicate their entries.
    /// </summary>
    void LoadFormOptionLists(Object sender, EventArgs args) {
        actionComboBox.Items.Clear();
        eventComboBox.Items.Clear();

        var aMap = SettingsData.Toolpathing.ToolTypeBuilder.GetToolTypes();
        // This resource entry is added ahead of the tool type names. Because Sorted is set
        // afterwards, it is sorted together with them rather than kept at the top.
        actionComboBox.Items.Add(StringResources.GetString(1984264273));
        foreach (var aTool in aMap.CurrentToolTypes.Keys) {
            actionComboBox.Items.Add(aTool);
        }
        actionComboBox.Sorted = true;
        foreach (string aEvent in Enum.GetNames(typeof(PPExportEvents))) {
            // Each PPExportEvents name is rewritten with a regex pattern and replacement from the
            // string resources, and TrimStart removes any leading whitespace the replacement
            // creates.
            string formatted = System.Text.RegularExpressions.Regex.Replace(aEvent, StringResources.GetString(1984264257), StringResources.GetString(1984264251)).TrimStart();
            eventComboBox.Items.Add(formatted);
        }
        codeBlockBox.Enabled = false;
        // Each reset button is given the text boxes it acts on. The pairs match the fields that
        // ResetDefaultBlocks restores for the corresponding button.
        keysResetButtonB.TargetControls = new TextBox[] { keyAutoCompleteB, keysTextBoxD };
        keysResetButton.TargetControls = new TextBox[] { keysTextBox, keyAutoCompleteA };

        reportResetButton.TargetControls = new TextBox[] { blockKeyBox, reportTextBox, reportTextBoxD, reportTextBoxB, reportTextBoxC };
        logResetButton.TargetControls = new TextBox[] { logAutoComplete, logTextBox };
        mainTabs.SelectedIndex = 0;
        // Flipping each box twice leaves its Checked value unchanged but raises CheckedChanged two
        // times. Any handlers attached to these boxes therefore run against the current values.
        for (int i = 0; i < 2; i++) {
            toolsCheckBoxE.Checked = !toolsCheckBoxE.Checked;
            toolsCheckBoxD.Checked = !toolsCheckBoxD.Checked;
            modeCheckBox.Checked = !modeCheckBox.Checked;
            pathCheckBox.Checked = !pathCheckBox.Checked;
            modeCheckBoxB.Checked = !modeCheckBoxB.Checked;
            pathCheckBoxB.Checked = !pathCheckBoxB.Checked;
            gridCheckBoxB.Checked = !gridCheckBoxB.Checked;
            imageCheckBox.Checked = !imageCheckBox.Checked;
        }
        // Checking unitsRadioA and then unitsRadioB leaves B selected, and along the way raises
        // the change events for the units radio buttons.
        if (unitsRadioB.Checked) {
            unitsRadioA.Checked = true;
            unitsRadioB.Checked = true;
        }
        SetRunning(false);
        // Each replacement key becomes an autocomplete item whose tooltip text is the key's value
        // in ReplacementList.
        foreach (string aReplaceable in postProcessorSettings.ReplacementList.Keys) {
            AutoCompleteWindow.AutoCompleteItem aItem = new AutoCompleteWindow.AutoCompleteItem(aReplaceable, aReplaceable, postProcessorSettings.ReplacementList[aReplaceable]);
            replacementAutoComplete.Items.Add(aItem);
        }
        // Parameter names are collected across all tool types, so a name shared by several tools
        // produces only one autocomplete entry.
        var toolParameterToolTip = new HashSet<string>();
        var toolTypes = SettingsData.Toolpathing.ToolTypeBuilder.GetToolTypes();
        foreach (var aTool in toolTypes.CurrentToolTypes) {
            foreach (var currentParam in aTool.Value) {
                if (!toolParameterToolTip.Contains(currentParam.Name)) {
                    toolParameterToolTip.Add(currentParam.Name);
                    // Converts the name to a token, for example "Tip Angle" becomes "TIP_ANGLE".
                    // The regex then removes any characters matched by the resource pattern, and
                    // the result is wrapped in the resource prefix and suffix.
                    string upperName = currentParam.Name.ToUpper().Replace(' ', '_');
                    upperName = System.Text.RegularExpressions.Regex.Replace(upperName, StringResources.GetString(1984264239), string.Empty);
                    string val = StringResources.GetString(1984264223) + upperName + StringResources.GetString(1984264197);
                    //Display the tooltip for AutoCompleteBox as to what the type is supposed to be
                    if (currentParam.ParameterType != SettingsData.Toolpathing.ParameterTypes.Text) {
                        // Non-text parameters show their ParameterType name as the tooltip. Text
                        // parameters get an empty tooltip.
                        replacementAutoComplete.Items.Add(new AutoCompleteWindow.AutoCompleteItem(val, val, currentParam.ParameterType.ToString()));
                    }
                    else {
                        replacementAutoComplete.Items.Add(new AutoCompleteWindow.AutoCompleteItem(val, val, string.Empty));
                    }
                }
            }
        }
        // Output options are added the same way, but with a different resource prefix and as plain
        // strings without tooltip text.
        foreach (var settingOption in SettingsData.Globals.OutputOptionsManager.GetOptions()) {
            string item = settingOption.Name.ToUpper().Replace(' ', '_');
            item = System.Text.RegularExpressions.Regex.Replace(item, StringResources.GetString(1984264239), string.Empty);
            replacementAutoComplete.Items.Add(StringResources.GetString(1984264205) + item + StringResources.GetString(1984264197));
        }
    }
    /// <summary>
    /// Empty event handler; attaching it to an event has no effect.
    /// </summary>
    void OnNoOpEvent2(Object sender, EventArgs args) {
    }
    /// <summary>
    /// Empty event handler; attaching it to an event has no effect.
    /// </summary>
    void OnNoOpEvent3(Object sender, EventArgs args) {
    }
    #endregion

    #region FORM INTERACTIONS

    /// <summary>
    /// Combines the imageRadioG/imageRadioF choice with one of five position radio buttons to
    /// produce a CoordinateOrigin. When imageRadioG is checked, the first origin of each pair is
    /// returned; otherwise the second.
    /// </summary>
    CoordinateOrigin ReadCoordinateOriginSelection() {
        if (imageRadioG.Checked) {
            if (imageRadioA.Checked) { return CoordinateOrigin.AAA; }
            if (imageRadioE.Checked) { return CoordinateOrigin.BAA; }
            if (imageRadioB.Checked) { return CoordinateOrigin.AAB; }
            if (imageRadioC.Checked) { return CoordinateOrigin.ABA; }
            if (imageRadioD.Checked) { return CoordinateOrigin.AAC; }
        }
        else {
            if (imageRadioA.Checked) { return CoordinateOrigin.BAB; }
            if (imageRadioE.Checked) { return CoordinateOrigin.ABB; }
            if (imageRadioB.Checked) { return CoordinateOrigin.CAB; }
            if (imageRadioC.Checked) { return CoordinateOrigin.BCB; }
            if (imageRadioD.Checked) { return CoordinateOrigin.BBC; }
        }
        // Returns BAB when none of the five position buttons is checked.
        return CoordinateOrigin.BAB;
    }
    /// <summary>
    /// Reverses ReadCoordinateOriginSelection. The parity of the enum's integer value chooses G or
    /// F, and each pair of origins maps to one position button.
    /// </summary>
    void ShowCoordinateOrigin(CoordinateOrigin origin) {
        // Even values select imageRadioG. ReadCoordinateOriginSelection reads G as the first
        // member of each pair, so a round trip keeps the value only where those first members are
        // even.
        if ((int)origin % 2 == 0) { imageRadioG.Checked = true; }
        else { imageRadioF.Checked = true; }
        if (origin == CoordinateOrigin.AAA || origin == CoordinateOrigin.BAB) {
            imageRadioA.Checked = true;
        }
        else if (origin == CoordinateOrigin.BAA || origin == CoordinateOrigin.ABB) {
            imageRadioE.Checked = true;
        }
        else if (origin == CoordinateOrigin.AAB || origin == CoordinateOrigin.CAB) {
            imageRadioB.Checked = true;
        }
        else if (origin == CoordinateOrigin.ABA || origin == CoordinateOrigin.BCB) {
            imageRadioC.Checked = true;
        }
        else if (origin == CoordinateOrigin.AAC || origin == CoordinateOrigin.BBC) {
            imageRadioD.Checked = true;
        }
    }
    /// <summary>
    /// Pushes every field of settings into its control. NumericUpDown.Value throws
    /// ArgumentOutOfRangeException when a value falls outside the control's Minimum and Maximum, so
    /// out-of-range stored values stop the load partway through.
    /// </summary>
    void LoadSettingsIntoControls(PostProcessorSettings settings) {
        // When ArcCenterIJK matches none of the four cases, the radio buttons keep their previous
        // selection. The same applies to ArcFormat below.
        if (settings.ArcCenterIJK == ArcCenterType.Absolute) {
            toolsRadioD.Checked = true;
        }
        else if (settings.ArcCenterIJK == ArcCenterType.Incremental) {
            toolsRadioF.Checked = true;
        }
        else if (settings.ArcCenterIJK == ArcCenterType.Unsigned_Incremental) {
            toolsRadioE.Checked = true;
        }
        else if (settings.ArcCenterIJK == ArcCenterType.Signed_Incremental) {
            toolsRadioG.Checked = true;
        }
        toolsCheckBoxE.Checked = settings.ArcDoesOutput;
        if (settings.ArcFormat == ArcOutputFormat.BadgerCutXML) {
            toolsRadioB.Checked = true;
        }
        else if (settings.ArcFormat == ArcOutputFormat.AVIS) {
            toolsRadioA.Checked = true;
        }
        else if (settings.ArcFormat == ArcOutputFormat.ISO) {
            toolsRadioC.Checked = true;
        }
        toolsCheckBoxD.Checked = settings.ArcLimitAngle;
        toolsNumeric.Value = (decimal)settings.ArcMaxAngle;
        toolsCheckBoxB.Checked = settings.ArcModal;
        toolsCheckBoxA.Checked = settings.ArcSignedRad;
        limitTextBox.Text = settings.BlockDelimiterDefined;
        // These are separate checks rather than an else-if chain, but each tests a different enum
        // value, so at most one radio button is set. The custom delimiter text is loaded whichever
        // one is selected.
        if (settings.BlockDelimiterIndex == BlockDelimiterEnum.Custom) { limitRadioB.Checked = true; }
        if (settings.BlockDelimiterIndex == BlockDelimiterEnum.Semicolon) { limitRadioD.Checked = true; }
        if (settings.BlockDelimiterIndex == BlockDelimiterEnum.Linefeed) { limitRadioC.Checked = true; }
        if (settings.BlockDelimiterIndex == BlockDelimiterEnum.CRLF) { limitRadioA.Checked = true; }
        limitTextBoxB.Text = settings.BlockEndChar;
        limitCheckBox.Checked = settings.BlockOutputPlusSign;
        modeTextBoxB.Text = settings.ComntEndChar;
        modeTextBox.Text = settings.ComntStartChar;
        modeCheckBoxB.Checked = settings.ComntUseSequence;
        logAutoComplete.Text = settings.FeedBlock;
        logTextBox.Text = settings.FeedCode;
        // FeedMax is stored in millimetres. It is shown in the unit given by settings.UseImperial,
        // not by the axis radio buttons, which are only set at the end of this method.
        logNumericD.Value = (decimal)SettingsData.Units.fromMM(settings.FeedMax, GetSettingsUnitType(settings));
        logNumericA.Value = (decimal)settings.FeedMaxDecimals;
        logNumericB.Value = (decimal)SettingsData.Units.fromMM(settings.FeedMin, GetSettingsUnitType(settings));
        logNumericC.Value = (decimal)settings.FeedScale;
        logNumericE.Value = (decimal)settings.FeedZScale;
        logCheckBox.Checked = settings.FeedTrailingZ;
        // The check box shows the inverse of FeedPlaceAfterMotCode. SaveControlsIntoSettings
        // inverts it back.
        gridCheckBox.Checked = !settings.FeedPlaceAfterMotCode;
        outputPathBox.Text = settings.FileStartReadChar;
        outputExtensionBox.Text = settings.FileStopReadChar;
        toolsTextB.Text = settings.GCArcCCW;
        toolsTextA.Text = settings.GCArcCW;
        toolsTextD.Text = settings.GCArcPlaneXY;
        toolsTextE.Text = settings.GCArcPlaneYZ;
        toolsTextC.Text = settings.GCArcPlaneZX;
        keysTextBox.Text = settings.GCLinear;
        keysTextBoxD.Text = settings.GCRapid;
        axisTextB.Text = settings.ImperialGCode;
        axisTextA.Text = settings.MetricGCode;
        unitsTextBoxA.Text = settings.IncrementalGCode;
        unitsTextBoxB.Text = settings.AbsoluteGCode;
        flagCheckBoxB.Checked = settings.ModalCoordinate;
        flagCheckBoxC.Checked = settings.ModalFeedrate;
        flagCheckBoxD.Checked = settings.ModalGCode;
        flagCheckBoxA.Checked = settings.ModalSpindleSpeed;
        keyAutoCompleteA.Text = settings.LinearBlock;
        keyAutoCompleteB.Text = settings.RapidBlock;
        toolsAutoComplete.Text = settings.ArcBlockXY;
        imageTextC.Text = settings.AxisX;
        imageTextB.Text = settings.AxisY;
        imageTextA.Text = settings.AxisZ;
        imageTextG.Text = settings.ArcI;
        imageTextF.Text = settings.ArcJ;
        imageTextE.Text = settings.ArcK;
        imageTextD.Text = settings.ArcR;
        // MotionCoordMaxDecimal is assigned without a cast, unlike the other numeric fields.
        clearanceNumeric.Value = settings.MotionCoordMaxDecimal;
        clearanceCheckBox.Checked = settings.MotionCoordTrailingZ;
        speedNumericA.Value = (decimal)settings.MotionScaleFactorX;
        speedNumericC.Value = (decimal)settings.MotionScaleFactorY;
        speedNumericB.Value = (decimal)settings.MotionScaleFactorZ;
        // Offsets and the cut-through limit are converted from millimetres with the same unit rule
        // as FeedMax.
        imageNumericC.Value = (decimal)SettingsData.Units.fromMM(settings.OffsetX, GetSettingsUnitType(settings));
        imageNumericB.Value = (decimal)SettingsData.Units.fromMM(settings.OffsetY, GetSettingsUnitType(settings));
        imageNumericA.Value = (decimal)SettingsData.Units.fromMM(settings.OffsetZ, GetSettingsUnitType(settings));
        imageNumericD.Value = (decimal)SettingsData.Units.fromMM(settings.CutThroughMax, GetSettingsUnitType(settings));
        imageCheckBox.Checked = settings.CutThroughLimited;
        ShowCoordinateOrigin(settings.CoordinateOrigin);
        outputNameBox.Text = settings.OutputFileExt;
        gridCheckBoxB.Checked = settings.IncFileEnabled;
        gridNumericE.Value = (decimal)settings.IncFileCurrent;
        gridNumericB.Value = (decimal)settings.IncFileStart;
        gridNumericD.Value = (decimal)settings.IncFileEnd;
        gridCheckBoxC.Checked = settings.IncFileEndEnabled;
        gridNumericC.Value = (decimal)settings.IncFileIncrementBy;
        gridNumericA.Value = (decimal)settings.IncFileLeadingZ;
        gridTextD.Text = settings.IncFilePrefix;
        gridTextE.Text = settings.IncFilePostfix;
        advancedAutoCompleteA.Text = settings.ProgramStartBlock;
        advancedAutoCompleteB.Text = settings.ProgramEndBlock;
        pathNumericA.Value = (decimal)settings.SeqncIncrement;
        pathNumericC.Value = (decimal)settings.SeqncNumDigits;
        pathTextBox.Text = settings.SeqncPrefix;
        pathCheckBoxB.Checked = settings.SeqncShowLeadingZ;
        pathNumericB.Value = (decimal)settings.SeqncStartVal;
        blockKeyBox.Text = settings.SpindleBlock;
        reportTextBoxD.Text = settings.SpindleCCRotation;
        reportTextBox.Text = settings.SpindleCode;
        reportTextBoxB.Text = settings.SpindleCWRotation;
        reportTextBoxC.Text = settings.SpindleOffCode;
        reportNumericA.Value = (decimal)settings.SpindleRPMMax;
        reportNumericD.Value = (decimal)settings.SpindleRPMMaxDecimals;
        reportNumericB.Value = (decimal)settings.SpindleRPMMin;
        reportNumericC.Value = (decimal)settings.SpindleRPMScale;
        reportCheckBox.Checked = settings.SpindleRPMShowTrailingZ;
        aliasCheckBox.Checked = settings.TC2DigitFormat;
        aliasAutoCompleteE.Text = settings.TCCutterCompLeft;
        aliasAutoCompleteC.Text = settings.TCCutterCompOff;
        aliasAutoCompleteD.Text = settings.TCCutterCompRight;
        aliasAutoCompleteA.Text = settings.TCFirstToolMacro;
        aliasAutoCompleteB.Text = settings.TCMacro;
        if (settings.UseAbsolute) { unitsRadioB.Checked = true; }
        else if (!settings.UseAbsolute) { unitsRadioA.Checked = true; } 
        modeCheckBox.Checked = settings.UseComnt;
        pathCheckBox.Checked = settings.UseSeqnc;
        // ToolSeqEvents has no control of its own. It is carried on the form's working settings
        // object, and SaveControlsIntoSettings copies it back from there.
        postProcessorSettings.ToolSeqEvents = settings.ToolSeqEvents;
        // Clears the grid before refilling it so variables from the previously loaded settings do
        // not remain. Each row holds a name and a value.
        gridsViewB.Rows.Clear();
        foreach (PostProcessorVariable myVariable in settings.GlobalVariableDefinitions) {
            object[] rowValues = new object[] { myVariable.Name, myVariable.Value };
            gridsViewB.Rows.Add(rowValues); 
        }
        // The else-if condition is the negation of the if, so exactly one of the two unit radio
        // buttons is checked.
        if (settings.UseImperial) axisRadioB.Checked = true; else if (!settings.UseImperial)
            axisRadioA.Checked = true;
        SetRunning(false);
    }
    /// <summary>
    /// Maps UseImperial to the unit type used in every millimetre conversion in this file. False
    /// means millimetres.
    /// </summary>
    SettingsData.UnitType GetSettingsUnitType(PostProcessorSettings settings) {
        if (settings.UseImperial) { return SettingsData.UnitType.Inches; }
        else { return SettingsData.UnitType.Millimeters; }
    }
    /// <summary>
    /// Loads only the arc-related fields, using the same control mapping as the arc section of
    /// LoadSettingsIntoControls. Both arc reset handlers share it.
    /// </summary>
    void LoadArcSettingsIntoControls(PostProcessorSettings settings) {
        if (settings.ArcCenterIJK == ArcCenterType.Absolute) {
            toolsRadioD.Checked = true;
        }
        else if (settings.ArcCenterIJK == ArcCenterType.Incremental) {
            toolsRadioF.Checked = true;
        }
        else if (settings.ArcCenterIJK == ArcCenterType.Unsigned_Incremental) {
            toolsRadioE.Checked = true;
        }
        else if (settings.ArcCenterIJK == ArcCenterType.Signed_Incremental) {
            toolsRadioG.Checked = true;
        }
        toolsCheckBoxE.Checked = settings.ArcDoesOutput;
        if (settings.ArcFormat == ArcOutputFormat.BadgerCutXML) {
            toolsRadioB.Checked = true;
        }
        else if (settings.ArcFormat == ArcOutputFormat.AVIS) {
            toolsRadioA.Checked = true;
        }
        else if (settings.ArcFormat == ArcOutputFormat.ISO) {
            toolsRadioC.Checked = true;
        }
        toolsCheckBoxD.Checked = settings.ArcLimitAngle;
        toolsNumeric.Value = (decimal)settings.ArcMaxAngle;
        toolsCheckBoxB.Checked = settings.ArcModal;
        toolsCheckBoxA.Checked = settings.ArcSignedRad;
        toolsTextB.Text = settings.GCArcCCW;
        toolsTextA.Text = settings.GCArcCW;
        toolsTextD.Text = settings.GCArcPlaneXY;
        toolsTextE.Text = settings.GCArcPlaneYZ;
        toolsTextC.Text = settings.GCArcPlaneZX;
        toolsAutoComplete.Text = settings.ArcBlockXY;
    }
    /// <summary>
    /// Writes every control back into settings, mirroring LoadSettingsIntoControls. Decimal values
    /// cast to int are truncated toward zero, so 2.7 becomes 2.
    /// </summary>
    void SaveControlsIntoSettings(PostProcessorSettings settings) {
        settings.ArcBlockXY = toolsAutoComplete.Text;
        if (toolsRadioD.Checked) {
            settings.ArcCenterIJK = ArcCenterType.Absolute;
        }
        else if (toolsRadioF.Checked) {
            settings.ArcCenterIJK = ArcCenterType.Incremental;
        }
        else if (toolsRadioE.Checked) {
            settings.ArcCenterIJK = ArcCenterType.Unsigned_Incremental;
        }
        else if (toolsRadioG.Checked) {
            settings.ArcCenterIJK = ArcCenterType.Signed_Incremental;
        }
        settings.ArcDoesOutput = toolsCheckBoxE.Checked;
        if (toolsRadioB.Checked) {
            settings.ArcFormat = ArcOutputFormat.BadgerCutXML;
        }
        else if (toolsRadioA.Checked) {
            settings.ArcFormat = ArcOutputFormat.AVIS;
        }
        else if (toolsRadioC.Checked) {
            settings.ArcFormat = ArcOutputFormat.ISO;
        }
        settings.ArcLimitAngle = toolsCheckBoxD.Checked;
        settings.ArcMaxAngle = (float)toolsNumeric.Value;
        settings.ArcModal = toolsCheckBoxB.Checked;
        settings.ArcSignedRad = toolsCheckBoxA.Checked;
        // ArcSwitchPlanes is always set to XY; no control affects it.
        settings.ArcSwitchPlanes = PlaneType.XY;
        settings.BlockDelimiterDefined = limitTextBox.Text;
        // If several delimiter buttons are checked, the last matching line wins. If none is
        // checked, the existing BlockDelimiterIndex is kept.
        if (limitRadioB.Checked) { settings.BlockDelimiterIndex = BlockDelimiterEnum.Custom; }
        if (limitRadioD.Checked) { settings.BlockDelimiterIndex = BlockDelimiterEnum.Semicolon; }
        if (limitRadioC.Checked) { settings.BlockDelimiterIndex = BlockDelimiterEnum.Linefeed; }
        if (limitRadioA.Checked) { settings.BlockDelimiterIndex = BlockDelimiterEnum.CRLF; }
        settings.BlockEndChar = limitTextBoxB.Text;
        settings.BlockOutputPlusSign = limitCheckBox.Checked;
        settings.ComntEndChar = modeTextBoxB.Text;
        settings.ComntStartChar = modeTextBox.Text;
        settings.ComntUseSequence = modeCheckBoxB.Checked;
        settings.FeedBlock = logAutoComplete.Text;
        settings.FeedCode = logTextBox.Text;
        // Lengths are converted to millimetres using settings.UseImperial as it stands before this
        // method updates it at the end. The conversion therefore follows the unit the settings
        // held when the method was called, not the radio buttons.
        settings.FeedMax = (float)SettingsData.Units.toMM(logNumericD.Value, GetSettingsUnitType(settings));
        settings.FeedMaxDecimals = (int)logNumericA.Value;
        settings.FeedMin = (float)SettingsData.Units.toMM(logNumericB.Value, GetSettingsUnitType(settings));
        settings.FeedScale = (float)logNumericC.Value;
        settings.FeedZScale = (float)logNumericE.Value;
        settings.FeedTrailingZ = logCheckBox.Checked;
        settings.FeedPlaceAfterMotCode = !gridCheckBox.Checked;
        settings.FileStartReadChar = outputPathBox.Text;
        settings.FileStopReadChar = outputExtensionBox.Text;
        settings.GCArcCCW = toolsTextB.Text;
        settings.GCArcCW = toolsTextA.Text;
        settings.GCArcPlaneXY = toolsTextD.Text;
        settings.GCArcPlaneYZ = toolsTextE.Text;
        settings.GCArcPlaneZX = toolsTextC.Text;
        settings.GCLinear = keysTextBox.Text;
        settings.GCRapid = keysTextBoxD.Text;
        settings.ImperialGCode = axisTextB.Text;
        settings.MetricGCode = axisTextA.Text;
        settings.IncrementalGCode = unitsTextBoxA.Text;
        settings.AbsoluteGCode = unitsTextBoxB.Text;
        settings.ModalCoordinate = flagCheckBoxB.Checked;
        settings.ModalFeedrate = flagCheckBoxC.Checked;
        settings.ModalGCode = flagCheckBoxD.Checked;
        settings.ModalSpindleSpeed = flagCheckBoxA.Checked;
        settings.LinearBlock = keyAutoCompleteA.Text;
        settings.RapidBlock = keyAutoCompleteB.Text;
        settings.AxisX = imageTextC.Text;
        settings.AxisY = imageTextB.Text;
        settings.AxisZ = imageTextA.Text;
        settings.ArcI = imageTextG.Text;
        settings.ArcJ = imageTextF.Text;
        settings.ArcK = imageTextE.Text;
        settings.ArcR = imageTextD.Text;
        settings.MotionCoordMaxDecimal = (int)clearanceNumeric.Value;
        settings.MotionCoordTrailingZ = clearanceCheckBox.Checked;
        settings.MotionScaleFactorX = (float)speedNumericA.Value;
        settings.MotionScaleFactorY = (float)speedNumericC.Value;
        settings.MotionScaleFactorZ = (float)speedNumericB.Value;
        settings.OffsetX = (float)SettingsData.Units.toMM(imageNumericC.Value, GetSettingsUnitType(settings));
        settings.OffsetY = (float)SettingsData.Units.toMM(imageNumericB.Value, GetSettingsUnitType(settings));
        settings.OffsetZ = (float)SettingsData.Units.toMM(imageNumericA.Value, GetSettingsUnitType(settings));
        settings.CutThroughMax = (float)SettingsData.Units.toMM(imageNumericD.Value, GetSettingsUnitType(settings));
        settings.CutThroughLimited = imageCheckBox.Checked;
        // Derives the stored origin from the radio button combination. With no position button
        // checked it falls back to BAB.
        settings.CoordinateOrigin = ReadCoordinateOriginSelection();
        settings.OutputFileExt = outputNameBox.Text;
        settings.IncFileEnabled = gridCheckBoxB.Checked;
        settings.IncFileCurrent = (int)gridNumericE.Value;
        settings.IncFileStart = (int)gridNumericB.Value;
        settings.IncFileEnd = (int)gridNumericD.Value;
        settings.IncFileEndEnabled = gridCheckBoxC.Checked;
        settings.IncFileIncrementBy = (int)gridNumericC.Value;
        settings.IncFileLeadingZ = (int)gridNumericA.Value;
        settings.IncFilePrefix = gridTextD.Text;
        settings.IncFilePostfix = gridTextE.Text;
        settings.ProgramStartBlock = advancedAutoCompleteA.Text;
        settings.ProgramEndBlock = advancedAutoCompleteB.Text;
        settings.SeqncIncrement = (int)pathNumericA.Value;
        settings.SeqncNumDigits = (int)pathNumericC.Value;
        settings.SeqncPrefix = pathTextBox.Text;
        settings.SeqncShowLeadingZ = pathCheckBoxB.Checked;
        settings.SeqncStartVal = (int)pathNumericB.Value;
        settings.SpindleBlock = blockKeyBox.Text;
        settings.SpindleCCRotation = reportTextBoxD.Text;
        settings.SpindleCode = reportTextBox.Text;
        settings.SpindleCWRotation = reportTextBoxB.Text;
        settings.SpindleOffCode = reportTextBoxC.Text;
        settings.SpindleRPMMax = (int)reportNumericA.Value;
        settings.SpindleRPMMaxDecimals = (int)reportNumericD.Value;
        settings.SpindleRPMMin = (int)reportNumericB.Value;
        settings.SpindleRPMScale = (float)reportNumericC.Value;
        settings.SpindleRPMShowTrailingZ = reportCheckBox.Checked;
        settings.TC2DigitFormat = aliasCheckBox.Checked;
        settings.TCCutterCompLeft = aliasAutoCompleteE.Text;
        settings.TCCutterCompOff = aliasAutoCompleteC.Text;
        settings.TCCutterCompRight = aliasAutoCompleteD.Text;
        settings.TCFirstToolMacro = aliasAutoCompleteA.Text;
        settings.TCMacro = aliasAutoCompleteB.Text;
        // If neither units radio button is checked, UseAbsolute keeps its previous value.
        // UseImperial below follows the same rule.
        if (unitsRadioB.Checked) { settings.UseAbsolute = true; } 
        else if (unitsRadioA.Checked) { settings.UseAbsolute = false; }
        settings.UseComnt = modeCheckBox.Checked;
        settings.UseSeqnc = pathCheckBox.Checked;
        // Copies ToolSeqEvents from the form's working copy. When settings is OriginalSettings,
        // this brings in any changes made to the working copy.
        settings.ToolSeqEvents = postProcessorSettings.ToolSeqEvents;
        // The variable list is rebuilt from the grid. Rows whose name cell is null are skipped,
        // and a null value cell is saved as an empty string.
        settings.GlobalVariableDefinitions.Clear();
        for (int i = 0; i < gridsViewB.Rows.Count; i++) {
            if (gridsViewB.Rows[i].Cells[StringResources.GetString(1984264435)].Value != null) {
                string aVariableName = (gridsViewB.Rows[i].Cells[StringResources.GetString(1984264435)].Value ?? string.Empty).ToString();
                string aVariableValue = (gridsViewB.Rows[i].Cells[StringResources.GetString(1984264421)].Value ?? string.Empty).ToString();
                settings.GlobalVariableDefinitions.Add(new PostProcessorVariable(aVariableName, aVariableValue));
            }
        }
        if (axisRadioB.Checked) {
            settings.UseImperial = true;
        } else if (axisRadioA.Checked) {
            settings.UseImperial = false; }
        
    }
    /// <summary>
    /// Asks for a file name and saves there, starting from the folder and name of the currently
    /// opened file. If the dialog is cancelled, nothing changes.
    /// </summary>
    void SaveSettingsAs(Object sender, EventArgs args) {
        SaveFileDialog dialog = new SaveFileDialog();
        dialog.Filter = StringResources.GetString(1984264540);
        dialog.InitialDirectory = Path.GetFullPath(Path.GetDirectoryName(OriginalSettings.OpenedFileName));
        dialog.OverwritePrompt = true;
        dialog.CheckPathExists = true;
        dialog.AutoUpgradeEnabled = true;
        dialog.FileName = Path.GetFileName(OriginalSettings.OpenedFileName);
        if (dialog.ShowDialog() == DialogResult.OK) {
            // OpenedFileName is updated before the controls are copied in and the file is written.
            OriginalSettings.OpenedFileName = dialog.FileName;
            SaveControlsIntoSettings(OriginalSettings);
            string savedFileName = dialog.FileName;
            // SaveToFile takes the name by ref and may change it. The returned name is stored as
            // the opened file.
            OriginalSettings.SaveToFile(ref savedFileName);
            OriginalSettings.OpenedFileName = savedFileName;
            // Rebuilds the working copy as a deep clone of what was just saved and resets its
            // temporary variables. The controls are then reloaded from it, so the form shows the
            // saved state.
            postProcessorSettings = OriginalSettings.DeepClone();
            postProcessorSettings.ResetTempVariables();
            LoadSettingsIntoControls(postProcessorSettings);
            SetRunning(false);
        }
    }
    /// <summary>
    /// Saves to the already opened file with the same sequence as SaveSettingsAs: copy the controls
    /// in, save, re-clone the working copy, and reload the controls.
    /// </summary>
    void SaveSettings(Object sender, EventArgs args) {
        SaveControlsIntoSettings(OriginalSettings);
        OriginalSettings.Save();
        postProcessorSettings = OriginalSettings.DeepClone();
        postProcessorSettings.ResetTempVariables();
        LoadSettingsIntoControls(postProcessorSettings);
        SetRunning(false);
    }

    /// <summary>
    /// Restores the block template and G-code text for whichever of the four reset buttons raised
    /// the event, taking the values from EnsureSettings(). Any other sender changes nothing.
    /// </summary>
    void ResetDefaultBlocks(Object sender, EventArgs args) {
        Button button = sender as Button;
        if (button == keysButton) {
            keyAutoCompleteA.Text = EnsureSettings().LinearBlock;
            keysTextBox.Text = EnsureSettings().GCLinear;
        } else if (button == keysButtonB) {
            keyAutoCompleteB.Text = EnsureSettings().RapidBlock;
            keysTextBoxD.Text = EnsureSettings().GCRapid;
        } else if (button == reportButton) {
            blockKeyBox.Text = EnsureSettings().SpindleBlock;
            reportTextBox.Text = EnsureSettings().SpindleCode;
            reportTextBoxD.Text = EnsureSettings().SpindleCCRotation;
            reportTextBoxB.Text = EnsureSettings().SpindleCWRotation;
        } else if (button == logButton) {
            logAutoComplete.Text = EnsureSettings().FeedBlock;
            logTextBox.Text = EnsureSettings().FeedCode;
        }
    }
    /// <summary>
    /// Reloads only the arc controls from OriginalSettings, discarding unsaved arc edits.
    /// </summary>
    void ReloadArcControls(Object sender, EventArgs args) {
        LoadArcSettingsIntoControls(OriginalSettings);
    }
    /// <summary>
    /// Reloads only the arc controls from the settings object returned by EnsureSettings().
    /// </summary>
    void ResetArcControlsFromDefaults(Object sender, EventArgs args) {
        LoadArcSettingsIntoControls(EnsureSettings());
    }
    #endregion

    #endregion
}
