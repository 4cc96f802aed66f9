/*
 * A button that puts a group of text boxes back to the text they held when the button was first
 * painted. On the first paint outside design mode it stores the text of each non-null box, and
 * each later click writes those texts back before the normal click handling runs.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

public sealed class ResetButton : Button
{
	Dictionary<TextBox, string> textDict;
    private TextBox[] _textBoxes = new TextBox[30];

	public System.Windows.Forms.TextBox[] GetTextBoxes()
	{
		return this._textBoxes;
	}

	public void SetTextBoxes(System.Windows.Forms.TextBox[] _textBoxes)
	{
		this._textBoxes = _textBoxes;
	}
	
	public TextBox[] TargetControls
	{
		get { return GetTextBoxes(); }
		set { SetTextBoxes(value); }
	}

	public ResetButton()
	{
	}

	protected override void OnClick(EventArgs e)
	{

		if (this.GetTextBoxes() != null && textDict != null)
		{                
			foreach (TextBox tb in textDict.Keys)
			{
				tb.Text = textDict[tb];
			}
		}
		base.OnClick(e);
	}

	protected override void OnPaint(PaintEventArgs e)
	{
		if (this.GetTextBoxes() != null && !this.DesignMode && textDict == null)
		{
			textDict = new Dictionary<TextBox, string>();
			foreach (TextBox tb in this.GetTextBoxes())
			{
				if (tb != null)
				{
					// Dictionary.Add throws if the same TextBox appears twice in the array.
					textDict.Add(tb, tb.Text);
				}
			}
		}
		base.OnPaint(e);
	}


}
