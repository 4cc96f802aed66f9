using System;
using System.Collections.Generic;
using System.Reflection;
using ArtDataSet;
using ArtGeometry;
using SettingsData;
using SettingsData.Toolpathing;
using ToolShop;

namespace ToolShop.Tests
{
    /// <summary>
    /// The toolpath module as the host makes it: FormToolPath from its parameterless constructor,
    /// given the host's drawing and main window, next to the VIEW module. Its Load is not run: it
    /// binds the host's methods by hidden names, which do not resolve, so the view it would fetch
    /// through them is handed over here.
    /// </summary>
    public sealed class ToolPathBench : IDisposable
    {
        public readonly Host Host;
        public readonly ArtToolPath.FormToolPath Form;

        public ToolPathBench()
        {
            Host = new Host("ArtDisplay.dll");
            Form = new ArtToolPath.FormToolPath();
            Form.SetDataBase(Host.Database);
            Form.MdiParent = Host.Form;
            typeof(ArtToolPath.FormToolPath).GetField("DisplayForm", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(Form, Host.Form.GetModuleWindow("VIEW"));
        }

        /// <summary>
        /// Gives the module the two host methods its menu commands call, as its Load would bind
        /// them if their names (hidden) resolved: activating the module's button (the host's
        /// ActivateModule) and passing a command on (the host's Execute).
        /// </summary>
        public void BindHostMethods()
        {
            SetField("ActivateFormButton", typeof(FormMain).GetMethod("ActivateModule"));
            SetField("HostGetMethodFive", typeof(FormMain).GetMethod("Execute"));
        }

        internal void SetField(string name, object value)
        {
            typeof(ArtToolPath.FormToolPath).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(Form, value);
        }

        /// <summary>
        /// Calls one of the module's private event handlers, as its button or menu item would.
        /// </summary>
        public void Click(string handler)
        {
            try
            {
                typeof(ArtToolPath.FormToolPath).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(Form, new object[] { null, EventArgs.Empty });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        public ArtTSDataBase Db
        {
            get { return Host.Database; }
        }

        public static List<DSegment2D> Circle(double x, double y, double radius)
        {
            return new List<DSegment2D> {
                new DArc2D(new DPoint2D(x, y), radius, 0, Math.PI),
                new DArc2D(new DPoint2D(x, y), radius, Math.PI, Math.PI) };
        }

        /// <summary>
        /// A closed shape with the holes given, on the current sheet, in the drawing and selected.
        /// </summary>
        public ClosedShape Shape(List<DSegment2D> segments, params List<DSegment2D>[] holes)
        {
            ClosedShape shape = new ClosedShape(segments);
            shape.Layer = "0";
            Db.Add(shape);
            Db.SetSheetNumber(shape, Globals.WorkSheet);
            foreach (List<DSegment2D> hole in holes)
            {
                ClosedShape inner = new ClosedShape(hole);
                inner.Layer = "0";
                Db.Add(inner);
                Db.AddChildElement(shape, inner);
            }
            Db.SelectItem(shape);
            return shape;
        }

        /// <summary>
        /// A tool of a generated type with the named parameters set to the values given, in pairs;
        /// a null value leaves a marker parameter (one whose presence is what counts) unset.
        /// </summary>
        public static object Tool(params object[] parametersAndValues)
        {
            List<ToolParameter> parameters = new List<ToolParameter> { ToolParameter.ToolNumber, ToolParameter.XYFeedRate, ToolParameter.ZFeedRate };
            for (int i = 0; i < parametersAndValues.Length; i += 2)
                parameters.Add((ToolParameter)parametersAndValues[i]);
            Type type = ToolTypeBuilder.GenerateToolType(parameters, 1);
            object tool = Activator.CreateInstance(type);
            for (int i = 0; i < parametersAndValues.Length; i += 2)
                if (parametersAndValues[i + 1] != null)
                    type.GetProperty(((ToolParameter)parametersAndValues[i]).Name).SetValue(tool, parametersAndValues[i + 1]);
            return tool;
        }

        public static ToolpathingStrategy Strategy(object tool)
        {
            ToolpathingStrategy strategy = new ToolpathingStrategy();
            strategy.MainTool = tool;
            return strategy;
        }

        /// <summary>
        /// Runs a command through the module's Execute, as the host hands typed commands on.
        /// </summary>
        public object Execute(string command)
        {
            return Form.Execute(command);
        }

        public void Dispose()
        {
            Form.Dispose();
            Host.Dispose();
        }
    }
}
