using System.ComponentModel;
using System.Windows.Forms;
using CaldaRen;
using Xunit;

namespace ToolShop.Tests
{
    public class SortableSearchableListTests
    {
        public class Row
        {
            public string Name { get; set; }
            public bool CurrentJob { get; set; }
        }

        static SortableSearchableList<Row> Rows()
        {
            var rows = new SortableSearchableList<Row>();
            rows.Add(new Row { Name = "Engrave", CurrentJob = true });
            rows.Add(new Row { Name = "Cut", CurrentJob = false });
            rows.Add(new Row { Name = "Drill", CurrentJob = true });
            return rows;
        }

        // The layer manager binds the list through a BindingSource: the Job Layers tab filters
        // "CurrentJob = 'true'", the grid sorts "Name ASC", name checks use Find.
        [Fact]
        public void BindingSourceFiltersSortsFindsAndRestoresTheFullList()
        {
            var rows = Rows();
            var source = new BindingSource { DataSource = rows };
            source.Sort = "Name ASC";
            Assert.Equal(new[] { "Cut", "Drill", "Engrave" }, Names(source));
            Assert.Equal(1, source.Find("Name", "Drill"));

            source.Filter = "CurrentJob = 'true'";
            Assert.Equal(new[] { "Drill", "Engrave" }, Names(source));
            Assert.Equal(-1, source.Find("Name", "Cut"));

            // A row added while filtered is kept when the filter goes.
            rows.Add(new Row { Name = "Anchor", CurrentJob = false });
            source.RemoveFilter();
            Assert.Equal(new[] { "Anchor", "Cut", "Drill", "Engrave" }, Names(source));
        }

        static string[] Names(BindingSource source)
        {
            var names = new string[source.Count];
            for (int i = 0; i < names.Length; i++)
                names[i] = ((Row)source[i]).Name;
            return names;
        }
    }
}
