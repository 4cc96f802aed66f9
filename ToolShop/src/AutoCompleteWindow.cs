using System.Windows.Forms;

/// <summary>
/// The list of replacement keys (with their descriptions) offered while a block is typed.
/// </summary>
public sealed class AutoCompleteWindow : ListBox
{
    /// <summary>A key: the text shown, the text inserted and what it stands for.</summary>
    public sealed class AutoCompleteItem
    {
        public AutoCompleteItem(string text, string value, string description)
        {
            Text = text;
            Value = value;
            Description = description;
        }

        public string Text { get; private set; }
        public string Value { get; private set; }
        public string Description { get; private set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Description) ? Text : Text + " - " + Description;
        }
    }
}
