using System.Windows.Forms;

/// <summary>
/// Text box whose suggestions are the post-processor keys listed in DataBox.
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
                AutoCompleteSource = AutoCompleteSource.CustomSource;
                AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            }
        }
    }
}
