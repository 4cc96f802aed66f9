/*
 * Form helpers: one turns a regex match into an uppercase token with underscores for spaces, the
 * other reads a control's tab order.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public sealed partial class PostProcessorForm : Form {

    private static string FormatToken(Match match) {
        string token = match.ToString().ToUpper().Replace(' ', '_');
        token = Regex.Replace(token, StringResources.GetString(1984244716), string.Empty);
        return token;
    }

    private static int GetTabIndex(Control control) {
        return control.TabIndex;
    }
}
