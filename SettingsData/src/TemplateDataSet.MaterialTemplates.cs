using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlTypes;

namespace SettingsData
{
    /// <summary>
    /// Extension of TemplateDataSet.MaterialTemplatesDataTable. A TemplateDataSet.MaterialTemplates table stores
    /// templates for cutting and marking tools.
    /// </summary>
    public class MaterialTemplates : IEnumerable<MaterialTemplate>, IEnumerable<SettingsData.TemplateDataSet.MaterialTemplatesRow>, ICollection<MaterialTemplate>, IDisposable
    {
        /// <summary>
        /// Blank constructor. A table will be created with no rows.
        /// </summary>
        public MaterialTemplates()
        {
            this.AllocateMemory();
        }

        /// <summary>
        /// Constructor which initialises with an existing list of MaterialTemplate objects.
        /// </summary>
        /// <param name="tmplts">An existing set of template items.</param>
        public MaterialTemplates(IList<MaterialTemplate> tmplts)
        {
            this.AllocateMemory();
            foreach (MaterialTemplate tmplt in tmplts)
            {
                // Rows are added in list order but are read back in sort order.
                this.DataSetAdd(tmplt);
            }
        }

        #region ICollection implementation

        /// <summary>
        /// Returns the number of rows.
        /// </summary>
        public int Count
        {
            get
            {
                // The count comes from the binding source view, so it is the number of rows that
                // view exposes.
                return this.bindingSource.Count;
            }
        }

        /// <summary>
        /// Returns MaterialTemplatesRow reference corresponding to index value in the underlying MaterialTemplatesTable.
        /// </summary>
        /// <param name="index">The array index value.</param>
        /// <returns></returns>
        public TemplateDataSet.MaterialTemplatesRow this[int index]
        {
            get
            {
                // An out-of-range index returns null rather than throwing.
                if (index > -1 && index < this.Count)
                    return (TemplateDataSet.MaterialTemplatesRow)((DataRowView)this.bindingSource.List[index]).Row;
                return null;
            }
        }

        /// <summary>
        /// Returns an enumerator over the rows in binding source order.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TemplateDataSet.MaterialTemplatesRow> DataSetGetEnumerator()
        {
            for (int i =0; i < this.Count; i++)
            {
                yield return this[i];
            }
            yield break;
        }

        /// <summary>
        /// Gets the Material templates as an array.
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public TemplateDataSet.MaterialTemplatesRow[] DataSetGetRows(string material)
        {
            string sExpr = string.Empty;
            // A null material leaves the filter empty, so Select returns every row in sort order.
            if (material == null)
            {
                sExpr = string.Empty;
            }
            else
            {
                // Quotes are doubled but the name is not upper-cased here, unlike DataSetFind and
                // DataSetFindByMaterial.
                sExpr = String.Format("MaterialName = '{0}'", material.Replace("'", "''"));
            }
            return (TemplateDataSet.MaterialTemplatesRow[])this.dataSet.MaterialTemplates.Select(
                                sExpr, this.sortFilter);
        }

        /// <summary>
        /// Returns MaterialTemplatesRow corresponding to material material type and thickness, or null if no such row exists.
        /// </summary>
        /// <param name="material"></param>
        /// <param name="thickness"></param>
        /// <returns></returns>
        public TemplateDataSet.MaterialTemplatesRow DataSetFind(string material, double thickness)
        {
            TemplateDataSet.MaterialTemplatesRow[] ts = null;
            // The material name is upper-cased and single quotes are doubled for the expression
            // literal, e.g. O'NEIL becomes 'O''NEIL'. Thickness is matched exactly as a double. A
            // null material throws NullReferenceException.
            string sExpr = String.Format("MaterialName = '{0}' AND MaterialThickness = {1}", material.ToUpper().Replace("'", "''"),
                                    thickness.ToString(System.Globalization.CultureInfo.InvariantCulture));
            ts = (TemplateDataSet.MaterialTemplatesRow[])this.dataSet.MaterialTemplates.Select(
                                        sExpr, this.sortFilter);
            if (ts.Length > 0)
                return ts[0];
            else
                return null;
        }

        /// <summary>
        /// Add new MaterialTemplate
        /// </summary>
        /// <param name="item"></param>
        public void Add(MaterialTemplate item)
        {
            // No Contains check is made, so a second entry with the same material and thickness is
            // added alongside the first, unless a table constraint rejects it.
            this.DataSetAdd(item);
        }

        /// <summary>
        /// Removes all items in collection
        /// </summary>
        public void Clear()
        {
            this.dataSet.MaterialTemplates.Clear();
            
        }

        /// <summary>
        /// Checks of the collectons contains a specific item. Item set equal if Template.MaterialName 
        /// and MaterialTemplate.MaterialThickness are equal.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Contains(MaterialTemplate item)
        {
            // Only name and thickness are compared; the template names are ignored.
            if (this.DataSetFind(item.MaterialName,item.MaterialThickness) == null)
                return false;
            return true;
        }

        /// <summary>
        /// Copies to an existing array of MaterialTemplate objects.
        /// </summary>
        /// <param name="array"></param>
        /// <param name="arrayIndex"></param>
        public void CopyTo(MaterialTemplate[] array, int arrayIndex)
        {
            
            // Only CopyTo takes this lock, so it serialises CopyTo calls with each other and with
            // nothing else.
            lock (lockObject)
            {
                
                List<MaterialTemplate> list = new List<MaterialTemplate>();
                // A null material fetches all rows in sort order.
                TemplateDataSet.MaterialTemplatesRow[] rows = this.DataSetGetRows(null);
                for (int i = 0; i < rows.Length; i++)
                {
                    TemplateDataSet.MaterialTemplatesRow row = rows[i];
                    list.Add(new MaterialTemplate(row.MaterialName,row.MaterialThickness, row.DrillsTemplate,
                                  row.OffsetTemplate, row.FillsTemplate, row.TextTemplate,row.ThreadMillTemplate,
                                  row.CentrelineTemplate,row.DiamondcutTemplate));
                }
                // List.CopyTo throws ArgumentException if the array has too little room from
                // arrayIndex onward.
                list.CopyTo(array, arrayIndex);
            }
        }

        /// <summary>
        /// Returns false; the collection is not read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        /// <summary>
        /// Removes MaterialTemplate object from collection.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public bool Remove(MaterialTemplate item)
        {
            // When several rows match, only the first in sort order is removed.
            TemplateDataSet.MaterialTemplatesRow row = this.DataSetFind(item.MaterialName, item.MaterialThickness);
            if (row != null)
            {
                row.Delete();
                return true;
            }
            return false;
        }
        #endregion


        #region IEnumerator implementation

        /// <summary>
        /// Returns the GetEnumerator() method.
        /// </summary>
        /// <returns></returns>
        public IEnumerator<TemplateDataSet.MaterialTemplatesRow> GetEnumerator()
        {

            return this.DataSetGetEnumerator();
        }

        /// <summary>
        /// Implements System.Collections.IEnumerable interface.
        /// </summary>
        /// <returns></returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.DataSetGetEnumerator();
        }
        #endregion

        #region IEnumerator<MaterialTemplate> Members

        /// <summary>
        /// Returns the GetEnumerator() method.
        /// </summary>
        /// <returns></returns>
        IEnumerator<MaterialTemplate> IEnumerable<MaterialTemplate>.GetEnumerator()
        {
            foreach (DataRowView rowView in this.bindingSource.List)
            {
                TemplateDataSet.MaterialTemplatesRow row = (TemplateDataSet.MaterialTemplatesRow)rowView.Row;
                // Rows with a DBNull in any of the nine fields are skipped, so this enumeration
                // can yield fewer items than Count reports.
                if (
                    (!(row["MaterialName"].GetType() == typeof(System.DBNull))) &&
                    (!(row["MaterialThickness"].GetType() == typeof(System.DBNull))) &&
                    (!(row["DrillsTemplate"].GetType() == typeof(System.DBNull))) &&
                    (!(row["OffsetTemplate"].GetType() == typeof(System.DBNull))) &&
                    (!(row["FillsTemplate"].GetType() == typeof(System.DBNull))) &&
                    (!(row["TextTemplate"].GetType() == typeof(System.DBNull))) &&
                    (!(row["ThreadMillTemplate"].GetType() == typeof(System.DBNull))) &&
                    (!(row["CentrelineTemplate"].GetType() == typeof(System.DBNull))) &&
                    (!(row["DiamondcutTemplate"].GetType() == typeof(System.DBNull))))
            
                    yield return new MaterialTemplate(row.MaterialName, row.MaterialThickness,
                            row.DrillsTemplate, row.OffsetTemplate, row.FillsTemplate, row.TextTemplate,
                             row.ThreadMillTemplate, row.CentrelineTemplate, row.DiamondcutTemplate);

            }
            yield break;
        }
        #endregion

        #region Class members

        /// <summary>
        /// Creates the underlying dataset and the sorted binding source.
        /// </summary>
        private void AllocateMemory()
        {
            this.dataSet = new TemplateDataSet();
            // The same sort string drives the binding source and every Select call, so the
            // indexer, the enumerators and the lookups all agree on order. Names run Z to A, and
            // within a name thicker comes first, e.g. 10 before 6.
            this.sortFilter = "MaterialName DESC, MaterialThickness DESC";
            // The data member must match the table name in TemplateDataSet, or the binding source
            // cannot resolve the list.
            this.bindingSource = new BindingSource(this.dataSet, "MaterialTemplates");
            this.bindingSource.Sort = this.sortFilter;

        }

        /// <summary>
        /// Adds a new row to the underlying dataset.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public TemplateDataSet.MaterialTemplatesRow DataSetAdd(MaterialTemplate m)
        {
            // The row goes straight into the table. The sorted view picks it up in sort order,
            // whatever order the rows were added in.
            return this.dataSet.MaterialTemplates.AddMaterialTemplatesRow(m.MaterialName, m.MaterialThickness, m.DrillsTemplate,
                                    m.OffsetTemplate, m.FillsTemplate, m.TextTemplate, m.CentrelineTemplate,
                                    m.DiamondcutTemplate,m.ThreadMillTemplate);
        }

        /// <summary>
        /// Adds a new row through the binding source, filled from the given template.
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public DataRowView NewRow(MaterialTemplate m)
        {
            // AddNew returns a pending row that is not in the table until EndEdit is called on it
            // or on the binding source; CancelEdit discards it.
            DataRowView rowView = ((DataRowView)(this.bindingSource.AddNew()));

            // Must set none-null values for strings
            rowView["MaterialName"] = m.MaterialName;
            rowView["MaterialThickness"] = m.MaterialThickness;
            rowView["DrillsTemplate"] = m.DrillsTemplate;
            rowView["OffsetTemplate"] = m.OffsetTemplate;
            rowView["FillsTemplate"] = m.FillsTemplate;
            rowView["TextTemplate"] = m.TextTemplate;
            rowView["ThreadMillTemplate"] = m.ThreadMillTemplate;
            rowView["CentrelineTemplate"] = m.CentrelineTemplate;
            rowView["DiamondcutTemplate"] = m.DiamondcutTemplate;

            return rowView;
        }

        /// <summary>
        /// Accepts changes made to underlying dataset.
        /// </summary>
        public void DataSetAcceptChanges()
        {
            this.dataSet.MaterialTemplates.AcceptChanges();
        }

        /// <summary>
        /// Rejects changes made to underlying dataset.
        /// </summary>
        public void DataSetRejectChanges()
        {
            // RejectChanges drops rows added since the last AcceptChanges and restores edited
            // values; it affects this table only.
            this.dataSet.MaterialTemplates.RejectChanges();
        }

        /// <summary>
        /// Disposes the underlying collection
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                if (this.dataSet != null)
                {
                   this.dataSet.Dispose();
                   // The fields are cleared so a second Dispose does nothing. After disposal,
                   // every other member throws NullReferenceException.
                   this.dataSet = null;
                }

                if (this.bindingSource != null)
                {
                    this.bindingSource.Dispose();
                    this.bindingSource = null;
                }
            }

        }

        /// <summary>
        /// Gets the System.Windows.Forms.BindingSource object of associated class.
        /// </summary>
        public System.Windows.Forms.BindingSource BindingSource
        {
            get
            {
                return this.bindingSource;
            }
        }

        /// <summary>
        /// Gets or sets the AllowEdit property of the underlying System.Windows.Forms.BindingSource object.
        /// </summary>
        public System.Boolean BindingSourceAllowEdit
        {
            get
            {
                return this.bindingSource.AllowEdit;
            }
            // BindingSource.AllowEdit has no setter and mirrors the DataView, so the value is
            // written to the DataView.
            set
            {
                ((DataView)this.bindingSource.List).AllowEdit = value;
            }
        }

        /// <summary>
        /// Gets or sets the AllowRemove property of the underlying System.Windows.Forms.BindingSource object.
        /// </summary>
        public System.Boolean BindingSourceAllowRemove
        {
            get
            {
                return this.bindingSource.AllowRemove;
            }
            // The DataView calls this flag AllowDelete; BindingSource.AllowRemove mirrors it.
            set
            {
                ((DataView)this.bindingSource.List).AllowDelete = value;

            }
        }

        /// <summary>
        /// Gets or sets the AllowNew property of the underlying System.Windows.Forms.BindingSource object.
        /// </summary>
        public System.Boolean BindingSourceAllowNew
        {
            get
            {
                return this.bindingSource.AllowNew;
            }
            set
            {
                
                if(((DataView)this.bindingSource.List).AllowNew != value)
                    ((DataView)this.bindingSource.List).AllowNew = value;
            }
        }

        #endregion

        #region Get template methods

        /// <summary>
        /// The template name for the specified row and category.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public string DatasetGetTemplateByRow(TemplateDataSet.MaterialTemplatesRow row, TemplateCategory category)
        {
            string template = string.Empty;
            if (row != null)
            {
                // A row that does not belong to this table gives null instead of an exception.
                if (this.dataSet.MaterialTemplates.Rows.IndexOf(row) != -1)
                {
                    string field = this.GetRowTemplateField(category);
                    template = row[field].ToString();
                }
                
            }
            else
            {
                throw new System.ArgumentNullException("DatasetGetTemplateByRow row parameter cannot be null");
            }

            // An empty string and a DBNull field both come back as null.
            if (template.Length > 0)
                return template;
            else
                return null;
        }

        /// <summary>
        /// Sets the template name for the specified row and category.
        /// </summary>
        /// <param name="row"></param>
        /// <param name="category"></param>
        /// <param name="templateName"></param>
        public void DatasetSetTemplateByRow(TemplateDataSet.MaterialTemplatesRow row, TemplateCategory category, string templateName)
        {
            bool changes = false;
            // A null row or a null templateName both throw ArgumentNullException.
            if (row != null && templateName != null)
            {
                if (this.dataSet.MaterialTemplates.Rows.IndexOf(row) != -1)
                {
                    string field = this.GetRowTemplateField(category);

                    row.BeginEdit();
                    // The field is written only when it is DBNull or differs, so an unchanged
                    // value leaves the row unmodified and skips the binding source commit.
                    if ((row[field].GetType() == typeof(System.DBNull)) || (row[field].ToString() != templateName))
                    {
                        row[field] = templateName;
                        changes = true;
                    }


                    // EndEdit runs whether or not the field changed, closing the BeginEdit above.
                    row.EndEdit();
                    if (changes)
                    {
                        // This commits any pending edit on the binding source's current item, such
                        // as a row started with NewRow.
                        this.bindingSource.EndEdit();
                        changes = false;
                        return;
                    }
                }
            }
            else
            {
                throw new System.ArgumentNullException("DatasetGetTemplateByRow row parameter cannot be null");
            }
        }

        /// <summary>
        /// PlasmaOrRouting maps to the OffsetTemplate column. Any other unlisted value throws
        /// ArgumentException.
        /// </summary>
        private string GetRowTemplateField(TemplateCategory category)
        {
            string field = string.Empty;
            if (category == TemplateCategory.Drills)
            {
                field = "DrillsTemplate";
            }
            else if (category == TemplateCategory.PlasmaOrRouting)
            {
                field = "OffsetTemplate";

            }
            else if (category == TemplateCategory.Fills)
            {
                field = "FillsTemplate";

            }
            else if (category == TemplateCategory.Text)
            {
                field = "TextTemplate";

            }
            else if (category == TemplateCategory.ThreadMilling)
            {
                field = "ThreadMillTemplate";

            }
            else if (category == TemplateCategory.Centreline)
            {
                field = "CentrelineTemplate";

            }
            else if (category == TemplateCategory.DiamondCut)
            {
                field = "DiamondcutTemplate";

            }
            else
            {
                throw new ArgumentException("DataSetGetTemplatesByMaterialAndThickness requires a valid TemplateCategory");
            }

            return field;
        }

        /// <summary>
        /// Locates a specific material and thickness and returns the associated template for the template category.
        /// </summary>
        /// <param name="material"></param>
        /// <param name="thickness"></param>
        /// <param name="category"></param>
        /// <param name="templateField"></param>
        /// <returns></returns>
        public string DatasetGetTemplateByMaterialAndThickness(string material, double thickness, TemplateCategory category,
            out string templateField)
        {
            string template = string.Empty;
            // The field is resolved first, so an invalid category throws before any search.
            // templateField is set even when no row matches.
            string field = this.GetRowTemplateField(category);
            templateField = field;

            string sExpr = String.Format("MaterialName = '{0}' AND MaterialThickness = {1}", material.ToUpper().Replace("'", "''"), thickness.ToString(System.Globalization.CultureInfo.InvariantCulture));
            TemplateDataSet.MaterialTemplatesRow[] ts =
                (TemplateDataSet.MaterialTemplatesRow[])this.dataSet.MaterialTemplates.Select(sExpr, this.sortFilter);
            // The first row in sort order wins. No match gives null, and a DBNull field gives an
            // empty string, which is turned into null below.
            template = (ts.Length > 0) ? ts[0][field].ToString() : null;

            if (template != null && template.Length > 0)
                return template;
            else
                return null;
        }

        /// <summary>
        /// Returns an array of all rows for a selected material.
        /// </summary>
        /// <param name="material"></param>
        /// <returns></returns>
        public TemplateDataSet.MaterialTemplatesRow[] DataSetFindByMaterial(string material)
        {
             // A null material throws NullReferenceException, and the name is upper-cased before
             // matching.
             string sExpr = String.Format("MaterialName = '{0}'", material.ToUpper().Replace("'", "''"));
            return (TemplateDataSet.MaterialTemplatesRow[])this.dataSet.MaterialTemplates.Select(
                                sExpr, this.sortFilter);
        }
        #endregion

        #region Class members

        private TemplateDataSet dataSet;
        private BindingSource bindingSource;
        private string sortFilter;
        private object lockObject = new Object();
        #endregion
    }
}
