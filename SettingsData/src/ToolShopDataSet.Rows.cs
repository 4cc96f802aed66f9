using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;

namespace SettingsData
{
    public partial class ToolShopDataSet
    {
        /// <summary>
        /// The stock columns added to the material library (see MaterialLibrary.IsDatabaseOK), and
        /// the text form of a remnant's outline.
        /// </summary>
        public partial class MaterialLibraryRow
        {
            /// <summary>
            /// These getters cast the stored value directly, so a column holding DBNull throws
            /// InvalidCastException. Set these on new rows before reading them, or test IsNull
            /// first.
            /// </summary>
            public bool DefaultSheetSize
            {
                get { return (bool)this[this.tableMaterialLibrary.DefaultSheetSizeColumn]; }
                set { this[this.tableMaterialLibrary.DefaultSheetSizeColumn] = value; }
            }

            public bool Remnant
            {
                get { return (bool)this[this.tableMaterialLibrary.RemnantColumn]; }
                set { this[this.tableMaterialLibrary.RemnantColumn] = value; }
            }

            public bool InfiniteQuantity
            {
                get { return (bool)this[this.tableMaterialLibrary.InfiniteQuantityColumn]; }
                set { this[this.tableMaterialLibrary.InfiniteQuantityColumn] = value; }
            }

            public bool NegativeQuantity
            {
                get { return (bool)this[this.tableMaterialLibrary.NegativeQuantityColumn]; }
                set { this[this.tableMaterialLibrary.NegativeQuantityColumn] = value; }
            }

            public int Quantity
            {
                get { return (int)this[this.tableMaterialLibrary.QuantityColumn]; }
                set { this[this.tableMaterialLibrary.QuantityColumn] = value; }
            }

            /// <summary>
            /// The outline of a remnant, as ConvertFromCoordinates writes it; empty for a sheet.
            /// </summary>
            public string RemnantShape
            {
                // DBNull reads as an empty string here, so a sheet row and a remnant with no
                // stored outline look the same to callers.
                get { return this.IsNull(this.tableMaterialLibrary.RemnantShapeColumn) ? string.Empty : (string)this[this.tableMaterialLibrary.RemnantShapeColumn]; }
                set { this[this.tableMaterialLibrary.RemnantShapeColumn] = value; }
            }

            /// <summary>
            /// Points as "x,y;x,y;..." in the invariant culture; null gives an empty string.
            /// </summary>
            public static string ConvertFromCoordinates(IList<double[]> coordinates)
            {
                if (coordinates == null)
                    return string.Empty;
                StringBuilder text = new StringBuilder();
                foreach (double[] point in coordinates)
                {
                    // The separator goes before every point but the first, so the text never ends
                    // in ';'. Example: {1.5, 2} and {3, 4.25} give "1.5,2;3,4.25".
                    if (text.Length > 0)
                        text.Append(';');
                    // Only elements 0 and 1 are written, and a shorter array throws. The invariant
                    // culture keeps '.' as the decimal point, so ',' and ';' stay plain
                    // separators.
                    text.Append(point[0].ToString("R", CultureInfo.InvariantCulture)).Append(',').Append(point[1].ToString("R", CultureInfo.InvariantCulture));
                }
                return text.ToString();
            }

            /// <summary>
            /// The points of a ConvertFromCoordinates string; null for an empty one.
            /// </summary>
            public static IList<double[]> ConvertToCoordinates(string coordinates)
            {
                // An empty list is also written as "", so it reads back as null rather than as an
                // empty list.
                if (string.IsNullOrEmpty(coordinates))
                    return null;
                List<double[]> points = new List<double[]>();
                foreach (string point in coordinates.Split(';'))
                {
                    // A part without ',' throws IndexOutOfRangeException at xy[1]. An empty part
                    // from a stray ';' makes double.Parse throw FormatException.
                    string[] xy = point.Split(',');
                    points.Add(new double[] { double.Parse(xy[0], CultureInfo.InvariantCulture), double.Parse(xy[1], CultureInfo.InvariantCulture) });
                }
                return points;
            }
        }

        /// <summary>
        /// A layer's default material, thickness and toolpathing template.
        /// </summary>
        public class LayerLibraryRow : DataRow
        {
            private LayerLibraryDataTable tableLayerLibrary;

            internal LayerLibraryRow(DataRowBuilder rb) : base(rb)
            {
                // The typed table is cached once, so each property reaches its column without
                // casting Table again.
                this.tableLayerLibrary = (LayerLibraryDataTable)this.Table;
            }

            public string Layer
            {
                // Each getter casts directly, so a column still holding DBNull throws
                // InvalidCastException.
                get { return (string)this[this.tableLayerLibrary.LayerColumn]; }
                set { this[this.tableLayerLibrary.LayerColumn] = value; }
            }

            public string Material
            {
                get { return (string)this[this.tableLayerLibrary.MaterialColumn]; }
                set { this[this.tableLayerLibrary.MaterialColumn] = value; }
            }

            public double Thickness
            {
                get { return (double)this[this.tableLayerLibrary.ThicknessColumn]; }
                set { this[this.tableLayerLibrary.ThicknessColumn] = value; }
            }

            public string ToolpathingTemplate
            {
                get { return (string)this[this.tableLayerLibrary.ToolpathingTemplateColumn]; }
                set { this[this.tableLayerLibrary.ToolpathingTemplateColumn] = value; }
            }
        }
    }
}
