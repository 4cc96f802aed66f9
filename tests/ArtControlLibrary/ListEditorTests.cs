using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ArtControlLibrary;
using SettingsData.Toolpathing;
using Xunit;

namespace ToolShop.Tests
{
    public class ListEditorTests
    {
        static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls. Single throws if no control or more than one has the
            // name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        [Fact]
        public void SortedListGroupsByCategoryAndKeepsVetoedValuesOnDelete()
        {
            using (var form = new Form { ShowInTaskbar = false })
            {
                var list = new SortedListControl();
                list.CategoryName += value => value.StartsWith("Drill") ? "Drills" : "Routers";
                list.DeletingValue += (sender, e) => e.Cancel = e.Value == "Drill 3";
                form.Controls.Add(list);
                form.Show();
                list.AddValue("Drill 3");
                list.AddValue("Router 6");
                list.AddValue("Drill 1");
                // Three values in two categories: Count is 2 while categories are shown.
                Assert.Equal(2, list.Count);
                Assert.True(list.ContainsNode("Drills") && list.ContainsNode("Routers"));

                // Deleting the category deletes its values, except the one vetoed.
                list.SelectNode("Drills");
                Find<Button>(list, "deleteButton").PerformClick();
                Assert.Equal(new[] { "Drill 3", "Router 6" }, list.ItemAndCategoryTable.Keys.OrderBy(k => k));
                Assert.True(list.ContainsNode("Drills"));

                // Without categories the values themselves are listed.
                list.CategoriesButtonVisible = false;
                list.AddValue("Drill 2");
                Assert.Equal(3, list.Count);
                Assert.True(list.ContainsNode("Drill 2"));
            }
        }

        static ToolTypes Types()
        {
            // Tool types are generated into a dynamic assembly, which needs the current folder to
            // exist: the program runs in its own folder.
            System.IO.Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            var plasma = new List<ToolParameter> { new ToolParameter(ToolParameter.ToolName), new ToolParameter(ToolParameter.ToolNumber), new ToolParameter(ToolParameter.CutWidth) };
            var drill = new List<ToolParameter> { new ToolParameter(ToolParameter.ToolName), new ToolParameter(ToolParameter.ToolNumber), new ToolParameter(ToolParameter.Depth) };
            var types = new ToolTypes();
            types.CurrentToolTypes.Add("Plasma", plasma);
            types.CurrentToolTypes.Add("Drill", drill);
            return types;
        }

        [Fact]
        public void ToolTemplatesEditorShowsATypeAndSavesDeletionsOnOkOnly()
        {
            ToolTypes types = Types();
            using (var editor = new ToolTemplate.ToolTemplate(types) { ShowInTaskbar = false })
            {
                editor.Show();
                var tree = Find<TreeView>(editor, "treeViewList");
                // Plasma was added first, yet the tree lists the types in name order.
                Assert.Equal(new[] { "Drill", "Plasma" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));

                // A type is shown as a tool of that type: one property per parameter.
                tree.SelectedNode = tree.Nodes["Plasma"];
                object tool = Find<PropertyGrid>(editor, "propertyGrid").SelectedObject;
                Assert.NotNull(tool);
                Assert.Equal(3, TypeDescriptor.GetProperties(tool).Count);

                Find<Button>(editor, "deleteButton").PerformClick();
                // Cancel throws the deletion away; the check below shows Plasma is still there.
                Find<Button>(editor, "cancelButton").PerformClick();
            }
            Assert.Equal(new[] { "Drill", "Plasma" }, types.CurrentToolTypes.Keys.OrderBy(k => k));

            using (var editor = new ToolTemplate.ToolTemplate(types) { ShowInTaskbar = false })
            {
                editor.Show();
                var tree = Find<TreeView>(editor, "treeViewList");
                tree.SelectedNode = tree.Nodes["Plasma"];
                Find<Button>(editor, "deleteButton").PerformClick();
                Find<Button>(editor, "okButton").PerformClick();
            }
            Assert.Equal(new[] { "Drill" }, types.CurrentToolTypes.Keys);
        }

        [Fact]
        public void ToolTemplatesEditorAddsAToolTypeThroughItsDialogs()
        {
            ToolTypes types = Types();
            int names = 0;
            // Answers the dialogs the add button opens, one per idle turn of their modal loops:
            // tool class, parameter list (its warning about the missing parameters is accepted),
            // then the name (a taken name first, which is refused).
            EventHandler answer = (sender, e) =>
            {
                // The visible forms, last opened first, so the topmost dialog is the one answered.
                // One dialog is answered per idle turn.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Reverse().ToList())
                {
                    if (dialog.GetType().Name == "MessageBoxForm")
                    {
                        dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                        return;
                    }
                    if (dialog is DynListInput)
                    {
                        ((DynListInput)dialog).ListBoxMember.SelectedItem = "Other";
                        Find<Button>(dialog, "buttonOK").PerformClick();
                        return;
                    }
                    if (dialog is DynStringInput)
                    {
                        ((DynStringInput)dialog).Value = names++ == 0 ? "Drill" : "Knife";
                        Find<Button>(dialog, "buttonOK").PerformClick();
                        return;
                    }
                    // Matches this exact type only, not a type derived from it.
                    if (dialog.GetType() == typeof(DynPropertyEditorList))
                    {
                        Find<Button>(dialog, "okButton").PerformClick();
                        return;
                    }
                }
            };
            using (var editor = new ToolTemplate.ToolTemplate(types) { ShowInTaskbar = false })
            {
                editor.Show();
                Application.Idle += answer;
                try
                {
                    Find<Button>(editor, "addButton").PerformClick();
                }
                finally
                {
                    // Removed even when the click throws, so the handler never answers a later
                    // test's dialogs.
                    Application.Idle -= answer;
                }
                Find<Button>(editor, "okButton").PerformClick();
            }
            Assert.Equal(2, names);
            Assert.Equal(new[] { "Drill", "Knife", "Plasma" }, types.CurrentToolTypes.Keys.OrderBy(k => k));
            Assert.Equal(new[] { ToolParameter.ToolName.Name, ToolParameter.ToolNumber.Name },
                types.CurrentToolTypes["Knife"].Select(p => p.Name).OrderBy(n => n == ToolParameter.ToolNumber.Name));
        }
    }
}
