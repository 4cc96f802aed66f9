using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LayerLibraryDataTable = SettingsData.ToolShopDataSet.LayerLibraryDataTable;
using LayerLibraryRow = SettingsData.ToolShopDataSet.LayerLibraryRow;

namespace ArtDataSet
{
    /// <summary>
    /// The library of known layers by name, with the templates chosen per layer, material and
    /// thickness held as rows of the LayerLibrary table.
    /// </summary>
    public class LayerLibrary : Dictionary<string, Layer>
    {
        private LayerLibraryDataTable table = new LayerLibraryDataTable();
        private BindingSource bindingSource;

        public LayerLibrary()
        {
            bindingSource = new BindingSource();
            bindingSource.DataSource = table;
        }

        public BindingSource BindingSource
        {
            get { return bindingSource; }
        }

        /// <summary>
        /// The row for a layer, material and thickness, or null.
        /// </summary>
        public LayerLibraryRow DataSetFind(string layer, string material, double thickness)
        {
            foreach (LayerLibraryRow row in DataSetFindByLayer(layer))
                if (row.Material == material && row.Thickness == thickness)
                    return row;
            return null;
        }

        public LayerLibraryRow[] DataSetFindByLayer(string layer)
        {
            return DataSetGetRows(layer);
        }

        /// <summary>
        /// The rows of one layer, or all rows when layer is null.
        /// </summary>
        public LayerLibraryRow[] DataSetGetRows(string layer)
        {
            List<LayerLibraryRow> rows = new List<LayerLibraryRow>();
            foreach (LayerLibraryRow row in table.Rows)
                if (layer == null || row.Layer == layer)
                    rows.Add(row);
            return rows.ToArray();
        }

        public LayerLibraryRow DataSetAdd(Layer layer)
        {
            LayerLibraryRow row = table.NewLayerLibraryRow();
            row.Layer = layer.Name;
            row.Material = layer.Material;
            row.Thickness = layer.Thickness;
            row.ToolpathingTemplate = layer.ToolpathingTemplate;
            table.AddLayerLibraryRow(row);
            return row;
        }
    }
}
