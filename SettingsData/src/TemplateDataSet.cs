using System;
using System.Collections;
using System.Data;

namespace SettingsData
{
    /// <summary>
    /// In-memory typed data set of the per-material default templates (MaterialTemplates table).
    /// </summary>
    public class TemplateDataSet : DataSet
    {
        private MaterialTemplatesDataTable tableMaterialTemplates;

        /// <summary>
        /// The table is created and added to Tables here, so MaterialTemplates is never null on an
        /// instance built with this constructor.
        /// </summary>
        public TemplateDataSet()
        {
            this.DataSetName = "TemplateDataSet";
            this.tableMaterialTemplates = new MaterialTemplatesDataTable();
            base.Tables.Add(this.tableMaterialTemplates);
        }

        public MaterialTemplatesDataTable MaterialTemplates
        {
            get { return this.tableMaterialTemplates; }
        }

        /// <summary>
        /// The order of the Add calls in the constructor sets the column order.
        /// AddMaterialTemplatesRow fills values by position, so the two must stay in step.
        /// </summary>
        public class MaterialTemplatesDataTable : DataTable, IEnumerable
        {
            private DataColumn columnMaterialName;
            private DataColumn columnMaterialThickness;
            private DataColumn columnDrillsTemplate;
            private DataColumn columnOffsetTemplate;
            private DataColumn columnFillsTemplate;
            private DataColumn columnTextTemplate;
            private DataColumn columnCentrelineTemplate;
            private DataColumn columnDiamondcutTemplate;
            private DataColumn columnThreadMillTemplate;
            private DataColumn columnID;

            public MaterialTemplatesDataTable()
            {
                this.TableName = "MaterialTemplates";
                this.columnMaterialName = Add("MaterialName", typeof(string));
                this.columnMaterialThickness = Add("MaterialThickness", typeof(double));
                this.columnDrillsTemplate = Add("DrillsTemplate", typeof(string));
                this.columnOffsetTemplate = Add("OffsetTemplate", typeof(string));
                this.columnFillsTemplate = Add("FillsTemplate", typeof(string));
                this.columnTextTemplate = Add("TextTemplate", typeof(string));
                this.columnCentrelineTemplate = Add("CentrelineTemplate", typeof(string));
                this.columnDiamondcutTemplate = Add("DiamondcutTemplate", typeof(string));
                this.columnThreadMillTemplate = Add("ThreadMillTemplate", typeof(string));
                // ID is added last, so the nine values passed to AddMaterialTemplatesRow cover
                // every column except ID.
                this.columnID = Add("ID", typeof(int));
                // With seed 1 and the default step of 1, rows are numbered 1, 2, 3 in the order
                // NewRow creates them.
                this.columnID.AutoIncrement = true;
                this.columnID.AutoIncrementSeed = 1;
            }

            /// <summary>
            /// Element mapping writes each column as a child element in XML. The null expression
            /// means the column stores values rather than computing them.
            /// </summary>
            private DataColumn Add(string name, Type type)
            {
                DataColumn column = new DataColumn(name, type, null, MappingType.Element);
                base.Columns.Add(column);
                return column;
            }

            public DataColumn MaterialNameColumn { get { return this.columnMaterialName; } }
            public DataColumn MaterialThicknessColumn { get { return this.columnMaterialThickness; } }
            public DataColumn DrillsTemplateColumn { get { return this.columnDrillsTemplate; } }
            public DataColumn OffsetTemplateColumn { get { return this.columnOffsetTemplate; } }
            public DataColumn FillsTemplateColumn { get { return this.columnFillsTemplate; } }
            public DataColumn TextTemplateColumn { get { return this.columnTextTemplate; } }
            public DataColumn CentrelineTemplateColumn { get { return this.columnCentrelineTemplate; } }
            public DataColumn DiamondcutTemplateColumn { get { return this.columnDiamondcutTemplate; } }
            public DataColumn ThreadMillTemplateColumn { get { return this.columnThreadMillTemplate; } }
            public DataColumn IDColumn { get { return this.columnID; } }

            /// <summary>
            /// The nine values go by position into the first nine columns. ID is not in the array
            /// and keeps the value NewRow gave it. No constraint in this table stops two rows from
            /// having the same MaterialName and MaterialThickness.
            /// </summary>
            public MaterialTemplatesRow AddMaterialTemplatesRow(string MaterialName, double MaterialThickness, string DrillsTemplate,
                string OffsetTemplate, string FillsTemplate, string TextTemplate, string CentrelineTemplate,
                string DiamondcutTemplate, string ThreadMillTemplate)
            {
                MaterialTemplatesRow row = (MaterialTemplatesRow)this.NewRow();
                row.ItemArray = new object[] { MaterialName, MaterialThickness, DrillsTemplate, OffsetTemplate, FillsTemplate,
                    TextTemplate, CentrelineTemplate, DiamondcutTemplate, ThreadMillTemplate };
                this.Rows.Add(row);
                return row;
            }

            /// <summary>
            /// Every row this table creates, including through NewRow, comes from here, which is
            /// why the cast in AddMaterialTemplatesRow holds.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MaterialTemplatesRow(builder); }

            protected override Type GetRowType() { return typeof(MaterialTemplatesRow); }

            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public class MaterialTemplatesRow : DataRow
        {
            private MaterialTemplatesDataTable tableMaterialTemplates;

            internal MaterialTemplatesRow(DataRowBuilder rb) : base(rb)
            {
                // The base constructor has already tied the row to its table, so Table is set here
                // and is captured once.
                this.tableMaterialTemplates = (MaterialTemplatesDataTable)this.Table;
            }

            public int ID
            {
                get { return (int)this[this.tableMaterialTemplates.IDColumn]; }
            }

            /// <summary>
            /// MaterialName and MaterialThickness cast the raw value. Reading either one from a row
            /// where it is DBNull throws InvalidCastException, unlike the template properties,
            /// which return null.
            /// </summary>
            public string MaterialName
            {
                get { return (string)this[this.tableMaterialTemplates.MaterialNameColumn]; }
                set { this[this.tableMaterialTemplates.MaterialNameColumn] = value; }
            }

            public double MaterialThickness
            {
                get { return (double)this[this.tableMaterialTemplates.MaterialThicknessColumn]; }
                set { this[this.tableMaterialTemplates.MaterialThicknessColumn] = value; }
            }

            public string DrillsTemplate { get { return Text(this.tableMaterialTemplates.DrillsTemplateColumn); } set { this[this.tableMaterialTemplates.DrillsTemplateColumn] = value; } }
            public string OffsetTemplate { get { return Text(this.tableMaterialTemplates.OffsetTemplateColumn); } set { this[this.tableMaterialTemplates.OffsetTemplateColumn] = value; } }
            public string FillsTemplate { get { return Text(this.tableMaterialTemplates.FillsTemplateColumn); } set { this[this.tableMaterialTemplates.FillsTemplateColumn] = value; } }
            public string TextTemplate { get { return Text(this.tableMaterialTemplates.TextTemplateColumn); } set { this[this.tableMaterialTemplates.TextTemplateColumn] = value; } }
            public string CentrelineTemplate { get { return Text(this.tableMaterialTemplates.CentrelineTemplateColumn); } set { this[this.tableMaterialTemplates.CentrelineTemplateColumn] = value; } }
            public string DiamondcutTemplate { get { return Text(this.tableMaterialTemplates.DiamondcutTemplateColumn); } set { this[this.tableMaterialTemplates.DiamondcutTemplateColumn] = value; } }
            public string ThreadMillTemplate { get { return Text(this.tableMaterialTemplates.ThreadMillTemplateColumn); } set { this[this.tableMaterialTemplates.ThreadMillTemplateColumn] = value; } }

            /// <summary>
            /// Text turns DBNull into null, so a template that was never set reads as null instead
            /// of throwing.
            /// </summary>
            private string Text(DataColumn column)
            {
                return this.IsNull(column) ? null : (string)this[column];
            }
        }
    }
}
