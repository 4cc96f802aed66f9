using System.IO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Scripting.Hosting;
using MessageBoxEx = ArtMessageBox.MessageBoxEx;

/// <summary>
/// Runs Python macros in one engine and one scope shared by all calls. Variables defined by one
/// script stay visible to every later script run through this host.
/// </summary>
public sealed class PythonScriptHost {

    private bool initialized;

    private ScriptEngine engine;
    private ScriptScope scope;
    private ArtDataSet.ArtTSDataBase dataBase;

    public PythonScriptHost(ArtDataSet.ArtTSDataBase dataBase) {
        this.dataBase = dataBase;
        // The database goes into a static field on MacroHelpers so scripts can reach it.
        // Constructing another host replaces it for every host.
        ToolShop.MacroHelpers.m_pDatSet = this.dataBase;
    }

    /// <summary>
    /// The engine and scope are built on the first evaluation, not in the constructor.
    /// </summary>
    private void EnsureInitialized() {
        if (initialized) {
            return;
        }
        lock (StringResources.GetString(1984276990)) {
            if (initialized) {
                return;
            }
            initialized = true;
            // Create the Python engine.
            engine = IronPython.Hosting.Python.CreateEngine();
            // Get the current search paths.
            ICollection<string> searchPaths = engine.GetSearchPaths();
            // Add the folder for scripts.
            searchPaths.Add(SettingsData.Globals.ToolShopDir);
            // Set the new search paths.
            engine.SetSearchPaths(searchPaths);
            scope = engine.CreateScope();
            var runtime = engine.Runtime;
            // These assemblies are loaded into the runtime so that scripts can import their
            // namespaces.
            runtime.LoadAssembly(typeof(string).Assembly); // mscorlib
            runtime.LoadAssembly(typeof(System.Math).Assembly);
            runtime.LoadAssembly(typeof(ArtDataSet.Entity).Assembly); // ArtDataSet
            runtime.LoadAssembly(typeof(ToolShop.MacroHelpers).Assembly); // ToolShop
            try {
                // The preamble is built from the types' current names, so renaming a namespace
                // needs no matching script text.
                var source = engine.CreateScriptSourceFromString(StringResources.GetString(1984276959) + typeof(System.Math).FullName + StringResources.GetString(1984276931) + typeof(ToolShop.MacroHelpers).FullName + StringResources.GetString(1984276931) + typeof(ArtDataSet.Entity).Assembly.GetName().Name + StringResources.GetString(1984276923), Microsoft.Scripting.SourceCodeKind.Statements);
                source.Execute(scope);
            } catch { }
        }
    }

    public object EvaluateScript(string code) {
        EnsureInitialized();
        try {
            // Create script source with given source code
            var source = engine.CreateScriptSourceFromString(code, Microsoft.Scripting.SourceCodeKind.File);
            // Run the script. The script scope will get populated
            source.Execute(scope);
            // The result is read from one fixed variable name in the shared scope. If a script
            // does not assign it, a value left by an earlier script is returned. If no script has
            // ever set it, the result is null.
            if (scope.ContainsVariable(StringResources.GetString(1984276904))) {
                object result = scope.GetVariable(StringResources.GetString(1984276904));
                return result;
            }
            return null;
        } catch (System.Exception ex) {
            ExceptionOperations operations = engine.GetService<ExceptionOperations>(); // Gets the operations object that produces error messages
            var message = operations.FormatException(ex); // Converts .Net exception to the friendly Python error message
            MessageBoxEx.Show(message, StringResources.GetString(1984276891), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
        }
    }

    public object EvaluateScriptFile(string path) {
        EnsureInitialized();
        try {
            // Create script source from the given file
            var source = engine.CreateScriptSourceFromFile(path, System.Text.Encoding.Default, Microsoft.Scripting.SourceCodeKind.Statements);
            // Run the script. The script scope will get populated
            source.Execute(scope);
            if (scope.ContainsVariable(StringResources.GetString(1984276904))) {
                object result = scope.GetVariable(StringResources.GetString(1984276904));
                return result;
            }
            return null;
        } catch (System.Exception ex) {
            ExceptionOperations operations = engine.GetService<ExceptionOperations>(); // Gets the operations object that produces error messages
            var message = operations.FormatException(ex); // Converts .Net exception to the friendly Python error message
            MessageBoxEx.Show(message, StringResources.GetString(1984276891), MessageBoxButtons.OK, MessageBoxIcon.Error);
            return null;
        }
    }

    /// <summary>
    /// Reads only the leading comment lines of a macro file as key/value pairs, without running the
    /// script.
    /// </summary>
    public static IEnumerable<KeyValuePair<string, string>> ReadStartComments(string path) {
        return CaldaRen.XmlSerialization.GetStartComments(path, StringResources.GetString(1984277106), string.Empty);
    }
}
