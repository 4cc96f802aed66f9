/*
 * Covers form-close cleanup, a startup dongle check that can block on a modal wait dialog, sort
 * keys for ribbon parts, and small helper objects that update the status bar and match panels or
 * tool strips by name. Each helper holds an Owner or match value in public fields, which a caller
 * sets before invoking the helper's single method.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using Qios.DevSuite.Components;
using Qios.DevSuite.Components.Ribbon;
using ArtDataSet;
using ArtManagedLibrary;
using SettingsData;
using ArtMessageBox;
using ArtTouch;

namespace ToolShop
{
	public partial class FormMain : QRibbonForm, IToolShop, IMessageFilter
	{
		private void FormMain_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Unregisters the form as a message filter so messages are no longer routed to it
			// after closing.
			Application.RemoveMessageFilter(this);
		}

		private void CheckDongleOnStartup()
		{
			var isDonglePresent = CheckIfDonglePresent(false);
			// Only a null result opens the wait dialog; any non-null result lets startup continue
			// without it.
			if (isDonglePresent == null)
			{
				var form = new DongleWaitForm(this);
				var dr = form.ShowDialog();
				OnDeviceRemovedDisabled = false;
				// Abort ends the application; any other dialog result carries on. Application.Exit
				// returns, so the form is still disposed below.
				if (dr == DialogResult.Abort)
				{
					Application.Exit();
				}
				form.Dispose();
			}
		}

#region QRibbonPage Sort Compare

		private static int GetPageSortIndex(Control part)
		{
			// If we're dealing with a QRibbonPage then return its sort value
			return part is QRibbonPage ? ((QRibbonPage)part).ManualSortIndex : 0;
		}

		private static int GetPartSortIndex(IQPart part)
		{
			return part.ManualSortIndex;
		}

		#endregion
		
		#region Status bar

		private delegate void WorkAction();

		private sealed class ProgressBarVisibilityUpdater
		{
			public FormMain Owner;
			public bool ShowProgress;

			public void ApplyProgressState()
			{
				if (ShowProgress)
				{
					// When status updates are disabled, showing is skipped entirely, while hiding
					// below still restores the mouse coordinates.
					if (!Owner.statusUpdatesEnabled) return;

					Owner.MouseCoordinatesVisibility(false);

					Owner.progressBar.Value = 0;
					Owner.progressBar.Visible = true;
					if (MessageBoxEx.useTouch) DynProgress.ShowProgress(Owner, string.Empty, Owner.progressBar.Minimum, Owner.progressBar.Maximum, Owner.progressBar.Value);
				}
				else
				{
					if (Owner.statusUpdatesEnabled)
					{
						Owner.progressBar.Visible = false;
						Owner.ShowStatusText(string.Empty);
						if (MessageBoxEx.useTouch) DynProgress.HideProgress();
					}
					Owner.MouseCoordinatesVisibility(true);
				}
			}
		}

		private sealed class ProgressBarUpdater
		{
			public FormMain Owner;
			public int Progress;

			public void UpdateProgressBar2()
			{
				// Clamps into range, e.g. with Minimum 0 and Maximum 100, a Progress of 130 gives
				// 100 and -5 gives 0.
				Owner.progressBar.Value = Math.Max(Owner.progressBar.Minimum, Math.Min(Owner.progressBar.Maximum, Progress));
				if (MessageBoxEx.useTouch) DynProgress.UpdateProgress(Owner.progressBar.Value, Owner.statusLabel.Text);
			}
		}

		private sealed class StatusTextUpdater
		{
			public FormMain Owner;
			public string StatusText;

			public void ApplyStatusText()
			{
				Owner.statusLabel.Text = StatusText;
				Owner.statusLabel.Invalidate();
				// Update repaints the invalidated label at once, so the text appears even while
				// the UI thread stays busy.
				Owner.Update();
				if (MessageBoxEx.useTouch) DynProgress.UpdateProgress(Owner.progressBar.Value, StatusText);
			}
		}

		#endregion

		#region Section matching

		private sealed class PanelNameMatcher
		{
			public string PanelTitle;

			public bool MatchesPanel(IQPart part)
			{
				// A part matches on PartName first; only a QRibbonPanel can also match on its
				// Title.
				if (part.PartName == PanelTitle)
					return true;
				if (!(part is QRibbonPanel))
					return false;
				return ((QRibbonPanel)part).Title == PanelTitle;
			}
		}

		private sealed class SectionHolder
		{
			public List<ConfigurationSection> Sections;
		}

		private sealed class ContainerMatchContext
		{
			public SectionHolder SectionsHolder;
			public int SectionIndex;

			public bool MatchesSectionToolStrip(ToolStrip toolStrip)
			{
				if (SectionIndex == -1)
					System.Diagnostics.Debugger.Break();
				return toolStrip.Name == SectionsHolder.Sections[SectionIndex].SectionInformation.Name;
			}
		}

		private sealed class ToolStripSectionMatcher
		{
			public SectionHolder SectionsHolder;
			public ToolStrip ToolStrip;

			public bool MatchesSection(ConfigurationSection section)
			{
				return ToolStrip.Name == section.SectionInformation.Name;
			}
		}

		#endregion
	}
}
