/*
 * Loads plug-in assemblies from file paths and turns them into live form instances keyed by name.
 * LoadAssembly collects assemblies one at a time into a private list and shows an error box when a
 * load fails. LOADLIBRARY then walks either a list passed in or that collected list. For each
 * public class whose direct base class is Form, it creates one instance with the parameterless
 * constructor. The result is an OrderedDictionary whose first entry, "SYSTEM", is the framework
 * window given to the constructor, followed by one form per upper-cased assembly title. Most
 * creation errors show a message and are rethrown, which stops the whole load.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using CaldaRen;
using ArtManagedLibrary;
using SettingsData;

namespace ToolShop
{
    /// <summary>
    /// A component holding the assemblies collected by LoadAssembly between calls, so it can also
    /// be placed in a designer container.
    /// </summary>
    public class AssemblyLoader : System.ComponentModel.Component
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stored under the "SYSTEM" key by LOADLIBRARY; it stays null when the object is built
        /// through the container constructor.
        /// </summary>
        public System.Windows.Forms.Form parentWindow;
        /// <summary>
        /// Null until the first successful LoadAssembly; LOADLIBRARY reads it only when called with
        /// a null argument.
        /// </summary>
        private ArrayList assemblyList;

        /// <summary>
        /// Disposes only the designer container; the collected assemblies and the forms returned by
        /// LOADLIBRARY are left alone.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// The window passed here becomes the "SYSTEM" entry of every dictionary LOADLIBRARY
        /// returns.
        /// </summary>
        public AssemblyLoader(System.Windows.Forms.Form frameworkWindow)
        {
            InitializeComponent();
            parentWindow = frameworkWindow;
        }

        /// <summary>
        /// On this path parentWindow is never set, so "SYSTEM" maps to a null value in
        /// LOADLIBRARY's result.
        /// </summary>
        public AssemblyLoader(System.ComponentModel.IContainer container)
        {
            // Required for Windows.Forms Class Composition Designer support
            container.Add(this);
            InitializeComponent();
        }

        /// <summary>
        /// Returns true once the assembly is in the list. It returns false after an error box for a
        /// missing file, a security failure, a load failure or a bad image. A null path shows a box
        /// and rethrows. Loading the same path twice puts the assembly in the list twice, so
        /// LOADLIBRARY runs its form constructors twice and disposes the second copy.
        /// </summary>
        public bool LoadAssembly(string userAssembly)
        {
            try
            {
                // LoadFile needs an absolute path. Assemblies are only collected here, and
                // instances are created later by LOADLIBRARY.
                Assembly assemblyToLoad = Assembly.LoadFile(userAssembly);
                if (assemblyToLoad != null)
                {
                    // Created lazily, so before any successful load LOADLIBRARY(null) returns only
                    // the "SYSTEM" entry.
                    if (assemblyList == null) assemblyList = new ArrayList();
                    if (assemblyList != null)
                    {
                        assemblyList.Add(assemblyToLoad);
                    }
                }
            }
            catch (ArgumentNullException)
            {
                System.Windows.Forms.MessageBox.Show("Cannot load assembly \"" + userAssembly +
                    "\". (ArgumentNullException)",
                   "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw;
            }
            catch (System.IO.FileNotFoundException)
            {
                System.Windows.Forms.MessageBox.Show("Cannot load assembly \"" + userAssembly +
                    "\". File not found.",
                   "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (System.Security.SecurityException e)
            {
                // For security failures the full exception text is shown instead of the path.
                System.Windows.Forms.MessageBox.Show(e.ToString(),
                   "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (System.IO.FileLoadException)
            {
                System.Windows.Forms.MessageBox.Show("Cannot load assembly \"" + userAssembly +
                    "\". (FileLoadException)",
                   "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            catch (BadImageFormatException e)
            {
                System.Windows.Forms.MessageBox.Show("Cannot load assembly \"" + userAssembly +
                    "\". (BadImageFormatException)" + Environment.NewLine + e.Message +
                    Environment.NewLine + Environment.NewLine + "Please reinstall ToolShop software.",
                   "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A non-null argument wins over the collected list, even when it is empty. Example:
        /// LOADLIBRARY(new ArrayList()) returns only {"SYSTEM"}, while LOADLIBRARY(null) after two
        /// successful LoadAssembly calls walks those two assemblies.
        /// </summary>
        public OrderedDictionary LOADLIBRARY(ArrayList assemblies)
        {
            ArrayList assembliesToInstantiate = null;
            OrderedDictionary instances = new OrderedDictionary();
            // Added first, so index 0 of the result is always the framework window, and plug-in
            // forms follow in the order they were created.
            instances.Add("SYSTEM", parentWindow);

            if (assemblies != null)
            {
                if (assemblies.Count > 0) assembliesToInstantiate = assemblies;
            }
            else if (assemblyList != null && assemblyList.Count > 0) assembliesToInstantiate = assemblyList;
            if (assembliesToInstantiate != null)
            {
                // Each element must be an Assembly; any other object in the list makes the foreach
                // cast throw InvalidCastException.
                foreach(Assembly assemblyToInstantiate in assembliesToInstantiate)
                {
                    string applicationName = "";
                    // Only the first AssemblyTitleAttribute counts, and the key is its upper-cased
                    // form: a title "Mill" gives the key "MILL".
                    object[] customAttribs = assemblyToInstantiate.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                    if (customAttribs.Length > 0 && ((AssemblyTitleAttribute)customAttribs[0]).Title.Length > 0)
                    {
                        applicationName = ((AssemblyTitleAttribute)customAttribs[0]).Title;
                    }
                    else
                    {
                        // Loading continues after this message with an empty title, so these forms
                        // are keyed by "". A second form keyed this way is skipped.
                        System.Windows.Forms.MessageBox.Show("No AssemblyTitle attribute was found. (" +
                            assemblyToInstantiate.Location + ")", "ToolShop", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    Type[] assemblyType;
                    try
                    {
                        assemblyType = assemblyToInstantiate.GetTypes();
                    }
                    catch (System.Reflection.ReflectionTypeLoadException e)
                    {
                        // Each loader exception is shown under the assembly title, then the
                        // exception is rethrown, ending the whole call.
                        foreach(Exception loaderException in e.LoaderExceptions)
                        {
                            MessageBox.Show(loaderException.Message + Environment.NewLine + loaderException.GetType().FullName,
                                            applicationName);
                        }
                        throw;
                    }
                    // A null argument array makes Activator use the public parameterless
                    // constructor. A form without one throws MissingMethodException, which the
                    // MemberAccessException handler below reports and rethrows, since it derives
                    // from that type.
                    object[] typeConstructorParameters = null;
                    foreach(Type type in assemblyType)
                    {
                        object typeInstance = null;
                        Type systemWindowForm = typeof(System.Windows.Forms.Form);
                        // Only classes whose immediate base is Form qualify, compared by full type
                        // name. A class derived from another Form subclass is skipped, and so is a
                        // non-public one.
                        if (type.IsClass && type.IsPublic && type.BaseType.FullName == systemWindowForm.FullName)
                        {
                            if (!type.Name.StartsWith("Dyn"))
                            {
                                //Check the name of the type. If its "Dyn..." then it is dynamid DLL. Do not even try to load these
                                try
                                {
                                    typeInstance = Activator.CreateInstance(type, typeConstructorParameters);
                                }
                                catch (ArgumentNullException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (ArgumentException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (NotSupportedException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (System.Reflection.TargetInvocationException tie)
                                {
                                    // Constructor failures arrive wrapped here. For a COM or
                                    // bad-image inner exception, the inner message is shown. An
                                    // assembly titled SYSARTCAD, in any letter case, then moves on
                                    // to its next type, while any other assembly rethrows. Every
                                    // other inner exception gets the generic message and is
                                    // rethrown.
                                    if (tie.InnerException != null)
                                    {
                                        if (typeof(System.Runtime.InteropServices.COMException).IsInstanceOfType(tie.InnerException) ||
                                            typeof(System.BadImageFormatException).IsInstanceOfType(tie.InnerException))
                                        {
                                            System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString() + Environment.NewLine + Environment.NewLine + tie.InnerException.Message,
                                                "ToolShop");
                                            if (applicationName.ToUpper() == "SYSARTCAD") continue;
                                            throw;
                                        }
                                    }
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (System.MethodAccessException)
                                {
                                    // This handler must stay ahead of the MemberAccessException
                                    // one: MethodAccessException derives from it, and C# rejects a
                                    // base-class catch placed before a derived one.
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (System.MemberAccessException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (System.Runtime.InteropServices.InvalidComObjectException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (System.Runtime.InteropServices.COMException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }
                                catch (TypeLoadException)
                                {
                                    System.Windows.Forms.MessageBox.Show("Could not create instance of type " + type.ToString(), "ToolShop");
                                    throw;
                                }

                                if (typeInstance != null)
                                {
                                    if (instances == null) instances = new OrderedDictionary();
                                    // A form whose key is already present is disposed and skipped.
                                    // That happens when two forms share one assembly, when two
                                    // assemblies share a title, or when a title upper-cases to
                                    // "SYSTEM".
                                    if (instances != null)
                                    {
                                        // Keys compare after upper-casing: assemblies titled
                                        // "Mill" and "mill" both map to "MILL". The second form's
                                        // constructor has already run by the time it is disposed.
                                        if (!instances.Contains(applicationName.ToUpper())) instances.Add(applicationName.ToUpper(), typeInstance);
                                        else ((System.Windows.Forms.Form)typeInstance).Dispose();
                                    }
                                }

                            }
                        }
                    }
                }
            }
            // Holds at least the "SYSTEM" entry, even when nothing was loaded.
            return instances;
        }
    }
}
