/*
 * Exposes the ATP options (the enable flag, toolpath, group, nest, cut order, start-point moves
 * and NC output) as static properties that read and write DalveRen.Properties.Settings.Default
 * directly. It also fetches the list of nesting template names from the "NESTING" module form by
 * reflection. The module and its GetNestingTemplates method are each looked up once and cached,
 * and ReadNestingSettings uses both cached values to call that method.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Principal;
using System.Reflection;
using System.Windows.Forms;
using DataTools;
using ArtManagedLibrary;
using System.Runtime.CompilerServices;
using ArtGeometry;

namespace SettingsData
{
	public static class Globals_ATP
	{
		#region enable ATP module
		
		/// <summary>
		/// Each setter only assigns to Settings.Default, and nothing in this class calls Save, so
		/// persisting the value is left to the caller.
		/// </summary>
		[Bindable(false), Category("User"), Description("Enable ATP")]
		public static bool EnableATP
		{
			get { return DalveRen.Properties.Settings.Default.EnableATP; }
			set { DalveRen.Properties.Settings.Default.EnableATP = value; }
		}
		#endregion

		#region toolpath
		[Bindable(false), Category("User"), Description("Toolpath")]
		public static bool Toolpath
		{
			get { return DalveRen.Properties.Settings.Default.Toolpath; }
			set { DalveRen.Properties.Settings.Default.Toolpath = value; }
		}
		[Bindable(false), Category("User"), Description("Group")]
		public static bool Group
		{
			get { return DalveRen.Properties.Settings.Default.Group; }
			set { DalveRen.Properties.Settings.Default.Group = value; }
		}
		#endregion

		#region nest
		[Bindable(false), Category("User"), Description("Nest")]
		public static bool Nest
		{
			get { return DalveRen.Properties.Settings.Default.Nest; }
			set { DalveRen.Properties.Settings.Default.Nest = value; }
		}

		/// <summary>
		/// Only a non-null result is kept, so while Globals.ModuleForm returns null the lookup
		/// repeats on every access.
		/// </summary>
		private static object nestingModule = null;

		private static object NestingModule
		{
			get
			{
				// look for module if not cached
				if (nestingModule == null)
				{
					nestingModule = Globals.ModuleForm("NESTING");
				}
				return nestingModule;
			}
		}

		/// <summary>
		/// Cached method handle; stays null until the module exists and exposes a matching public
		/// instance method.
		/// </summary>
		private static MethodInfo _GetNestingTemplates = null;
		private static MethodInfo GetNestingTemplates
		{
			get
			{
				// look for method if not cached
				if (_GetNestingTemplates == null)
				{
					try
					{
						if (NestingModule != null)
						{
							Type NestingFormType = NestingModule.GetType();
							// The binding flags limit the search to public instance methods of the
							// module's runtime type.
							_GetNestingTemplates = NestingFormType.GetMethod(
								"GetNestingTemplates",
								BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance);
							// The exception raised here is caught by the empty catch below, so the
							// getter returns null and the next access searches again.
							if (_GetNestingTemplates == null)
							{
								throw new System.NotImplementedException("GetNestingTemplates function not implemented. Check obfuscation settings.");
							}
						}
					}
					catch { }
				}
				return _GetNestingTemplates;
			}
		}

		public static List<string> ReadNestingSettings()
		{
			List<string> templates = new List<string>();

			// If the module or method cannot be found, the result is an empty list with no entries
			// at all, not even the blank one.
			if (GetNestingTemplates != null)
			{
				// The method is invoked with no arguments and its result is cast to List<string>;
				// this call is outside any try, so a failure here reaches the caller.
				templates = (List<string>)GetNestingTemplates.Invoke(NestingModule, null);
				// A blank entry is added last, e.g. templates "A", "B" become "A", "B", "".
				templates.Add(string.Empty);
			}

			return templates;
		}

		/// <summary>
		/// Stored as plain text and not checked against ReadNestingSettings, so it may name a
		/// template that no longer exists.
		/// </summary>
		[Bindable(false), Category("User"), Description("Nesting template")]
		public static string NestingTemplate
		{
			get { return DalveRen.Properties.Settings.Default.NestingTemplate; }
			set { DalveRen.Properties.Settings.Default.NestingTemplate = value; }
		}

		#endregion

		#region Cut Order
		[Bindable(false), Category("User"), Description("Cut Order")]
		public static bool CutOrder
		{
			get { return DalveRen.Properties.Settings.Default.CutOrder; }
			set { DalveRen.Properties.Settings.Default.CutOrder = value; }
		}

		/// <summary>
		/// Modes are free strings here; nothing in this class restricts their values.
		/// </summary>
		[Bindable(false), Category("User"), Description("Cut Order Mode")]
		public static string CutOrderMode
		{
			get { return DalveRen.Properties.Settings.Default.CutOrderMode; }
			set { DalveRen.Properties.Settings.Default.CutOrderMode = value; }
		}
        #endregion

        #region Move Startpoints
        [Bindable(false), Category("User"), Description("Move Startpoints")]
        public static bool MoveStartPoints
        {
            get { return DalveRen.Properties.Settings.Default.MoveStartPoints; }
            set { DalveRen.Properties.Settings.Default.MoveStartPoints = value; }
        }

        [Bindable(false), Category("User"), Description("Move Startpoints Mode")]
        public static string MoveStartPointsMode
        {
            get { return DalveRen.Properties.Settings.Default.MoveStartPointsMode; }
            set { DalveRen.Properties.Settings.Default.MoveStartPointsMode = value; }
        }
        #endregion

        #region Output NC
        /// <summary>
        /// Same pass-through pattern as the other switches.
        /// </summary>
        [Bindable(false), Category("User"), Description("Output NC")]
        public static bool OutputNC
        {
            get { return DalveRen.Properties.Settings.Default.OutputNC; }
            set { DalveRen.Properties.Settings.Default.OutputNC = value; }
        }
        #endregion
    }
}
