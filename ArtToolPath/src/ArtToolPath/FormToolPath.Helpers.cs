/*
 * Helpers for the tool path form. The busy and progress helpers report to the MDI parent by
 * invoking stored MethodInfo objects: BusyStateMethod takes a bool, HostGetMethodTwelve takes a
 * status string, and HostGetMethodEleven takes the progress percentage. Cancellation is marshalled
 * onto the form's thread before the worker is asked to stop. The nested sealed classes hold state
 * for event handlers, per-entity callbacks and list predicates through their fields, so each field
 * must be set before the method is used.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms.VisualStyles;
using System.Xml.Schema;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using ArtGeometry;
using ArtDataSet;
using SettingsData;
using ArtDisplay;
using ArtMathLibrary;
using ArtControlLibrary;
using CaldaRen;
using DataTools;
using ArtToolPath.Properties;

namespace ArtToolPath
{
    public partial class FormToolPath : Form
    {
        /// <summary>
        /// The is test yields false for null and true for a ClosedShape or any subclass of it.
        /// </summary>
        private static bool IsClosedShape(Entity e)
        {
            return e is ClosedShape;
        }

        private static bool IsClosedShapeAlt(Entity e)
        {
            return e is ClosedShape;
        }

        /// <summary>
        /// The reflected call targets MdiParent, so a form with no MDI parent makes the
        /// instance-method Invoke fail at run time.
        /// </summary>
        void SendStatusText()
        {
            object [] arguments;
            arguments = new object[] { Resources.IDS_OPERATION_PROCESSING };
            this.HostGetMethodTwelve.Invoke(this.MdiParent, arguments);
        }

        /// <summary>
        /// Control.Invoke runs CancelWorker on the form's thread, and the one-element array
        /// supplies the single null argument that Action&lt;object&gt; needs.
        /// </summary>
        void OnCancelClicked(object sender, EventArgs e)
        {
            object [] arguments;
            arguments = new object[1];
            this.Invoke(new Action<object>(this.CancelWorker), arguments);
        }

        void CancelWorker(object state)
        {
            this.worker.CancelAsync();
        }

        /// <summary>
        /// Returns the ThreadMill's sequence itself, with no filtering or copy, so a null
        /// collection is passed through as null.
        /// </summary>
        private static IEnumerable<int> SelectPrefillIndices(ThreadMill tm)
        {
            return tm.PrefillToolpathIndicies;
        }

        private static IEnumerable<int> SelectPrefillIndicesAlt(ThreadMill tm)
        {
            return tm.PrefillToolpathIndicies;
        }

        /// <summary>
        /// The busy flag is raised before the processing text is shown, and EndBusy later reverses
        /// both steps with false and an empty string. Every BeginBusy should be paired with an
        /// EndBusy, or the host stays in the busy state.
        /// </summary>
        void BeginBusy()
        {
            object [] arguments;
            MethodInfo objBusyMethodInfo;
            arguments = new object[] { true };
            objBusyMethodInfo = this.BusyStateMethod;
            objBusyMethodInfo.Invoke(this.MdiParent, arguments);
            MethodInfo objMethodInfo;
            arguments = new object[] { Resources.IDS_OPERATION_PROCESSING };
            objMethodInfo = this.HostGetMethodTwelve;
            objMethodInfo.Invoke(this.MdiParent, arguments);
        }

        void EndBusy()
        {
            object [] arguments;
            MethodInfo objBusyMethodInfo;
            arguments = new object[] { false };
            objBusyMethodInfo = this.BusyStateMethod;
            objBusyMethodInfo.Invoke(this.MdiParent, arguments);
            MethodInfo objMethodInfo;
            arguments = new object[] { string.Empty };
            objMethodInfo = this.HostGetMethodTwelve;
            objMethodInfo.Invoke(this.MdiParent, arguments);
        }

        private static IEnumerable<int> SelectPrefillIndicesThird(ThreadMill tm)
        {
            return tm.PrefillToolpathIndicies;
        }

        /// <summary>
        /// Uses the same true flag and processing text as BeginBusy, and is undone by
        /// EndDiamondCutBusy.
        /// </summary>
        void BeginDiamondCutBusy()
        {
            object [] arguments;
            MethodInfo objBusyMethodInfo;
            arguments = new object[] { true };
            objBusyMethodInfo = this.BusyStateMethod;
            objBusyMethodInfo.Invoke(this.MdiParent, arguments);
            MethodInfo objMethodInfo;
            arguments = new object[] { Resources.IDS_OPERATION_PROCESSING };
            objMethodInfo = this.HostGetMethodTwelve;
            objMethodInfo.Invoke(this.MdiParent, arguments);
        }

        void EndDiamondCutBusy()
        {
            object [] arguments;
            MethodInfo objBusyMethodInfo;
            arguments = new object[] { false };
            objBusyMethodInfo = this.BusyStateMethod;
            objBusyMethodInfo.Invoke(this.MdiParent, arguments);
            MethodInfo objMethodInfo;
            arguments = new object[] { string.Empty };
            objMethodInfo = this.HostGetMethodTwelve;
            objMethodInfo.Invoke(this.MdiParent, arguments);
        }

        /// <summary>
        /// ApplyBridgeLength matches the EventHandler signature and caps the bridge length at
        /// TargetLength from above only. For example, with TargetLength 8 a length of 10 is written
        /// back as 8, while 6 or exactly 8 is left untouched.
        /// </summary>
        private sealed class BridgeEditContext
        {
            public double TargetLength;
            public DynAddBridgeForm BridgeForm;

            public void ApplyBridgeLength(object sender, EventArgs e)
            {
                double length = this.BridgeForm.Bridge.Length;
                if (length > this.TargetLength)
                {
                    length = this.TargetLength;
                    this.BridgeForm.Bridge.Length = length;
                }
            }
        }

        /// <summary>
        /// ReportEntityProgress processes the entity's lead-ins first and only then bumps the
        /// count, so the first entity reports 1 and the last reports totalCount. The message joins
        /// resource strings around the two numbers, for example 3 and 10. Nothing stops
        /// currentCount from passing totalCount.
        /// </summary>
        private sealed class LeadinResetJob
        {
            public IProgressReporter progressReporter;
            public int totalCount;
            public int currentCount;
            public FormToolPath Owner;
            public LeadinResetDirs resetDirs;

            public void ReportEntityProgress(global::ArtDataSet.Entity entity)
            {
                this.Owner.ProcessEntityLeadins(entity, this.resetDirs);
                this.currentCount++;
                this.progressReporter.SetProgress(this.currentCount);
                string [] objarrsetprogText;
                objarrsetprogText = new string[] { Resources.IDS_CLEARING_SEGMENT_SETTINGS, this.currentCount.ToString(), Resources.IDS_DIVIDER, this.totalCount.ToString(), Resources.IDS_DOT_INFO };
                this.progressReporter.SetProgressText(string.Concat(objarrsetprogText));
            }
        }

        /// <summary>
        /// Forwards only the percentage from the stored event args, never the UserState.
        /// </summary>
        private sealed class PercentageReporter
        {
            public FormToolPath Owner;
            public ProgressChangedEventArgs Args;

            public void ReportPercentage()
            {
                object [] arguments;
                MethodInfo objMethodInfo;
                arguments = new object[] { this.Args.ProgressPercentage };
                objMethodInfo = this.Owner.HostGetMethodEleven;
                objMethodInfo.Invoke(this.Owner.MdiParent, arguments);
            }
        }

        /// <summary>
        /// The direct cast throws if UserState is some non-string object. A null or empty state
        /// skips the status text, but the percentage is sent in every case.
        /// </summary>
        private sealed class DiamondProgressRelay
        {
            public FormToolPath Owner;
            public ProgressChangedEventArgs Args;

            public void ReportStatusAndPercentage()
            {
                string myUserState = (string) this.Args.UserState;
                if ((myUserState != null) && (myUserState.Length > 0))
                {
                    object [] setStatusTextArgumentCount;
                    MethodInfo mySetStatusText = this.Owner.HostGetMethodTwelve;
                    setStatusTextArgumentCount = new object[] { Resources.IDS_APPLYING_TEMPLATE_PAREN + myUserState };
                    mySetStatusText.Invoke(this.Owner.MdiParent, setStatusTextArgumentCount);
                }
                object [] setProgressBarArguments;
                MethodInfo mySetProgressBarValue = this.Owner.HostGetMethodEleven;
                setProgressBarArguments = new object[] { this.Args.ProgressPercentage };
                mySetProgressBarValue.Invoke(this.Owner.MdiParent, setProgressBarArguments);
            }
        }

        /// <summary>
        /// Follows the same steps as DiamondProgressRelay with a different status prefix, so the
        /// same cast and empty-state rules apply.
        /// </summary>
        private sealed class EngravingProgressRelay
        {
            public FormToolPath Owner;
            public ProgressChangedEventArgs Args;

            public void ReportStatusAndPercentage()
            {
                object[] setStatusTextArguments;
                var myUserState = (string)this.Args.UserState;
                if ((myUserState != null) && myUserState.Length > 0)
                {
                    setStatusTextArguments = new object[] { Resources.IDS_CLEARING_SEGMENT_SETTINGS_PAREN + myUserState };
                    this.Owner.HostGetMethodTwelve.Invoke(this.Owner.MdiParent, setStatusTextArguments);
                }
                object[] setProgressBarArguments = new object[] { this.Args.ProgressPercentage };
                this.Owner.HostGetMethodEleven.Invoke(this.Owner.MdiParent, setProgressBarArguments);
            }
        }

        private sealed class TemplateApplyContext
        {
            public string templateName;

            /// <summary>
            /// Uses ordinal == comparison, so the match is case-sensitive, and a null templateName
            /// matches only items whose Name is null.
            /// </summary>
            public bool MatchesTemplateName(TemplateMapItem t)
            {
                return t.Name == this.templateName;
            }
        }

        private sealed class ClosedIndexMapper
        {
            public int Value;

            /// <summary>
            /// Returns Value minus the argument, for example Value 10 and argument 3 gives 7. The
            /// result is negative when the argument is larger.
            /// </summary>
            public int Difference(int value)
            {
                return (this.Value - value);
            }
        }

        private sealed class TemplateCategoryFilter
        {
            public TemplateCategory Category;
            public string Name;

            /// <summary>
            /// Items that carry any name, even an empty one, are rejected before the category is
            /// checked.
            /// </summary>
            public bool MatchesCategoryWithoutName(TemplateMapItem t)
            {
                if (t.Name != null)
                    return false;
                return t.Category == this.Category;
            }

            /// <summary>
            /// Both names are trimmed, so " Drill " matches "Drill", and null matches only null,
            /// since whitespace trims to empty rather than null. A filter Category of Unknown
            /// accepts items of any category.
            /// </summary>
            public bool MatchesNameAndCategory(TemplateMapItem t)
            {
                string itemName = t.Name == null
                    ? null
                    : t.Name.Trim();
                string filterName = this.Name == null
                    ? null
                    : this.Name.Trim();
                return itemName == filterName && (this.Category == TemplateCategory.Unknown || t.Category == this.Category);
            }
        }

        private sealed class OpenIndexMapper
        {
            public int Value;

            /// <summary>
            /// Uses the same arithmetic as ClosedIndexMapper.Difference, so Value 5 and argument 8
            /// gives -3.
            /// </summary>
            public int Difference(int value)
            {
                return (this.Value - value);
            }
        }
    }
}
