/*
 * Two modal dialogs. LicenceActivationForm checks a super-seed password against a dongle through
 * LicenceSecurity: in remote mode it compares an eight-byte seed, the PC serial and two lock bytes
 * with the device and yields a 16-bit licence code. In local mode it sends lock data and an
 * eight-byte seed to the device. All checking runs in FormClosing after OK is pressed, and setting
 * e.Cancel keeps the dialog open for correction. ToolSettingsForm edits ToolChanger rows in a grid
 * whose ToolType column draws its choices from ToolLibrary, and saves ToolChanger when OK is
 * clicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using CaldaRen;
using SettingsData;

public sealed class LicenceActivationForm : Form
{
    /// <summary>
    /// Filled with eight 0xFF bytes in the constructor and not written anywhere else in this class,
    /// so GetHardwareKey always returns eight 0xFF bytes.
    /// </summary>
    private byte[] m_SeedPass_New1;

    /// <summary>
    /// Stays 0 unless the remote path passes CheckSuperPass. It then holds the two lock bytes read
    /// as one hex number, e.g. "20 14" gives 0x2014 = 8212.
    /// </summary>
    private int m_SeedPass_New2;

    /// <summary>
    /// Passed as the device id to every LicenceSecurity call.
    /// </summary>
    private int m_nDongle_Id;

    /// <summary>
    /// Must equal the dongle's UID1 high word in remote mode, and is shown in hex in error
    /// messages.
    /// </summary>
    private int m_nPCSerial;

    /// <summary>
    /// Set true only by OK. FormClosing validates only when it is true, so Cancel closes without
    /// any checks.
    /// </summary>
    private bool b_Cancel;

    /// <summary>
    /// Selects which group boxes Load shows and which branch of FormClosing runs.
    /// </summary>
    private bool m_lRemote;

    /// <summary>
    /// Used only to set ReadFailed when CheckRemoteInfo returns a negative code.
    /// </summary>
    private DongleLicenceForm m_dongleForm;


    /// <summary>
    /// InitializeComponent must run before m_passWord.Text is set, because the control is created
    /// there.
    /// </summary>
    public LicenceActivationForm(int nSeedSend1, int nSeedSend2, bool lRemote, DongleLicenceForm dongleForm)
    {
        m_lRemote = lRemote;
        string m_SeedPass0 = "password";
        m_SeedPass_New1 = new byte[8];
        for (int i = 0; i < 8; i++)
        {
            m_SeedPass_New1[i] = 0xFF;
        }
        b_Cancel = false;
        m_nDongle_Id = nSeedSend1;
        m_nPCSerial = nSeedSend2;
        m_dongleForm = dongleForm;
        InitializeComponent();
        m_passWord.Text = m_SeedPass0;
    }

    /// <summary>
    /// Returns the field's array itself, so changes the caller makes to it also change this form's
    /// key.
    /// </summary>
    public byte[] GetHardwareKey()
    {
        return m_SeedPass_New1;
    }

    public int GetLicenceCode()
    {
        return m_SeedPass_New2;
    }

    /// <summary>
    /// The remote and local group boxes sit at almost the same position, so only one set is shown
    /// at a time.
    /// </summary>
    private void SetPass_Load(object sender, EventArgs e)
    {
        if (m_lRemote)
        {
            m_groupBox1.Visible = true;
            m_groupBox2.Visible = true;
            m_groupBox_EditSeedPass.Visible = false;
        }
        else
        {
            m_groupBox1.Visible = false;
            m_groupBox2.Visible = false;
            m_groupBox_EditSeedPass.Visible = true;
        }
    }

    /// <summary>
    /// Close raises FormClosing, where failed validation sets e.Cancel and keeps the dialog open.
    /// </summary>
    private void OK_btn_Click(object sender, EventArgs e)
    {
        b_Cancel = true;
        Close();
    }

    private void Cancel_btn_Click(object sender, EventArgs e)
    {
        b_Cancel = false;
        Close();
    }

    /// <summary>
    /// Also correct for negative values, because -3 % 2 is -1, which is not 0.
    /// </summary>
    private bool IsOdd(int value)
    {
        return value % 2 != 0;
    }

    private void ChangeSuperPassForm_FormClosing(
        object sender, FormClosingEventArgs e)
    {
        if (b_Cancel)
        {
            if (m_lRemote)
            {
                if (!m_SeedPass_txt.MaskCompleted)
                {
                    ArtMessageBox.MessageBoxEx.Show("Please complete the super-seed password.",
                        "Get Super-Seed Password", MessageBoxButtons.OK);
                    m_SeedPass_txt.Focus();
                    e.Cancel = true;
                    return;
                }
                else
                {
                    // m_passWord uses prompt char 'F' with IncludePromptAndLiterals, so unfilled
                    // positions read as 'F' in this text.
                    string m_strTemp1 = m_passWord.Text;
                    char[] strseparator1 = " ".ToCharArray();
                    string[] strstr1 = m_strTemp1.Split(strseparator1, 8);

                    string m_strTemp0 = m_SeedPass_txt.Text;
                    char[] strseparator0 = " ".ToCharArray();
                    string[] strstr0 = m_strTemp0.Split(strseparator0, 2);

                    // Its starting value is only a placeholder and is replaced by the parse before
                    // any check.
                    byte nByte = 0x10; //16
                    byte nByte2 = 0;

                    if (strstr0.Length == 2)
                    {
                        try
                        {
                            nByte = Byte.Parse(strstr0[0], System.Globalization.NumberStyles.HexNumber);
                            // Allowed first bytes are 0x10–0x65 (16–101), 103–127, 208–239 and
                            // 241–254. For example 0x20 passes, while 0x80, 0x66 and 0xF0 are
                            // rejected.
                            if (
                                (nByte < 0x10)
                                || ((nByte > 101) && (nByte < 103))
                                || ((nByte > 127) && (nByte < 208))
                                || ((nByte > 239) && (nByte < 241))
                                || (nByte > 254)
                                )
                            {
                                throw new System.FormatException("nByte is invalid.");
                            }
                            // The second byte must be even and not 102, its first hex character
                            // must not be '6' and its second not '9'. "14" passes, "64" fails, and
                            // a one-character part throws IndexOutOfRangeException, which the
                            // catch below reports.
                            nByte2 = Byte.Parse(strstr0[1], System.Globalization.NumberStyles.HexNumber);
                            if (IsOdd(nByte2))
                            {
                                throw new System.FormatException("nByte2 is invalid.");
                            }
                            if ((nByte2 == 102) || strstr0[1][0] == '6' || strstr0[1][1] == '9')
                            {
                                throw new System.FormatException("nByte2 is invalid.");
                            }
                        }
                        catch (System.Exception err)
                        {
                            ArtMessageBox.MessageBoxEx.Show("Lock Data Byte error." + Environment.NewLine + err.Message,
                                "Get Super-Seed Password", MessageBoxButtons.OK);
                            m_SeedPass_txt.Focus();
                            e.Cancel = true;
                            return;
                        }
                    }

                    // If either split gives the wrong part count, the dialog closes with no device
                    // check and the licence code unchanged.
                    if (strstr1.Length != 8 || strstr0.Length != 2)
                    {
                        return;
                    }

                    int nError = 0;
                    int nPR_UID1_Low = 0;
                    int nPR_UID1_High = 0;
                    int nPR_UID2_Low = 0;
                    int nPR_UID2_High = 0;

                    // Only UID1 high is used below; the other three words are filled and then
                    // ignored.
                    nError = LicenceSecurity.GetHardwareInfo(m_nDongle_Id, ref nPR_UID1_Low,
                        ref nPR_UID1_High, ref nPR_UID2_Low, ref nPR_UID2_High);

                    if (nError != 0)
                    {
                        string strErrInfo = LicenceSecurity.GetDongleErrorMessage(nError);
                        string strErr = "Error Return By Device = " +
                            nError.ToString(StringResources.GetString(1984258611)) + StringResources.GetString(1984261416);
                        string strErrShow = "The system can't find any dongle in this system" + Environment.NewLine + " " +
                            (strErrInfo != null ? strErrInfo + " " + strErr : strErr);
                        ArtMessageBox.MessageBoxEx.Show("The PC Serial No. is " + m_nPCSerial.ToString("X") +
                            Environment.NewLine + Environment.NewLine + strErrShow, "Get Super-Seed Password");
                        e.Cancel = true;
                        return;
                    }
                    // Compares the serial given to the constructor with the serial the dongle
                    // reports.
                    if (m_nPCSerial != nPR_UID1_High)
                    {
                        ArtMessageBox.MessageBoxEx.Show("The PC Serial No. you key in is " + m_nPCSerial.ToString("X") +
                            Environment.NewLine + "But your dongle's Serial No. is " + nPR_UID1_High.ToString("X"),
                            "Get Super-Seed Password");
                        e.Cancel = true;
                        return;
                    }

                    // The eight password parts become the seed bytes, in order.
                    byte[] Seed = new byte[8];
                    for (int i = 0; i < 8; i++)
                    {
                        Seed[i] = Convert.ToByte(LicenceSecurity.ConvertHexStringToString(strstr1[i]));
                    }

                    // A result of 0 means the device accepted the seed.
                    nError = LicenceSecurity.CheckSuperPass(m_nDongle_Id, Seed);
                    if (nError == 0)
                    {
                        string strTemp = (strstr0[0] + strstr0[1]);
                        try
                        {
                            // A parse failure is ignored. The method then returns without
                            // e.Cancel, so the dialog closes with the code unchanged.
                            m_SeedPass_New2 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                        }
                        catch (System.Exception)
                        {
                        }
                        return;
                    }
                    else
                    {
                        string strErrInfo = LicenceSecurity.GetDongleErrorMessage(nError);
                        string strErr = "Error Return By Device = " +
                            nError.ToString(StringResources.GetString(1984258611)) + StringResources.GetString(1984261416);
                        string strErrShow = "The dongle password is incorrect" + Environment.NewLine + " " +
                            (strErrInfo != null ? strErrInfo + " " + strErr : strErr);

                        ArtMessageBox.MessageBoxEx.Show("The PC Serial No. you key in is " + m_nPCSerial.ToString("X") +
                            Environment.NewLine + Environment.NewLine + strErrShow, "Get Super-Seed Password");
                        e.Cancel = true;
                        return;
                    }
                }
            }
            else
            {
                // The lock data box is checked first, so focus lands on the first incomplete
                // field.
                if (!m_pNewSeedPass2.MaskCompleted)
                {
                    ArtMessageBox.MessageBoxEx.Show("Please complete the super-seed password.",
                        "Get Super-Seed Password", MessageBoxButtons.OK);
                    m_pNewSeedPass2.Focus();
                    e.Cancel = true;
                    return;
                }
                if (!m_pNewSeedPass.MaskCompleted)
                {
                    ArtMessageBox.MessageBoxEx.Show("Please complete the new seed-password.",
                        "Get Super-Seed Password", MessageBoxButtons.OK);
                    m_pNewSeedPass.Focus();
                    e.Cancel = true;
                    return;
                }

                // These boxes have no hex key filter, so this parse is what rejects non-hex lock
                // data and keeps the dialog open.
                string strTemp = m_pNewSeedPass2.Text.Trim();
                int nByteAA = -1;
                try
                {
                    nByteAA = Int32.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                }
                catch (System.Exception)
                {
                    ArtMessageBox.MessageBoxEx.Show("The lock data needs to be in HEX.",
                        "Get Super-Seed Password", MessageBoxButtons.OK);
                    m_pNewSeedPass2.Focus();
                    e.Cancel = true;
                    return;
                }

                string strNewSeedPass = m_pNewSeedPass.Text.Trim();
                char[] strseparator = " ".ToCharArray();
                // At most eight parts are made, so exactly eight space-separated values are
                // required.
                string[] strstr = strNewSeedPass.Split(strseparator, 8);

                if (strstr.Length != 8)
                {
                    ArtMessageBox.MessageBoxEx.Show("The Seed Exchange Password is invalid.",
                        "Get Super-Seed Password", MessageBoxButtons.OK);
                    m_pNewSeedPass.Focus();
                    e.Cancel = true;
                    return;
                }

                byte[] Seed = new byte[8];
                for (int i = 0; i < 8; i++)
                {
                    Seed[i] = (byte)Convert.ToChar(LicenceSecurity.ConvertHexStringToString(strstr[i]));
                }

                int nError = 0;
                // Only a negative result is treated as failure. The error is shown but e.Cancel is
                // not set, so the dialog still closes; zero or positive results close it silently.
                nError = LicenceSecurity.CheckRemoteInfo(m_nDongle_Id, nByteAA, Seed);
                if (nError < 0)
                {
                    m_dongleForm.ReadFailed = true;
                    string strErrInfo = LicenceSecurity.GetDongleErrorMessage(nError);
                    string strErr = "Error Return By Device = " +
                        nError.ToString(StringResources.GetString(1984258611)) + StringResources.GetString(1984261416);
                    string strErrShow = "The result cannot be access." + Environment.NewLine + " " +
                        (strErrInfo != null ? strErrInfo + " " + strErr : strErr);
                    ArtMessageBox.MessageBoxEx.Show(strErrShow, "Get Super-Seed Password");
                }
            }

        }
    }

    /// <summary>
    /// Lets only backspace, hexadecimal letters and digits through
    /// </summary>
    private void HexOnly_KeyDown(object sender, KeyEventArgs e)
    {
        // KeyCode gives letter keys as uppercase codes and top-row digits as '0'–'9'. Code 8 is
        // Backspace.
        char key = (char)e.KeyCode;
        if (key != 8)
        {
            if ((key > 'f' || key < 'a')
                && (key > 'F' || key < 'A')
                && (key < '0' || key > '9'))
            {
                // SuppressKeyPress also stops the character from reaching the text box.
                e.SuppressKeyPress = true;
                e.Handled = true;
            }
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private System.ComponentModel.IContainer components;
    private GroupBox m_groupBox1;
    private Button m_OK_btn;
    private Button m_Cancel_btn;
    private MaskedTextBox m_passWord;
    private MaskedTextBox m_pNewSeedPass;
    private MaskedTextBox m_pNewSeedPass2;
    private Label m_label2;
    private Label m_label1;
    private GroupBox m_groupBox_EditSeedPass;
    private GroupBox m_groupBox2;
    private MaskedTextBox m_SeedPass_txt;
    private Label m_label3;

    #region Windows Form Designer generated code

    /// <summary>
    /// m_passWord and m_SeedPass_txt get the hex key filter. OK and Cancel set DialogResult, and
    /// FormClosing carries all the validation.
    /// </summary>
    private void InitializeComponent()
    {
        this.m_groupBox1 = new System.Windows.Forms.GroupBox();
        this.m_passWord = new System.Windows.Forms.MaskedTextBox();
        this.m_groupBox_EditSeedPass = new System.Windows.Forms.GroupBox();
        this.m_pNewSeedPass2 = new System.Windows.Forms.MaskedTextBox();
        this.m_pNewSeedPass = new System.Windows.Forms.MaskedTextBox();
        this.m_label1 = new System.Windows.Forms.Label();
        this.m_label2 = new System.Windows.Forms.Label();
        this.m_OK_btn = new System.Windows.Forms.Button();
        this.m_Cancel_btn = new System.Windows.Forms.Button();
        this.m_groupBox2 = new System.Windows.Forms.GroupBox();
        this.m_SeedPass_txt = new System.Windows.Forms.MaskedTextBox();
        this.m_label3 = new System.Windows.Forms.Label();
        this.m_groupBox1.SuspendLayout();
        this.m_groupBox_EditSeedPass.SuspendLayout();
        this.m_groupBox2.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_groupBox1
        // 
        this.m_groupBox1.Controls.Add(this.m_passWord);
        this.m_groupBox1.Location = new System.Drawing.Point(13, 12);
        this.m_groupBox1.Name = "m_groupBox1";
        this.m_groupBox1.Size = new System.Drawing.Size(259, 60);
        this.m_groupBox1.TabIndex = 0;
        this.m_groupBox1.TabStop = false;
        this.m_groupBox1.Text = StringResources.GetString(1984265855);
        // 
        // m_passWord
        // 
        this.m_passWord.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.IncludePrompt;
        this.m_passWord.Location = new System.Drawing.Point(7, 20);
        this.m_passWord.Mask = StringResources.GetString(1984265834);
        this.m_passWord.Name = StringResources.GetString(1984265803);
        this.m_passWord.PasswordChar = '*';
        this.m_passWord.PromptChar = 'F';
        this.m_passWord.Size = new System.Drawing.Size(246, 20);
        this.m_passWord.TabIndex = 1;
        this.m_passWord.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
        this.m_passWord.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HexOnly_KeyDown);
        // 
        // m_groupBox_EditSeedPass
        // 
        this.m_groupBox_EditSeedPass.Controls.Add(this.m_pNewSeedPass2);
        this.m_groupBox_EditSeedPass.Controls.Add(this.m_pNewSeedPass);
        this.m_groupBox_EditSeedPass.Controls.Add(this.m_label1);
        this.m_groupBox_EditSeedPass.Controls.Add(this.m_label2);
        this.m_groupBox_EditSeedPass.Location = new System.Drawing.Point(12, 11);
        this.m_groupBox_EditSeedPass.Name = StringResources.GetString(1984265766);
        this.m_groupBox_EditSeedPass.Size = new System.Drawing.Size(260, 81);
        this.m_groupBox_EditSeedPass.TabIndex = 0;
        this.m_groupBox_EditSeedPass.TabStop = false;
        this.m_groupBox_EditSeedPass.Text = StringResources.GetString(1984265734);
        // 
        // m_pNewSeedPass2
        // 
        this.m_pNewSeedPass2.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
        this.m_pNewSeedPass2.Location = new System.Drawing.Point(109, 19);
        this.m_pNewSeedPass2.Mask = StringResources.GetString(1984265980);
        this.m_pNewSeedPass2.Name = StringResources.GetString(1984265964);
        this.m_pNewSeedPass2.Size = new System.Drawing.Size(129, 20);
        this.m_pNewSeedPass2.TabIndex = 1;
        this.m_pNewSeedPass2.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
        // 
        // m_pNewSeedPass
        // 
        this.m_pNewSeedPass.CutCopyMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
        this.m_pNewSeedPass.Location = new System.Drawing.Point(109, 45);
        this.m_pNewSeedPass.Mask = StringResources.GetString(1984265834);
        this.m_pNewSeedPass.Name = StringResources.GetString(1984265922);
        this.m_pNewSeedPass.Size = new System.Drawing.Size(129, 20);
        this.m_pNewSeedPass.TabIndex = 3;
        this.m_pNewSeedPass.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
        // 
        // m_label1
        // 
        this.m_label1.AutoSize = true;
        this.m_label1.Location = new System.Drawing.Point(10, 22);
        this.m_label1.Name = StringResources.GetString(1984265891);
        this.m_label1.Size = new System.Drawing.Size(54, 13);
        this.m_label1.TabIndex = 0;
        this.m_label1.Text = StringResources.GetString(1984265873);
        // 
        // m_label2
        // 
        this.m_label2.AutoSize = true;
        this.m_label2.Location = new System.Drawing.Point(10, 48);
        this.m_label2.Name = StringResources.GetString(1984265858);
        this.m_label2.Size = new System.Drawing.Size(81, 13);
        this.m_label2.TabIndex = 2;
        this.m_label2.Text = StringResources.GetString(1984266107);
        // 
        // m_OK_btn
        // 
        this.m_OK_btn.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.m_OK_btn.Location = new System.Drawing.Point(64, 138);
        this.m_OK_btn.Name = StringResources.GetString(1984261578);
        this.m_OK_btn.Size = new System.Drawing.Size(75, 23);
        this.m_OK_btn.TabIndex = 2;
        this.m_OK_btn.Text = StringResources.GetString(1984261563);
        this.m_OK_btn.UseVisualStyleBackColor = true;
        this.m_OK_btn.Click += new System.EventHandler(this.OK_btn_Click);
        // 
        // m_Cancel_btn
        // 
        this.m_Cancel_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_Cancel_btn.Location = new System.Drawing.Point(145, 138);
        this.m_Cancel_btn.Name = StringResources.GetString(1984261537);
        this.m_Cancel_btn.Size = new System.Drawing.Size(75, 23);
        this.m_Cancel_btn.TabIndex = 3;
        this.m_Cancel_btn.Text = StringResources.GetString(1984261534);
        this.m_Cancel_btn.UseVisualStyleBackColor = true;
        this.m_Cancel_btn.Click += new System.EventHandler(this.Cancel_btn_Click);
        // 
        // m_groupBox2
        // 
        this.m_groupBox2.Controls.Add(this.m_SeedPass_txt);
        this.m_groupBox2.Controls.Add(this.m_label3);
        this.m_groupBox2.Location = new System.Drawing.Point(12, 78);
        this.m_groupBox2.Name = StringResources.GetString(1984266071);
        this.m_groupBox2.Size = new System.Drawing.Size(258, 54);
        this.m_groupBox2.TabIndex = 1;
        this.m_groupBox2.TabStop = false;
        this.m_groupBox2.Text = StringResources.GetString(1984266055);
        // 
        // m_SeedPass_txt
        // 
        this.m_SeedPass_txt.Location = new System.Drawing.Point(108, 20);
        this.m_SeedPass_txt.Mask = StringResources.GetString(1984266056);
        this.m_SeedPass_txt.Name = StringResources.GetString(1984266043);
        this.m_SeedPass_txt.Size = new System.Drawing.Size(129, 20);
        this.m_SeedPass_txt.TabIndex = 1;
        this.m_SeedPass_txt.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;
        this.m_SeedPass_txt.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HexOnly_KeyDown);
        // 
        // m_label3
        // 
        this.m_label3.AutoSize = true;
        this.m_label3.Location = new System.Drawing.Point(12, 20);
        this.m_label3.Name = StringResources.GetString(1984262109);
        this.m_label3.Size = new System.Drawing.Size(40, 13);
        this.m_label3.TabIndex = 0;
        this.m_label3.Text = StringResources.GetString(1984266006);
        // 
        // LicenceActivationForm
        // 
        this.AcceptButton = this.m_OK_btn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.m_Cancel_btn;
        this.ClientSize = new System.Drawing.Size(283, 171);
        this.ControlBox = false;
        this.Controls.Add(this.m_groupBox2);
        this.Controls.Add(this.m_groupBox_EditSeedPass);
        this.Controls.Add(this.m_Cancel_btn);
        this.Controls.Add(this.m_OK_btn);
        this.Controls.Add(this.m_groupBox1);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(1984265991);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Get Super-Seed Password";
        this.Load += new System.EventHandler(this.SetPass_Load);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChangeSuperPassForm_FormClosing);
        this.m_groupBox1.ResumeLayout(false);
        this.m_groupBox1.PerformLayout();
        this.m_groupBox_EditSeedPass.ResumeLayout(false);
        this.m_groupBox_EditSeedPass.PerformLayout();
        this.m_groupBox2.ResumeLayout(false);
        this.m_groupBox2.PerformLayout();
        this.ResumeLayout(false);

    }
    #endregion
}

/// <summary>
/// Grid editor for the ToolChanger table. Its ToolType combo column lists ToolLibrary rows, and OK
/// saves ToolChanger.
/// </summary>
public sealed class ToolSettingsForm : System.Windows.Forms.Form
{
    private ToolShopDataSet m_toolShopDataSet;
    /// <summary>
    /// Used only to load the combo column's list; ToolLibrary is never saved from this form.
    /// </summary>
    private SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter m_toolLibraryTableAdapter;
    private SettingsData.ToolShopDataSetTableAdapters.ToolChangerTableAdapter m_toolChangerTableAdapter;

    public ToolSettingsForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// ToolLibrary is filled first so the combo column has its list when ToolChanger rows bind.
    /// ClearBeforeFill replaces rows on each load.
    /// </summary>
    private void m_ToolType_Load(object sender, EventArgs e)
    {
        SettingsData.Globals.ResetCurrentDirectory();
        m_toolLibraryTableAdapter.Fill(this.m_toolShopDataSet.ToolLibrary);
        m_toolChangerTableAdapter.Fill(this.m_toolShopDataSet.ToolChanger);
    }

    /// <summary>
    /// Validate commits the current cell and EndEdit pushes the pending row into the table before
    /// Update writes inserts, edits and deletes. This button is also the CancelButton, so Escape
    /// runs this save too.
    /// </summary>
    private void m_ToolType_OK_btn_Click(object sender, EventArgs e)
    {
        this.Validate();
        this.m_toolChangerBindingSource.EndEdit();
        m_toolChangerTableAdapter.Update(this.m_toolShopDataSet.ToolChanger);
    }

    /// <summary>
    /// Shows messages when error data are entered
    /// </summary>
    private void m_DataGridView_Data_Error(object sender, DataGridViewDataErrorEventArgs e)
    {
        // A ConstraintException on a cell is reported and not rethrown. Other data errors get no
        // handling here.
        if (e.Exception is System.Data.ConstraintException)
        {
            ArtMessageBox.MessageBoxEx.Show("This tool name is already in the tool library.");
            e.ThrowException = false;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    private System.ComponentModel.IContainer components;
    private BindingSource m_toolChangerBindingSource;
    private GroupBox m_groupBox1;
    private DataGridView m_DataGridView_Tool_Change;
    /// <summary>
    /// Feeds the ToolType combo column from ToolLibrary, using ToolType for display.
    /// </summary>
    private BindingSource m_ToolBoltBindingSource;
    private Button m_ToolType_OK_btn;
    private DataGridViewTextBoxColumn TLLibraryNum;
    private DataGridViewComboBoxColumn ToolName;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.m_toolChangerBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.m_toolShopDataSet = new ToolShopDataSet();
        this.m_groupBox1 = new System.Windows.Forms.GroupBox();
        this.m_DataGridView_Tool_Change = new System.Windows.Forms.DataGridView();
        this.TLLibraryNum = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.ToolName = new System.Windows.Forms.DataGridViewComboBoxColumn();
        this.m_ToolBoltBindingSource = new System.Windows.Forms.BindingSource(this.components);
        this.m_ToolType_OK_btn = new System.Windows.Forms.Button();
        this.m_toolChangerTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolChangerTableAdapter();
        this.m_toolLibraryTableAdapter = new SettingsData.ToolShopDataSetTableAdapters.ToolLibraryTableAdapter();
        ((System.ComponentModel.ISupportInitialize)(this.m_toolChangerBindingSource)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_toolShopDataSet)).BeginInit();
        this.m_groupBox1.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.m_DataGridView_Tool_Change)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_ToolBoltBindingSource)).BeginInit();
        this.SuspendLayout();
        // 
        // m_toolChangerBindingSource
        // 
        this.m_toolChangerBindingSource.DataMember = "ToolChanger";
        this.m_toolChangerBindingSource.DataSource = this.m_toolShopDataSet;
        // 
        // m_toolShopDataSet
        // 
        this.m_toolShopDataSet.DataSetName = "ToolShopDataSet";
        this.m_toolShopDataSet.SchemaSerializationMode = System.Data.SchemaSerializationMode.IncludeSchema;
        // 
        // m_groupBox1
        // 
        this.m_groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_groupBox1.Controls.Add(this.m_DataGridView_Tool_Change);
        this.m_groupBox1.Location = new System.Drawing.Point(12, 12);
        this.m_groupBox1.Name = "m_groupBox1";
        this.m_groupBox1.Size = new System.Drawing.Size(243, 181);
        this.m_groupBox1.TabIndex = 4;
        this.m_groupBox1.TabStop = false;
        this.m_groupBox1.Text = "Tool Changer";
        // 
        // m_DataGridView_Tool_Change
        // 
        this.m_DataGridView_Tool_Change.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.m_DataGridView_Tool_Change.AutoGenerateColumns = false;
        this.m_DataGridView_Tool_Change.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.m_DataGridView_Tool_Change.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.TLLibraryNum,
        this.ToolName});
        this.m_DataGridView_Tool_Change.DataSource = this.m_toolChangerBindingSource;
        this.m_DataGridView_Tool_Change.Location = new System.Drawing.Point(0, 20);
        this.m_DataGridView_Tool_Change.Name = "m_DataGridView_Tool_Change";
        this.m_DataGridView_Tool_Change.Size = new System.Drawing.Size(243, 161);
        this.m_DataGridView_Tool_Change.TabIndex = 0;
        this.m_DataGridView_Tool_Change.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.m_DataGridView_Data_Error);
        // 
        // TLLibraryNum
        // 
        this.TLLibraryNum.DataPropertyName = "TLLibraryNum";
        this.TLLibraryNum.HeaderText = "TLLibraryNum";
        this.TLLibraryNum.Name = "TLLibraryNum";
        // 
        // ToolName
        // 
        this.ToolName.DataPropertyName = "ToolType";
        this.ToolName.DataSource = this.m_ToolBoltBindingSource;
        this.ToolName.DisplayMember = "ToolType";
        this.ToolName.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
        this.ToolName.HeaderText = "ToolType";
        this.ToolName.Name = "ToolName";
        this.ToolName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
        // 
        // m_ToolBoltBindingSource
        // 
        this.m_ToolBoltBindingSource.DataMember = "ToolLibrary";
        this.m_ToolBoltBindingSource.DataSource = this.m_toolShopDataSet;
        // 
        // m_ToolType_OK_btn
        // 
        this.m_ToolType_OK_btn.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.m_ToolType_OK_btn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.m_ToolType_OK_btn.Location = new System.Drawing.Point(101, 207);
        this.m_ToolType_OK_btn.Name = "m_ToolType_OK_btn";
        this.m_ToolType_OK_btn.Size = new System.Drawing.Size(66, 23);
        this.m_ToolType_OK_btn.TabIndex = 3;
        this.m_ToolType_OK_btn.Text = "OK";
        this.m_ToolType_OK_btn.UseVisualStyleBackColor = true;
        this.m_ToolType_OK_btn.Click += new System.EventHandler(this.m_ToolType_OK_btn_Click);
        // 
        // m_toolChangerTableAdapter
        // 
        this.m_toolChangerTableAdapter.ClearBeforeFill = true;
        // 
        // m_toolLibraryTableAdapter
        // 
        this.m_toolLibraryTableAdapter.ClearBeforeFill = true;
        // 
        // SelectToolBoltTypeForm
        // 
        this.AcceptButton = this.m_ToolType_OK_btn;
        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.CancelButton = this.m_ToolType_OK_btn;
        this.ClientSize = new System.Drawing.Size(267, 242);
        this.ControlBox = false;
        this.Controls.Add(this.m_groupBox1);
        this.Controls.Add(this.m_ToolType_OK_btn);
        this.Name = "SelectToolBoltTypeForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.Text = "Edit Tool Changer";
        this.Load += new System.EventHandler(this.m_ToolType_Load);
        ((System.ComponentModel.ISupportInitialize)(this.m_toolChangerBindingSource)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_toolShopDataSet)).EndInit();
        this.m_groupBox1.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.m_DataGridView_Tool_Change)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.m_ToolBoltBindingSource)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion
}
