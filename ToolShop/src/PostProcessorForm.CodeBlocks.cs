/*
 * Handles the post-processor form's code-block events: previewing the conversion of block key text
 * to values, saving, loading and restoring per-machine tool-sequence code blocks, cleaning typed
 * input, and viewing exported files. Save and load derive the same tool and machine key from the
 * two combo boxes, so a block saved under one selection reloads under it. Exported files open in
 * Notepad and are deleted when their viewer exits, tracked in a lock-guarded process-to-file
 * dictionary.
 */
using ArtControlLibrary;
using ArtManagedLibrary;
using Qios.DevSuite.Components;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public sealed partial class PostProcessorForm : Form
{
    private void OnConvertClicked(object sender, EventArgs e)
    {
        postProcessorSettings.ResetTempVariables();
        // Unlike the target conversion, this preview also fixes the linear G-code and turns modal
        // coordinates off before converting.
        postProcessorSettings.SetGCode(postProcessorSettings.GCLinear);
        postProcessorSettings.ModalCoordinate = false;
        convertedTextBox.Text = postProcessorSettings.ConvertBlockKeysToValues(keyAutoCompleteA.Text);
    }

    private void OnConvertTargetClicked(object sender, EventArgs e)
    {
        postProcessorSettings.ResetTempVariables();
        reportTextBoxE.Text = postProcessorSettings.ConvertBlockKeysToValues(blockKeyBox.Text);
    }

    private void SaveCodeBlock(object sender, EventArgs e)
    {
        if (eventComboBox.SelectedItem != null && actionComboBox.SelectedItem != null)
        {
            // Removes every "Tool" occurrence, so "ToolStart" becomes "Start".
            string strippedToolName = eventComboBox.SelectedItem.ToString().Replace("Tool", string.Empty);
            string currentMachine = actionComboBox.SelectedItem.ToString();
            // The "<Global>" entry is stored under an empty machine name, matching the mapping in
            // LoadCodeBlock.
            if (currentMachine == "<Global>")
            {
                currentMachine = string.Empty;
            }
            postProcessorSettings.ToolSeqEvents.UpdateEvent(currentMachine, strippedToolName, codeBlockBox.Text);
        }
    }

    private void LoadCodeBlock(object sender, EventArgs e)
    {
        if (eventComboBox.SelectedItem != null && actionComboBox.SelectedItem != null)
        {
            string toolName = eventComboBox.SelectedItem.ToString().Replace("Tool", string.Empty);
            string machine = actionComboBox.SelectedItem.ToString();
            if (machine == "<Global>")
            {
                machine = string.Empty;
            }
            // With no complete selection the box is disabled and cleared, so no text is edited
            // without a target.
            codeBlockBox.Enabled = true;
            codeBlockBox.Text = postProcessorSettings.ToolSeqEvents.GetCodeBlock(machine, toolName);
        }
        else
        {
            codeBlockBox.Enabled = false;
            codeBlockBox.Text = string.Empty;
        }
    }

    private void output_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Created on first use; it is shared with the Exited handlers below, which is why every
        // access locks it.
        if (exportedProcesses == null)
            exportedProcesses = new Dictionary<Process, string>();

        exportButton.Enabled = true;
        if (machineOutput != null && machineOutput.ExportedFilenames != null)
        {
            foreach (string exportedFile in machineOutput.ExportedFilenames)
            {
                var exportProcess = Process.Start("notepad.exe", exportedFile);
                lock (exportedProcesses)
                {
                    exportedProcesses.Add(exportProcess, exportedFile);
                }
                exportProcess.EnableRaisingEvents = true;
                // Each handler sweeps all tracked processes, not only the sender, deleting the
                // file of any that has exited and dropping its entry.
                exportProcess.Exited += (s, eA) =>
                {
                    lock (exportedProcesses)
                    {
                        List<Process> processes = exportedProcesses.Keys.ToList();
                        foreach (Process process in processes)
                        {
                            if (process.HasExited)
                            {
                                File.Delete(exportedProcesses[process]);
                                exportedProcesses.Remove(process);
                            }
                        }
                    }
                };
            }
        }
    }

    private void LoadDefaultCodeBlock(object sender, EventArgs e)
    {
        if (eventComboBox.SelectedItem == null)
        {
            return;
        }
        string toolName = eventComboBox.SelectedItem.ToString().Replace("Tool", string.Empty);
        // Enum.Parse throws if the stripped name matches no PPExportEvents member.
        PPExportEvents tool = ((PPExportEvents)Enum.Parse(typeof(PPExportEvents), toolName));
        codeBlockBox.Text = PPToolSequenceEvents.GetDefaultCodeBlock(tool);
    }

    private void SanitizeFileName(object sender, EventArgs e)
    {
        TextBox txtBox = sender as TextBox;
        // Keeps word characters, dots, @ and hyphens, so "a b#1.txt" becomes "ab1.txt".
        txtBox.Text = Regex.Replace(txtBox.Text, @"[^\w\.@-]", string.Empty).Replace(' ', '_');
    }

    private void FilterKeyPress(object sender, KeyPressEventArgs e)
    {
        if (!char.IsControl(e.KeyChar))
        {
            if (e.KeyChar == ' ')
            {
                e.KeyChar = '_';
            }
            else
            {
                // Only ASCII letters and digits pass; anything else is swallowed, while control
                // keys such as backspace are left alone.
                if (!Regex.IsMatch(e.KeyChar.ToString(), @"[a-zA-Z0-9]"))
                {
                    e.Handled = true;
                }
            }
            // Accepted characters are uppercased, so 'a' enters as 'A'.
            e.KeyChar = char.ToUpper(e.KeyChar);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        // The export worker's output object is disposed and cleared whether or not disposing is
        // true.
        if (machineOutput != null)
        {
            machineOutput.Dispose();
            machineOutput = null;
        }
        base.Dispose(disposing);
    }
}
