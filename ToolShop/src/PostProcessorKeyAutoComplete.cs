using System;
using System.Windows.Forms;

/// <summary>
/// Text box whose suggestions are the post-processor keys listed in DataBox. Suggestions are
/// offered once the user is in the box, not while the form fills it.
/// </summary>
public sealed class PostProcessorKeyAutoComplete : TextBox
{
    private ComboBox dataBox;

    public ComboBox DataBox
    {
        get { return dataBox; }
        set
        {
            dataBox = value;
            AutoCompleteCustomSource.Clear();
            if (value != null)
            {
                foreach (object item in value.Items)
                {
                    AutoCompleteCustomSource.Add(item.ToString());
                }
            }
        }
    }

    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        if (dataBox != null && AutoCompleteMode == AutoCompleteMode.None)
        {
            AutoCompleteSource = AutoCompleteSource.CustomSource;
            AutoCompleteMode = AutoCompleteMode.SuggestAppend;
        }
    }
}
