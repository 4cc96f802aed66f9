// Stand-in for Notepad (notepad.exe), Windows' text editor, which the post-processor editor's Export opens on each file it writes: shows the file, read-only, until its window is closed.
using System;
using System.IO;
using System.Windows.Forms;

namespace Notepad
{
    static class Program
    {
        /// <summary> Like Notepad, takes the whole command line as the file's name. </summary>
        [STAThread]
        static void Main(string[] args)
        {
            string file = string.Join(" ", args);
            TextBox text = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Dock = DockStyle.Fill, Text = File.ReadAllText(file) };
            Form window = new Form { Text = Path.GetFileName(file) + " - Notepad", Width = 640, Height = 480 };
            window.Controls.Add(text);
            Application.Run(window);
        }
    }
}
