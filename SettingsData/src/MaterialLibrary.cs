using System;
using System.Data;
using AccessEngine;
using System.Windows.Forms;
using System.Collections.Generic;
using ArtMessageBox;

namespace SettingsData
{
    /// <summary>
	/// Globals and static member methods for instances and collections of <c>MaterialLibrary</c> instances &#150; stored in the ToolShop database.
	/// </summary>
	public static class MaterialLibrary
	{					
		#region Globals ... 
		
		private static SettingsData.ToolShopDataSetTableAdapters.MaterialLibraryTableAdapter tableAdapter = new SettingsData.ToolShopDataSetTableAdapters.MaterialLibraryTableAdapter();
		private static ToolShopDataSet dataSet = new ToolShopDataSet();
		private static DataView allMaterialsDataView;
		private static BindingSource bindingSource;
		private static string bindingSortString;
		
		//Determines we do or do not have certain columns and whether there is any need to create a column for it.
		private static bool DefaultSheetSizeColumnFound;
		private static bool RemnantColumnFound;
		private static bool InfiniteQuanityColumnFound;
		private static bool NegativeQuantityColumnFound;
		private static bool QuantityColumnFound;
		private static bool RemnantShapeColumnFound;
		private static bool DatabaseColumnsCreated;


        /// <summary>
        /// Initializes all global variables.
        /// </summary>
        static MaterialLibrary()
        {
            // bindingSource and allMaterialsDataView both sit on dataSet.MaterialLibrary, so an
            // edit through one shows in the other. Every Select in this class reuses this sort
            // string, so results are ordered by MaterialName alone.
            bindingSortString = "MaterialName";

            bindingSource = new BindingSource(dataSet, "MaterialLibrary");
            bindingSource.Sort = bindingSortString;

            allMaterialsDataView = new DataView(dataSet.MaterialLibrary, String.Empty, bindingSortString, DataViewRowState.CurrentRows);

            DefaultSheetSizeColumnFound = false;
            RemnantColumnFound = false;
            InfiniteQuanityColumnFound = false;
            NegativeQuantityColumnFound = false;
            QuantityColumnFound = false;
            RemnantShapeColumnFound = false;
            DatabaseColumnsCreated = false;
        }

		#endregion
	
	#region Dataset Members ...

		/// <summary>
		/// A <c>DataView</c> containing a sorted list of all instances in the material library.  This is not filtered and hence will
		/// always display all instances.
		/// </summary>
		public static DataView AllMaterialsDataView
		{
			get
			{
				allMaterialsDataView.RowFilter = String.Empty;		// Clear any previous filtering that might have been performed.
				// Every caller gets this same view instance, so a RowFilter set through it stays
				// in effect until this property is read again.
				return allMaterialsDataView;
			}
		}


		/// <summary>
		/// A <c>BindingSource</c> instance containing a sorted list of all instances in the material library.
		/// </summary>
		public static BindingSource BindingSource
		{
			get { return bindingSource; }
		}

		/// <summary>
		/// Gives a new <c>MaterialLibraryRow</c> row object, just added to the backing material library through a binding
		/// source, its first values.
		/// </summary>
		/// <returns>The new DataSet row representing a <c>Material</c> instance.</returns>
		public static DataRowView NewRow(DataRowView newDataRowView)
		{
			// BindingSource.AddNew hands back a pending DataRowView. Under standard ADO.NET
			// behaviour the row joins dataSet.MaterialLibrary only when the edit ends, through
			// EndEdit or by moving the binding position. CancelEdit discards it. Until then it is
			// invisible to the Select calls in this class.
			newDataRowView["MaterialName"] = String.Empty;
			// Every column is given a value so that the DBNull guards in the Check methods do not
			// skip the row. InfiniteQuantity true with Quantity 0 and NegativeQuantity false
			// already meets the infinite-quantity rule.
			newDataRowView["MaterialWidth"] = 0.0;
			newDataRowView["MaterialHeight"] = 0.0;
			newDataRowView["MaterialThickness"] = 0.0;
			newDataRowView["TextureID"] = 0;
			newDataRowView["DefaultSheetSize"] = false;
			newDataRowView["Remnant"] = false;
			newDataRowView["InfiniteQuantity"] = true;
			newDataRowView["NegativeQuantity"] = false;
			newDataRowView["Quantity"] = 0;
			newDataRowView["RemnantShape"] = string.Empty;

			return newDataRowView;
		}

		/// <summary>
		/// Accepts all pending changes.
		/// </summary>
		public static void DatasetAcceptChanges()
		{
			// Marks every row as unchanged. DatasetUpdateToMDB then has nothing to write for rows
			// accepted here.
			dataSet.MaterialLibrary.AcceptChanges();
		}

		/// <summary>
		/// Rejects all pending changes.
		/// </summary>
		public static void DatasetRejectChanges()
		{
			// Reverts rows to their last accepted values and drops rows added since then.
			dataSet.MaterialLibrary.RejectChanges();
		}

		public static void DatasetFill(ToolShopDataSet.MaterialLibraryDataTable table)
		{
			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);

            Globals.ResetCurrentDirectory();
            
            try
			{
				con.Open();
				OleDbCommand cmd = new OleDbCommand();

				cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, " +
					"MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape FROM MaterialLibrary";
				cmd.Connection = con;

				// Clear runs only after the connection has opened, so a failed open keeps the
				// previous rows. From here on the table holds only what the reader loads.
				table.Clear();
				using (OleDbDataReader dr = cmd.ExecuteReader())
					table.Load(dr);
			}
			catch (Exception e)
			{
				// Load errors are shown to the user rather than thrown, so callers cannot tell a
				// failed fill from an empty table.
				MessageBoxEx.Show("maFillFundsDSFailed" +
					Environment.NewLine + e.Message,
					"maFillMaterialsDSFailedCaption");
			}
			finally
			{
				con.Close();
			}
		}

		/// <summary>
		/// Fill the <c>Dataset</c> property (of this class instance) with data.
		/// </summary>
		public static void DatasetFill()
		{
			DatasetFill(dataSet.MaterialLibrary);
		}

		/// <summary>
		/// Check each option group box set and determine if a default sheet size has been defined
		/// for each pair.
		/// </summary>
		public static void DatasetCheckDefaultSheetSizeOptions()
		{
			string[] sortFields = new string[] {"MaterialName", "MaterialThickness"};

			// ToTable with distinct true gives one row per name and thickness pair, so each pair
			// is checked once however many sheet sizes it has.
			DataTable table = AllMaterialsDataView.ToTable(true, sortFields);

			foreach (DataRow row in table.Rows)
				if ((null != row) &&
					(row["MaterialName"].GetType() != typeof(DBNull)) &&
					(row["MaterialThickness"].GetType() != typeof(DBNull)))
				{
					string material = row["MaterialName"].ToString();
					// The cast assumes MaterialThickness is typed double in the dataset. Pairs
					// with a null name or thickness are skipped above.
					double thickness = (double)row["MaterialThickness"];
					if (!DatasetIsDefaultSheetSizeDefined(material, thickness))
						DatasetSetDefaultSheetSizeOption(material, thickness);
				}
		}

		/// <summary>
		/// Determine if there are one or more <c>MaterialLibraryRow</c> instances with a specific material type and thickness where
		/// this row is the default sheet size.
		/// </summary>
		/// <param name="material">The material name.</param>
		/// <param name="thickness">The thickness of this material.</param>
		/// <returns><c>True</c> if there is at least one row that has the default sheet size option defined and <c>false</c> it
		/// the <c>MaterialLibraryRow</c> instance has the <c>DefaultSheetSize</c> attribute beign <c>false</c> and thus deesn't
		/// get selected.</returns>
		public static bool DatasetIsDefaultSheetSizeDefined(string material, double thickness)
		{
			// For material "oak" and thickness 0.75 this builds: MaterialName = 'OAK' AND
			// MaterialThickness = 0.75 AND DefaultSheetSize = true. Names are upper-cased to match
			// the form that Add and Update store.
			string filterString = "MaterialName = '" + material.ToUpper() + "' AND " +
				"MaterialThickness = " + thickness.ToString() + " AND " + "DefaultSheetSize = true";
			if (0 < dataSet.MaterialLibrary.Select(filterString, bindingSortString).Length)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Finds a single <c>MaterialLibraryRow</c> with a specific material type and thickness
		/// and sets the <c>DefaultsheetSize</c> option to true (if possible).
		/// </summary>
		/// <param name="material">The material type, e.g. magmatic steel, sulphuric steel, etc.</param>
		/// <param name="thickness">The material thickness in decimal inches.</param>
		public static void DatasetSetDefaultSheetSizeOption(string material, double thickness)
		{
			ToolShopDataSet.MaterialLibraryRow[] rows = DatasetFindByMaterialAndThickness(material, thickness);
			// Only rows[0], the first match in MaterialName sort order, is marked. Other rows of
			// the pair are not cleared, so this is meant for pairs that have no default yet.
			if (rows.Length > 0)
			{
				rows[0].BeginEdit();
				rows[0].DefaultSheetSize = true;
				rows[0].EndEdit();
			}
		}

		/// <summary>
		/// Finds all <c>MaterialLibraryRow</c> instances with a specific material type and thickness
		/// and sets the <c>DefaultsheetSize</c> option.
		/// </summary>
		/// <remarks>
		/// The default material library has multiple materials available representing a material of interest.  For example, there are
		/// four rows for MATST: Mississippian with a thickness of 0.0625 inches.  As such, we need a table adapter method
		/// that will find ALL MaterialLibrary rows that match a certain material and thickness and set the default sheet size
		/// bit accordingly.  We need to be thorough in this case &#150; i.e. all rows of this material type must be checked.
		/// </remarks>
		/// <param name="thickness">The material thickness in decimal inches.</param>
		public static void DatasetSetDefaultSheetSizeOption(string material, double thickness, int materialID)
		{
			// Makes the row whose MaterialID equals materialID the single default sheet among all
			// rows with this name and thickness, and clears the flag on the others. If no row in
			// the set has that ID, every default in the set is cleared. Rows with a null
			// MaterialID or DefaultSheetSize are skipped and keep their value.
			bool relevantChange = false;

			ToolShopDataSet.MaterialLibraryRow[] rows = DatasetGetRows(material, thickness);
			foreach (ToolShopDataSet.MaterialLibraryRow row in rows)
			{
				if ((row["MaterialID"].GetType() != typeof(DBNull)) &&
					(row["DefaultSheetSize"].GetType() != typeof(DBNull)))
				{
					row.BeginEdit();

					if (row.MaterialID == materialID)
					{
						if (!row.DefaultSheetSize)
						{
							row.DefaultSheetSize = true;
							relevantChange = true;
						}
					}
					else
					{
						if (row.DefaultSheetSize)
						{
							row.DefaultSheetSize = false;
							relevantChange = true;
						}
					}


					row.EndEdit();

					// bindingSource.EndEdit commits the pending edit of the binding source's
					// current item, which need not be this row. It is only called for rows that
					// actually changed.
					if (relevantChange)
					{
						// We need this to actually update the dataset with our changes (i.e. DefaultSheetSize value).
						// The MaterialDataEntry BindingSource doesn't need this since we have been updating its DataRowView
						// property every time a sheet is selected and, in this way, it allways gets the live changes.  We don't
						// have this luxury here and thus could result in strange changes.
						bindingSource.EndEdit();
						// The flag is reset per row, so a row that needed no change does not
						// trigger another bindingSource.EndEdit.
						relevantChange = false;
					}
				}
			}
		}


		/// <summary>
		/// Gets all rows for each sheet size with a specific material
		/// filtered by the initially specified sort string.
		/// </summary>
		/// <param name="material">The material type.</param>
		/// <returns>All rows of the specific type as a <c>MaterialLibraryRow</c> array.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] DatasetGetRows(string material)
		{
			return DatasetGetRows(dataSet.MaterialLibrary, material);
		}

		/// <summary>
		/// Gets all rows for each sheet size with a specific material
		/// filtered by the initially specified sort string.
		/// </summary>
		/// <param name="table">The dataset table to use (typically <c>MaterialLibrary</c>).</param>
		/// <param name="material">The material type.</param>
		/// <returns>All rows of the specific type as a <c>MaterialLibraryRow</c> array.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] DatasetGetRows(ToolShopDataSet.MaterialLibraryDataTable table, string material)
		{
			string filterString = null;

			// A null material leaves the filter null, which makes Select return every row in the
			// table.
			if (material != null)
				filterString = "MaterialName = '" + material.ToUpper() + "'";

			return (ToolShopDataSet.MaterialLibraryRow[])table.Select(filterString, bindingSortString);
		}

		/// <summary>
		/// Gets all rows for each sheet size with a specific material and thickness
		/// filtered by the initially specified sort string.
		/// </summary>
		/// <param name="material">The material type.</param>
		/// <param name="thickness">The material thickness.</param>
		/// <returns>All rows of the specific type and thickness as a <c>MaterialLibraryRow</c> array.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] DatasetGetRows(string material, double thickness)
		{
			string filterString = "MaterialName = '" + material.ToUpper() +
				"' AND MaterialThickness = " + thickness.ToString();

			return (ToolShopDataSet.MaterialLibraryRow[])dataSet.MaterialLibrary.Select(filterString, bindingSortString);
		}

		/// <summary>
		/// Check each dependent option group box set and ensure that the dependents are enabled/disabled per
		/// certain rules.
		/// </summary>
		/// <remarks>This dependency algorithm is as follows:
		/// <code>
		/// Remnant
		///		Infinite
		///			Quantity=0
		///			NegativeQuantity=false
		///	Infinite
		///		Quantity=0
		///		NegativeQuantity=false
		/// </code>
		/// <note type="caution">We use a <c>BindingSource</c> instance to get each row
		/// (which is also the way to make the modifications).  This allows us to keep in
		/// sure with the dataset but modifying things this way.  This will however keep
		/// the current dataset in edit mode and thus the current item may show a '*' in
		/// the navigator.  But also, this way <c>bindingSource</c> changes are kept in
		/// sync with our dataset and in particular the default sheet size option.  For
		/// this reason we call <c>bindingSource.EndEdit()</c> instead of
		/// <c>MaterialLibraryRow.EndEdit()</c>.
		/// </note>
		/// </remarks>
		public static void DatasetCheckOtherOptions()
		{
			ToolShopDataSet.MaterialLibraryRow row = null;
			bool relevantChange = false;


			foreach (ToolShopDataSet.MaterialLibraryRow libratyRow in dataSet.MaterialLibrary.Rows)
			{
				row = libratyRow;

				if (null == row)
					continue;

				if ((row["Remnant"].GetType() != typeof(DBNull)) &&
					(row["InfiniteQuantity"].GetType() != typeof(DBNull)) &&
					(row["Quantity"].GetType() != typeof(DBNull)) &&
					(row["NegativeQuantity"].GetType() != typeof(DBNull)))
				{
					row.BeginEdit();

					// The remnant rules run before the infinite-quantity rules. Clearing
					// InfiniteQuantity on a remnant first means the Quantity=0 rule below never
					// touches a remnant. For example, Remnant=true, InfiniteQuantity=true,
					// Quantity=5 ends as InfiniteQuantity=false with Quantity still 5. Unlike
					// DatasetCheckRemnantOption, this pass does not force Quantity to 1.
					if (row.Remnant)
						if (row.InfiniteQuantity)
						{
							row.InfiniteQuantity = false;
							relevantChange = true;
						}

					if (row.Remnant)
						if (row.NegativeQuantity)
						{
							row.NegativeQuantity = false;
							relevantChange = true;
						}

					if (row.InfiniteQuantity)
						if (row.Quantity != 0)
						{
							row.Quantity = 0;
							relevantChange = true;
						}

					if (row.InfiniteQuantity)
						if (row.NegativeQuantity)
						{
							row.NegativeQuantity = false;
							relevantChange = true;
						}


					// row.EndEdit ends this row's own edit. The bindingSource.EndEdit below then
					// commits the binding's current item, and only when something changed.
					row.EndEdit();

					if (relevantChange)
					{
						// We need this to actually update the dataset with our changes
						// (see the comment above entitled "Note about caution").
						bindingSource.EndEdit();
						relevantChange = false;
					}
				}
			}
		}

		/// <summary>
		/// Check the dependent option group box set (for remnants).
		/// </summary>
		/// <param name="row">The <c>MaterialLibraryRow</c> instance to check.</param>
		/// <remarks>This dependency algorithm is as follows:
		/// <code>
		/// If Remnant
		///		Quantity=1
		///		InfiniteQuantity=false
		///		NegativeQuantity=false
		/// </code>
		/// <note type="caution">We use a <c>BindingSource</c> instance to get each row
		/// (which is also the way to make the modifications).  This allows us to keep in
		/// sure with the dataset but modifying things this way.  This will however keep
		/// the current dataset in edit mode and thus the current item may show a '*' in
		/// the navigator.  But also, this way <c>bindingSource</c> changes are kept in
		/// sync with our dataset and in particular the default sheet size option.  For
		/// this reason we call <c>bindingSource.EndEdit()</c> instead of
		/// <c>MaterialLibraryRow.EndEdit()</c>.
		/// </note>
		/// </remarks>
		public static void DatasetCheckRemnantOption(ToolShopDataSet.MaterialLibraryRow row)
		{
			bool relevantChange = false;

			if (null != row)
			{
				if ((row["Remnant"].GetType() != typeof(DBNull)) &&
					(row["InfiniteQuantity"].GetType() != typeof(DBNull)) &&
					(row["Quantity"].GetType() != typeof(DBNull)) &&
					(row["NegativeQuantity"].GetType() != typeof(DBNull)))
				{
					row.BeginEdit();

					// A remnant is a single piece: Quantity is forced to 1, and infinite and
					// negative stock are switched off.
					if (row.Remnant)
					{
						if (row.Quantity != 1)
						{
							row.Quantity = 1;
							relevantChange = true;
						}

						if (row.InfiniteQuantity)
						{
							row.InfiniteQuantity = false;
							relevantChange = true;
						}

						if (row.NegativeQuantity)
						{
							row.NegativeQuantity = false;
							relevantChange = true;
						}
					}

					row.EndEdit();

					if (relevantChange)
					{
						// We need this to actually update the dataset with our changes
						// (see the comment above entitled "Note about caution").
						bindingSource.EndEdit();
						relevantChange = false;
					}
				}
			}
		}

		/// <summary>
		/// Check the dependent option group box set (for infinite quantity).
		/// </summary>
		/// <param name="row">The <c>MaterialLibraryRow</c> instance to check.</param>
		/// <remarks>This dependency algorithm is as follows:
		/// <code>
		/// If InfiniteQuantity
		///		Quantity=0
		///		NegativeQuantity=false
		/// </code>
		/// <note type="caution">We use a <c>BindingSource</c> instance to get each row
		/// (which is also the way to make the modifications).  This allows us to keep in
		/// sure with the dataset but modifying things this way.  This will however keep
		/// the current dataset in edit mode and thus the current item may show a '*' in
		/// the navigator.  But also, this way <c>bindingSource</c> changes are kept in
		/// sync with our dataset and in particular the default sheet size option.  For
		/// this reason we call <c>bindingSource.EndEdit()</c> instead of
		/// <c>MaterialLibraryRow.EndEdit()</c>.
		/// </note>
		/// </remarks>
		public static void DatasetCheckInfiniteQuantityOption(ToolShopDataSet.MaterialLibraryRow row)
		{
			bool relevantChange = false;

			if (null != row)
			{
				if ((row["InfiniteQuantity"].GetType() != typeof(DBNull)) &&
					(row["Quantity"].GetType() != typeof(DBNull)) &&
					(row["NegativeQuantity"].GetType() != typeof(DBNull)))
				{
					row.BeginEdit();

					// Infinite stock is never counted, so Quantity is held at 0 and
					// NegativeQuantity is cleared whenever InfiniteQuantity is set.
					if (row.InfiniteQuantity)
					{
						if (row.Quantity != 0)
						{
							row.Quantity = 0;
							relevantChange = true;
						}

						if (row.NegativeQuantity)
						{
							row.NegativeQuantity = false;
							relevantChange = true;
						}
					}

					row.EndEdit();

					if (relevantChange)
					{
						// We need this to actually update the dataset with our changes
						// (see the comment above entitled "Note about caution").
						bindingSource.EndEdit();
						relevantChange = false;
					}
				}
			}
		}


		/// <summary>
		/// Gets a specific row from the binding source at the specified index.
		/// </summary>
		/// <param name="index">The row number (which maps to an entry in the list of the binding source.</param>
		/// <returns>The desired <c>MappingLibraryRow</c> instance at the requested index.</returns>
		public static ToolShopDataSet.MaterialLibraryRow DatasetGetRowAt(int index)
		{
			// index is a position in the sorted binding list, not a MaterialID. It shifts whenever
			// the sort or the rows change, and an index outside the list throws.
			return (ToolShopDataSet.MaterialLibraryRow)((DataRowView)bindingSource.List[index]).Row;
		}


		/// <summary>
		/// Finds all <c>MaterialLibraryRow</c> instances containing the specified material type, thickness, width and height attrinutes.
		/// </summary>
		/// <param name="material"></param>
		/// <param name="width"></param>
		/// <param name="height"></param>
		/// <param name="thickness"></param>
		/// <returns></returns>
		public static ToolShopDataSet.MaterialLibraryRow[] DatasetFind(int currentMaterialID, string material, double width, double height, double thickness)
		{
			// The row being edited is excluded by its own ID, so a non-empty result means another
			// row already has the same name, width, height and thickness. The sizes are compared
			// for exact equality.
			string filterString = "MaterialID<>" + currentMaterialID.ToString() +
				" AND MaterialName = '" + material.ToUpper() +
				"' AND MaterialWidth = " + width.ToString() +
				" AND MaterialHeight = " + height.ToString() +
				" AND MaterialThickness = " + thickness.ToString();

			return (ToolShopDataSet.MaterialLibraryRow[])(dataSet.MaterialLibrary.Select(filterString, bindingSortString));
		}

		/// <summary>
		/// Gets all available sheet sizes filtered by the specified material and thickness.
		/// </summary>
		/// <param name="material">The material type (i.e. MATST: Massisisppian, etc.).</param>
		/// <param name="thickness">The thickness (i.e. 1/8 inch, etc.).</param>
		/// <returns>All matching rows as a <c>MaterialLibraryRow</c> array.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] DatasetFindByMaterialAndThickness(string material, double thickness)
		{
			string filterString = "MaterialName = '" + material.ToUpper() +
				"' AND MaterialThickness = " + thickness.ToString();

			return (ToolShopDataSet.MaterialLibraryRow[])(dataSet.MaterialLibrary.Select(filterString, bindingSortString));
		}

		/// <summary>
		/// Gets a distinct list of materials as a <c>List</c> object (of strings).
		/// </summary>
		/// <param name="table">The dataset table to use (typically <c>MaterialLibrary</c>).</param>
		/// <returns>All named materials in the backing source dataset as a string list.</returns>
		public static List<string> DatasetDistinctMaterials(ToolShopDataSet.MaterialLibraryDataTable table)
		{
			List<string> materials = new List<string>();

			DataView dv = new DataView(table, String.Empty, bindingSortString, DataViewRowState.CurrentRows);

			string[] sortFields = new string[] {"MaterialName"};

			DataTable dt = dv.ToTable(true, sortFields);

			foreach (DataRow row in dt.Rows)
				if ((null != row) && (row["MaterialName"].GetType() != typeof(DBNull)))
					materials.Add(row["MaterialName"].ToString());

			return materials;
		}

		/// <summary>
		/// Gets all distinct thicknesses defined for a specific material.
		/// </summary>
		/// <param name="material">The material type.</param>
		/// <returns>All material thicknesses for the specified material type.</returns>
		public static List<double> DatasetGetMaterialThicknesses(string material)
		{
			return DatasetGetMaterialThicknesses(dataSet.MaterialLibrary, material);
		}

		/// <summary>
		/// Gets all distinct thicknesses for a specific material from the names material library dataset.
		/// </summary>
		/// <param name="table">The dataset table to use (typically <c>MaterialLibrary</c>).</param>
		/// <param name="material">The material type.</param>
		/// <returns>All material thicknesses for the specified material type.</returns>
		public static List<double> DatasetGetMaterialThicknesses(ToolShopDataSet.MaterialLibraryDataTable table, string material)
		{
			ToolShopDataSet.MaterialLibraryRow[] rows = DatasetGetRows(table, material);

			List<double> thicknesses = new List<double>();

			// Thicknesses come back in first-seen order. The rows are sorted by name only, so the
			// list is not sorted by thickness, and values are compared with exact double equality.
			if (rows.Length > 0)
				foreach (ToolShopDataSet.MaterialLibraryRow row in rows)
					if (!thicknesses.Contains(row.MaterialThickness))
						thicknesses.Add(row.MaterialThickness);

			return thicknesses;
		}

		/// <summary>
		/// Ensures that the two <c>DateGridView</c> instances actually have their data sources bound and thus the dataset
		/// gets updated.
		/// </summary>
		public static void CommitChangesToDataset(Form parent)
		{
			// Validate pushes the values still held in the form's controls into their data sources
			// before the pending edit is committed.
			if (null != parent)
				parent.Validate();		// This will cause the view controls to be bound to the source.

			bindingSource.EndEdit();
		}

		/// <summary>
		/// Updates the ToolShop database from the self-contained dataset.
		/// </summary>
		public static void DatasetUpdateToMDB(Form parent)
		{
			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
			OleDbTransaction tran = null;

            Globals.ResetCurrentDirectory();

            try
			{
				con.Open();
				tran = con.BeginTransaction(IsolationLevel.ReadCommitted);
				OleDbCommand cmd = new OleDbCommand();
				// The column list matches the one used in DatasetFill, which keeps the dataset
				// columns and the database columns in step for the command builder.
				cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, RemnantShape FROM MaterialLibrary";
				cmd.Connection = con;
				cmd.Transaction = tran;

				OleDbDataAdapter da = new OleDbDataAdapter(cmd);
				// The command builder attaches itself to the adapter and derives the INSERT,
				// UPDATE and DELETE statements from this SELECT. That is why the SELECT must keep
				// MaterialID, the key, among its columns.
				new OleDbCommandBuilder(da);
				// Only rows whose RowState is Added, Modified or Deleted are written. Calling
				// DatasetAcceptChanges before this leaves nothing to write.
				da.Update(dataSet.MaterialLibrary);

				tran.Commit();
			}
            catch (Exception e)
            {
                if (tran != null)
                    tran.Rollback();

                MessageBoxEx.Show(parent, "maFillFundsDSFailed" + Environment.NewLine + e.Message,
					"maUpdateFailedCaption");
            }
            finally
            {
                con.Close();
			}
        }

		#endregion


		#region Database Members ...

		/// <summary>
		/// Creates any columns missing columns and if not badly corrupted updates the
		/// ToolShop database.
		/// </summary>
		/// <param name="forceExit">If a databse repair is needed but it wasn't possible, set this
		/// to <c>true</c> otherwise it will be set to <c>false</c>.</param>
		/// <returns><c>true</c> if the database is ok (all columns exist or were created) and <c>false</c> otherwise.</returns>
		public static bool IsDatabaseOK(out bool forceExit)
		{
			bool dbIsOK = false;
			forceExit = false;

			// This loop repeats only while the user picks Retry. dbIsOK and forceExit come from
			// the last attempt alone.
			while (DBIsDatabaseOKCheck(out dbIsOK, out forceExit))
				continue;

			return dbIsOK;
		}

		/// <summary>
		/// Handles database corruption errors.
		/// </summary>
		/// <param name="dbIsOK">Set to <c>true</c> if the database was checked and updated successfully.</param>
		/// <param name="forceExit">Set this to <c>true</c> if the database couldn't be repaired.</param>
		/// <returns>Returns <c>true</c> if the check failed and the user asked to retry it.</returns>
		/// <remarks>NOTE: This is for the Access Database Engine OLE-DB provider.</remarks>
		private static bool DBIsDatabaseOKCheck(out bool dbIsOK, out bool forceExit)
		{
			DataTable dt;
			DataRow target = null;
			OleDbCommand cmd = null;

			dbIsOK = false;
			forceExit = false;

			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
			OleDbTransaction tran = null;

			try
			{
				con.Open();
				tran = con.BeginTransaction(IsolationLevel.ReadCommitted);


				// Drop the original indexes first
				dt = con.GetOleDbSchemaTable(OleDbSchemaGuid.Indexes, new object[] {null, null, null, null, "MaterialLibrary"});
				cmd = null;
				foreach (DataRow row in dt.Rows)
				{
					target = row;
					if (Convert.ToInt32(target["ORDINAL_POSITION"]) == 1 && ((target["INDEX_NAME"].ToString() == "IX_Material_No_Dups") ||
						(target["INDEX_NAME"].ToString() == "MaterialID_MaterialName_MaterialWidth_MaterialHeigh") ||
						(target["INDEX_NAME"].ToString() == "MaterialID_MaterialName_MaterialWidth_MaterialHeight") ||
						(target["INDEX_NAME"].ToString() == "MaterialID_MaterialName_MaterialWidth_MaterialHeight_Materi") ||
						(target["INDEX_NAME"].ToString() == "MaterialID_MaterialName_MaterialWidth_MaterialHeight_Material") ||
						(target["INDEX_NAME"].ToString() == "MaterialID_MaterialName_MaterialWidth_MaterialHeight_Thicknes") ||
						(target["INDEX_NAME"].ToString() == "MaterialID_MaterialName_MaterialWidth_MaterialHeight_Thicknes0") ||
						(target["INDEX_NAME"].ToString() == "PrimaryKey") ||
						(target["INDEX_NAME"].ToString() == "PrimaryKey10") ||
						(target["INDEX_NAME"].ToString() == "PrimaryKey11")))
					{
						cmd = new OleDbCommand("DROP INDEX " + target["INDEX_NAME"].ToString() + " ON MaterialLibrary", con, tran);
						cmd.ExecuteNonQuery();
					}
				}

				// The restriction array is catalog, schema and table name, so only the columns of
				// MaterialLibrary are listed.
				dt = con.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, new object[] {null, null, "MaterialLibrary"});
				// The flags are reset on each attempt so that a retry reads the schema again
				// instead of trusting the results of a failed run.
				DefaultSheetSizeColumnFound = false;
				RemnantColumnFound = false;
				InfiniteQuanityColumnFound = false;
				NegativeQuantityColumnFound = false;
				QuantityColumnFound = false;
				RemnantShapeColumnFound = false;
				DatabaseColumnsCreated = false;
				foreach (DataRow row in dt.Rows)
				{
					if (row["COLUMN_NAME"].ToString() == "DefaultSheetSize")
						DefaultSheetSizeColumnFound = true;
					else if (row["COLUMN_NAME"].ToString() == "Remnant")
						RemnantColumnFound = true;
					else if (row["COLUMN_NAME"].ToString() == "InfiniteQuantity")
						InfiniteQuanityColumnFound = true;
					else if (row["COLUMN_NAME"].ToString() == "NegativeQuantity")
						NegativeQuantityColumnFound = true;
					else if (row["COLUMN_NAME"].ToString() == "Quantity")
						QuantityColumnFound = true;
					else if (row["COLUMN_NAME"].ToString() == "RemnantShape")
						RemnantShapeColumnFound = true;
				}

				// The defaults of the added columns match those NewRow writes: DefaultSheetSize
				// false, Remnant false, InfiniteQuantity true, NegativeQuantity false, Quantity 0.
				if (!DefaultSheetSizeColumnFound)
				{
					cmd = new OleDbCommand("ALTER TABLE MaterialLibrary ADD COLUMN " +
						"DefaultSheetSize LOGICAL DEFAULT false " +			// YesNo
						"DESCRIPTION \'maDefaultSheetSizeComment\'",
						con, tran);
					cmd.ExecuteNonQuery();
				}
				if (!RemnantColumnFound)
				{
					cmd = new OleDbCommand("ALTER TABLE MaterialLibrary ADD COLUMN " +
						"Remnant LOGICAL DEFAULT false " +			// YesNo
						"DESCRIPTION \'maRemnantComment\'",
						con, tran);
					cmd.ExecuteNonQuery();
				}
				if (!InfiniteQuanityColumnFound)
				{
					cmd = new OleDbCommand("ALTER TABLE MaterialLibrary ADD COLUMN " +
						"InfiniteQuantity LOGICAL DEFAULT true " +			// YesNo
						"DESCRIPTION \'maInfiniteQuantityComment\'",
						con, tran);
					cmd.ExecuteNonQuery();
				}
				if (!NegativeQuantityColumnFound)
				{
					cmd = new OleDbCommand("ALTER TABLE MaterialLibrary ADD COLUMN " +
						"NegativeQuantity LOGICAL DEFAULT false " +			// YesNo
						"DESCRIPTION \'maNegativeQuantityComment\'",
						con, tran);
					cmd.ExecuteNonQuery();
				}
				if (!QuantityColumnFound)
				{
					cmd = new OleDbCommand("ALTER TABLE MaterialLibrary ADD COLUMN " +
						"Quantity INTEGER DEFAULT 0 " +
						"DESCRIPTION \'maQuantityComment\'",
						con, tran);
					cmd.ExecuteNonQuery();
				}
				if (!RemnantShapeColumnFound)
				{
					cmd = new OleDbCommand("ALTER TABLE MaterialLibrary ADD COLUMN " +
						"RemnantShape LONGBINARY " +			// long_binary
						"DESCRIPTION \'maRemnantShapeComment\'",
						con, tran);
					cmd.ExecuteNonQuery();
				}


				// The index is created on every successful pass. If creating it throws, control
				// goes to the catch below like any other step and the user is offered a retry.
				cmd = new OleDbCommand("CREATE INDEX IX_Material_No_Dups ON MaterialLibrary " +
					"(MaterialID,MaterialName,MaterialWidth,MaterialHeight,MaterialThickness);", con, tran);
				cmd.ExecuteNonQuery();



				tran.Commit();

				DatabaseColumnsCreated = true;
			}
			catch (Exception e)
			{
				// forceExit stays false only if every column flag is true and
				// DatabaseColumnsCreated is true. An attempt that reached the column scan has
				// already reset DatabaseColumnsCreated to false, so any failure from that point on
				// sets forceExit. A failure before the scan keeps the flags from the previous
				// attempt.
				if (tran != null)
					tran.Rollback();

				// Check if the database is really corrupt and quit if it is
				if (DefaultSheetSizeColumnFound &&
					RemnantColumnFound &&
					InfiniteQuanityColumnFound &&
					NegativeQuantityColumnFound &&
					QuantityColumnFound &&
					RemnantShapeColumnFound &&
					DatabaseColumnsCreated)
					forceExit = false;
				else
					forceExit = true;

				// Returning true makes IsDatabaseOK call this check again. Cancel returns false
				// with dbIsOK still false.
				bool retry = (DialogResult.Retry == MessageBoxEx.Show(
					"maUpdateMDBFailed" +
					Environment.NewLine + Environment.NewLine +
					e.Message,
					"maUpdateMDBFailedCaption",
					MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning));
				return retry;		// If true, we'll retry, otherwise we'll fail.
			}
			finally
			{
				con.Close();
			}

			// Only this path sets dbIsOK. It returns false to end the retry loop in IsDatabaseOK.
			forceExit = false;
			dbIsOK = true;
			return false;
		}

		/// <summary>
		/// Returns a specific row from the ToolShop database (if it exists) given a unique material ID.
		/// </summary>
		/// <param name="materialID">The unique material number.</param>
		/// <returns>The matching row or <c>null</c> if there was a problem (or this is a corrupted or empty ToolShop database).</returns>
		public static ToolShopDataSet.MaterialLibraryRow FindByMaterialID(int materialID)
		{
			return FindByMaterialID(null, null, materialID);
		}

		/// <summary>
		/// Returns a specific row from the ToolShop database (if it exists) given a unique material ID.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="materialID">The unique material number.</param>
		/// <returns>The matching row or <c>null</c> if there was a problem (or this is a corrupted or empty ToolShop database).</returns>
		private static ToolShopDataSet.MaterialLibraryRow FindByMaterialID(OleDbConnection con, OleDbTransaction tran, int materialID)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			ToolShopDataSet.MaterialLibraryRow[] rows = null;


			// Without a caller connection this method opens and closes its own, and no transaction
			// is used. A caller-supplied connection must already be open, and it is left open.
			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				if (_wasConOpenedByMe)
					_con.Open();

				OleDbCommand cmd = new OleDbCommand();

				cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape " +
					"FROM MaterialLibrary " +
					"WHERE MaterialID = ?";

				// OLE DB binds each ? marker by position, and the @ names passed to AddWithValue
				// are only labels. In every command here, parameters must be added in the same
				// order as the ? markers in the text.
				cmd.Parameters.AddWithValue("@MaterialID", materialID);

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				ToolShopDataSet.MaterialLibraryDataTable dt = new ToolShopDataSet.MaterialLibraryDataTable();

				using (OleDbDataReader dr = cmd.ExecuteReader())
					dt.Load(dr);

				rows = (ToolShopDataSet.MaterialLibraryRow[])dt.Select(null, bindingSortString);
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}


			// MaterialID selects at most one row here. Any error, including a failed open, returns
			// null exactly as an unknown ID does.
			if (0 == rows.Length)
				return null;
			else
				return rows[0];
		}

		/// <summary>
		/// Finds all <c>MaterialLibraryRow</c> instances containing the specified material type and thickness.
		/// </summary>
		/// <param name="material">The material type.</param>
		/// <param name="thickness">The thickness of this material.</param>
		/// <param name="useDefaultSize">If true, select only sheets with the attribute <c>DefaultSheetSize</c> set to true.</param>
		/// <returns>All <c>MaterialLibraryRow</c> instances that match the specified criteria or <c>null</c> if there was an issue.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] FindByMaterialAndThickness(string material, double thickness, bool useDefaultSize)
		{
			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);

			ToolShopDataSet.MaterialLibraryRow[] rows = null;

			try
			{
				con.Open();

				OleDbCommand cmd = new OleDbCommand();

				cmd.Parameters.AddWithValue("@MaterialName", material.ToUpper());
				cmd.Parameters.AddWithValue("@MaterialThickness", thickness);

				// The third ? binds to the DefaultSheetSize parameter added inside this branch,
				// after name and thickness. Returns null on any error and an empty array when
				// nothing matches.
				if (useDefaultSize)
				{
					cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
						"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
						"RemnantShape " +
						"FROM MaterialLibrary WHERE MaterialName = ? AND MaterialThickness = ? AND DefaultSheetSize = ?";
					cmd.Parameters.AddWithValue("@DefaultSheetSize", true);
				}
				else
					cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
						"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
						"RemnantShape " +
						"FROM MaterialLibrary WHERE MaterialName = ? AND MaterialThickness = ?";

				cmd.Connection = con;

				ToolShopDataSet.MaterialLibraryDataTable dt = new ToolShopDataSet.MaterialLibraryDataTable();

				using (OleDbDataReader dr = cmd.ExecuteReader())
					dt.Load(dr);

				rows = (ToolShopDataSet.MaterialLibraryRow[])dt.Select(null, bindingSortString);
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				con.Close();
			}

			return rows;
		}

		/// <summary>
		/// Finds all <c>MaterialLibraryRow</c> instances containing the specified material type, thickness, width and height attrinutes.
		/// </summary>
		/// <param name="material">The material type, e.g. MATST: Mississippian.</param>
		/// <param name="thickness">The thickness of the material in decimal inches.</param>
		/// <param name="width">The width of the material in decimal inches.</param>
		/// <param name="height">The height of the material in decimal inches.</param>
		/// <param name="isRemnant">Set to <c>true</c> if we only want remnants back from the database search.</param>
		/// <param name="neededQuantity">The needed quantity of this sheet size, i.e. would be greater than 1 is we discover that the
		/// material library shouldn't be modified because another plank (or planks) used it from the inventory.</param>
		/// <returns>All <c>MaterialLibraryRow</c> instances that match the criteria specified.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] Find(string material, double thickness, double width, double height, bool isRemnant, int neededQuantity)
		{
			return Find(null, null, material, thickness, width, height, isRemnant, neededQuantity);
		}

		/// <summary>
		/// Finds all <c>MaterialLibraryRow</c> instances containing the specified material type, thickness, width and height attrinutes.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="material">The material type, e.g. MATST: Mississippian.</param>
		/// <param name="thickness">The thickness of the material in decimal inches.</param>
		/// <param name="width">The width of the material in decimal inches.</param>
		/// <param name="height">The height of the material in decimal inches.</param>
		/// <param name="isRemnant">Set to <c>true</c> if we only want remnants back from the database search.</param>
		/// <param name="neededQuantity">The needed quantity of this sheet size, i.e. would be greater than 1 is we discover that the
		/// material library shouldn't be modified because another plank (or planks) used it from the inventory.</param>
		/// <returns>All <c>MaterialLibraryRow</c> instances that match the criteria specified.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] Find(OleDbConnection con, OleDbTransaction tran, string material, double thickness, double width, double height, bool isRemnant, int neededQuantity)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			ToolShopDataSet.MaterialLibraryRow[] rows = null;


			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				if (_wasConOpenedByMe)
					_con.Open();

				OleDbCommand cmd = new OleDbCommand();

				// These parameters are added before the command text is set, which works because
				// binding happens at execution. Their order must still follow the ? markers: name,
				// thickness, width, height, remnant.
				cmd.Parameters.AddWithValue("@MaterialName", material.ToUpper());
				cmd.Parameters.AddWithValue("@MaterialThickness", thickness);
				cmd.Parameters.AddWithValue("@MaterialWidth", width);
				cmd.Parameters.AddWithValue("@MaterialHeight", height);
				cmd.Parameters.AddWithValue("@IsRemnant", isRemnant);

				cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape " +
					"FROM MaterialLibrary " +
					"WHERE MaterialName = ? " +
					"AND MaterialThickness = ? " +
					"AND MaterialWidth = ? AND MaterialHeight = ? " +
					"AND Remnant = ?";

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				ToolShopDataSet.MaterialLibraryDataTable dt = new ToolShopDataSet.MaterialLibraryDataTable();

				using (OleDbDataReader dr = cmd.ExecuteReader())
					dt.Load(dr);

				string filterString = string.Empty;

				// The SQL already restricts Remnant to isRemnant, so this second filter only
				// narrows non-remnant searches. For example, isRemnant false with neededQuantity 2
				// keeps only sheets whose stock is counted (InfiniteQuantity false). With
				// neededQuantity 0 every non-remnant match is returned, infinite ones included.
				if (isRemnant)
					filterString = "Remnant = true";
				else if (neededQuantity > 0)
					filterString = "Remnant = false AND InfiniteQuantity = false";
				else
					filterString = null;

				rows = (ToolShopDataSet.MaterialLibraryRow[])dt.Select(filterString, bindingSortString);
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}


			return rows;
		}

		/// <summary>
		/// Gets all <c>MaterialLibraryRow</c> instances from the ToolShop database.
		/// </summary>
		/// <returns>All <c>MaterialLibraryRow</c> instances in the database or <c>null</c>
		/// if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] GetRows()
		{
			return GetRows(null, null, null);
		}

		/// <summary>
		/// Gets all <c>MaterialLibraryRow</c> instances with the specified material type
		/// from the ToolShop database.
		/// </summary>
		/// <param name="material">The material type selector.</param>
		/// <returns>All <c>MaterialLibraryRow</c> instances in the database with a specific material type
		/// or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] GetRows(string material)
		{
			return GetRows(null, null, material);
		}

		/// <summary>
		/// Gets all <c>MaterialLibraryRow</c> instances with the specified material type
		/// from the ToolShop database.  This version allows us to use database transactions.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="material">The material type selector (if <c>null</c> select all).</param>
		/// <returns>All <c>MaterialLibraryRow</c> instances in the database with a specific material type
		/// or <c>null</c> if there was a problem.</returns>
		private static ToolShopDataSet.MaterialLibraryRow[] GetRows(OleDbConnection con, OleDbTransaction tran, string material)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			ToolShopDataSet.MaterialLibraryRow[] rows = null;


			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				if (_wasConOpenedByMe)
					_con.Open();

				OleDbCommand cmd = new OleDbCommand();

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				// A null material selects the whole table. The SQL ORDER BY is replaced by the
				// MaterialName sort in the Select below, so the final order is by name only.
				if (null == material)
					cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
						"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
						"RemnantShape " +
						"FROM MaterialLibrary ORDER BY MaterialName, MaterialThickness, MaterialWidth, MaterialHeight";
				else
				{
					cmd.CommandText = "SELECT MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
						"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
						"RemnantShape " +
						"FROM MaterialLibrary WHERE MaterialName = ?";

					cmd.Parameters.AddWithValue("@MaterialName", material.ToUpper());
				}


				ToolShopDataSet.MaterialLibraryDataTable dt = new ToolShopDataSet.MaterialLibraryDataTable();

				using (OleDbDataReader dr = cmd.ExecuteReader())
					dt.Load(dr);

				// The rows come from a new table each call. Changing them does not affect
				// dataSet.MaterialLibrary or the database until they are passed to Update.
				rows = (ToolShopDataSet.MaterialLibraryRow[])dt.Select(null, bindingSortString);
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}


			return rows;
		}

		/// <summary>
		/// Gets all <c>MaterialLibraryRow</c> instances with the specified material type and thickness
		/// from the ToolShop database.
		/// </summary>
		/// <param name="material">The material type selector.</param>
		/// <param name="thickness">The material thickness selector.</param>
		/// <returns>All <c>MaterialLibraryRow</c> instances in the database with a specific material type and thickness
		/// or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] GetRows(string material, double thickness)
		{
			return FindByMaterialAndThickness(material, thickness, false);
		}

		/// <summary>
		/// Gets the first X <c>MaterialLibraryRow</c> instances from the ToolShop database.
		/// </summary>
		/// <param name="rowCount">The number of rows to return.  If 0 or less, return all rows.</param>
		/// <returns>The first X <c>MaterialLibraryRow</c> instances in the database or <c>null</c>
		/// if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow[] GetFirstXRows(int rowCount)
		{
			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);

			ToolShopDataSet.MaterialLibraryRow[] rows = null;
			try
			{
				con.Open();
				OleDbCommand cmd = new OleDbCommand();

				// TOP is applied after the SQL ORDER BY, so "first" means first by name,
				// thickness, width and height. For example, rowCount 5 gives SELECT TOP 5 .... A
				// rowCount of 0 or less adds no TOP and returns all rows.
				cmd.CommandText = "SELECT " + (0 < rowCount ? "TOP " + rowCount.ToString() + " " : String.Empty) +
					"MaterialID, MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape " +
					"FROM MaterialLibrary ORDER BY MaterialName, MaterialThickness, MaterialWidth, MaterialHeight";
				cmd.Connection = con;

				ToolShopDataSet.MaterialLibraryDataTable dt = new ToolShopDataSet.MaterialLibraryDataTable();

				using (OleDbDataReader dr = cmd.ExecuteReader())
					dt.Load(dr);

				rows = (ToolShopDataSet.MaterialLibraryRow[])dt.Select(null, bindingSortString);
			}
			catch (Exception)
			{
				return null;
			}
			finally
			{
				con.Close();
			}


			return rows;
		}


		/// <summary>
		/// Add and save a new instance to the backing <c>dataSet.MaterialLibrary</c> table (and write out to Access .mdb file as well) given specfiic attributes.
		/// </summary>
		/// <param name="name">The material type (e.g. Mississippian, Titanium, etc.).</param>
		/// <param name="width">The width of the material instance.</param>
		/// <param name="height">The height of the material instance.</param>
		/// <param name="thickness">The thickness of the material instance.</param>
		/// <param name="defaultSheetSize">Defines if this sheet size is the default available default sheet size provided this is not a remnant.</param>
		/// <param name="remnant">Determines if this is a remmnant.</param>
		/// <param name="infiniteQuantity">Determines if this material has infinite quantity.</param>
		/// <param name="negativeQuantity">Determines if this material should be decremented or incremented when the infinite quantity is <c>true</c>.</param>
		/// <param name="quantity">The number of units for this material attribute.</param>
		/// <param name="remnantShape">The remnant shape serialized.</param>
		/// <returns>The newly created row or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow Add(string material, double width, double height, double thickness, bool defaultSheetSize, bool remnant, bool infiniteQuantity, bool negativeQuantity, int quantity, string remnantShape)
		{
			return Add(null, null, material, width, height, thickness, defaultSheetSize, remnant, infiniteQuantity, negativeQuantity, quantity, remnantShape);
		}

		/// <summary>
		/// Add and save a new instance to the backing <c>dataSet.MaterialLibrary</c> table (and write out to Access .mdb file as well) given specfiic attributes.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="material">The material type (e.g. Mississippian, Titanium, etc.).</param>
		/// <param name="width">The width of the material instance.</param>
		/// <param name="height">The height of the material instance.</param>
		/// <param name="thickness">The thickness of the material instance.</param>
		/// <param name="defaultSheetSize">Defines if this sheet size is the default available default sheet size provided this is not a remnant.</param>
		/// <param name="remnant">Determines if this is a remmnant.</param>
		/// <param name="infiniteQuantity">Determines if this material has infinite quantity.</param>
		/// <param name="negativeQuantity">Determines if this material should be decremented or incremented when the infinite quantity is <c>true</c>.</param>
		/// <param name="quantity">The number of units for this material attribute.</param>
		/// <param name="remnantShape">The remnant shape serialized.</param>
		/// <returns>The newly created row or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow Add(OleDbConnection con, OleDbTransaction tran, string material, double width, double height, double thickness, bool defaultSheetSize, bool remnant, bool infiniteQuantity, bool negativeQuantity, int quantity, string remnantShape)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			ToolShopDataSet.MaterialLibraryRow row = null;

			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				// The transaction is opened here only when this method also opened the connection.
				// With a caller-supplied connection, the caller's transaction is used and the
				// caller commits it.
				if (_wasConOpenedByMe)
				{
					_con.Open();
					_tran = _con.BeginTransaction(IsolationLevel.ReadCommitted);
				}

				OleDbCommand cmd = new OleDbCommand();

				cmd.CommandText = "INSERT INTO MaterialLibrary " +
					"(MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape) " +
					"VALUES (?,?,?,?,?,?,?,?,?,?,?)";

				cmd.Parameters.AddWithValue("@MaterialName", material.ToUpper());
				cmd.Parameters.AddWithValue("@MaterialWidth", width);
				cmd.Parameters.AddWithValue("@MaterialHeight", height);

				cmd.Parameters.AddWithValue("@MaterialThickness", thickness);
				cmd.Parameters.AddWithValue("@TextureID", 0);			// Indicates default texture

				cmd.Parameters.AddWithValue("@DefaultSheetSize", defaultSheetSize);
				cmd.Parameters.AddWithValue("@Remnant", remnant);
				cmd.Parameters.AddWithValue("@InfiniteQuantity", infiniteQuantity);
				cmd.Parameters.AddWithValue("@NegativeQuantity", negativeQuantity);
				cmd.Parameters.AddWithValue("@Quantity", quantity);
				cmd.Parameters.AddWithValue("@RemnantShape", remnantShape);

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				cmd.ExecuteNonQuery();


				// Get back the identity value and retrieve the row that matches this unique ID (used in our row instance)
				cmd = new OleDbCommand("SELECT @@identity", _con, _tran);

				// @@IDENTITY is read on the same connection and transaction straight after the
				// INSERT. Any other insert on this connection in between would change the value it
				// returns. The row is then read back inside the same transaction, so it can be
				// seen before the commit.
				int lastInsertedID = (int)cmd.ExecuteScalar();


				row = FindByMaterialID(_con, _tran, lastInsertedID);


				if (_wasConOpenedByMe)
					_tran.Commit();
			}
			catch (Exception)
			{
				// With a caller-supplied connection the exception is rethrown so the caller can
				// roll back its wider transaction. With its own connection the insert is rolled
				// back and null is returned.
				if (_wasConOpenedByMe)
				{
					if (_tran != null)
						_tran.Rollback();
				}
				else
					throw;
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}

			return row;
		}


		/// <summary>
		/// Add and save a new instance to the backing <c>dataSet.MaterialLibrary</c> table (and write out to Access .mdb file as well) given specific attributes.
		/// </summary>
		/// <param name="material">The material type (e.g. Mississippian, Titanium, etc.).</param>
		/// <param name="width">The width of the material instance.</param>
		/// <param name="height">The height of the material instance.</param>
		/// <param name="thickness">The thickness of the material instance.</param>
		/// <returns>The newly created row or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow AddRemnant(string material, double width, double height, double thickness)
		{
			return AddRemnant(null, null, material, width, height, thickness);
		}

		/// <summary>
		/// Add and save a new instance to the backing <c>dataSet.MaterialLibrary</c> table (and write out to Access .mdb file as well) given specfiic attributes.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="material">The material type (e.g. Mississippian, Titanium, etc.).</param>
		/// <param name="width">The width of the material instance.</param>
		/// <param name="height">The height of the material instance.</param>
		/// <param name="thickness">The thickness of the material instance.</param>
		/// <returns>The newly created row or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow AddRemnant(OleDbConnection con, OleDbTransaction tran, string material, double width, double height, double thickness)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			ToolShopDataSet.MaterialLibraryRow row = null;

			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				if (_wasConOpenedByMe)
				{
					_con.Open();
					_tran = _con.BeginTransaction(IsolationLevel.ReadCommitted);
				}

				OleDbCommand cmd = new OleDbCommand();

				cmd.CommandText = "INSERT INTO MaterialLibrary " +
					"(MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape) " +
					"VALUES (?,?,?,?,?,?,?,?,?,?,?)";

				cmd.Parameters.AddWithValue("@MaterialName", material.ToUpper());
				cmd.Parameters.AddWithValue("@MaterialWidth", width);
				cmd.Parameters.AddWithValue("@MaterialHeight", height);

				cmd.Parameters.AddWithValue("@MaterialThickness", thickness);
				cmd.Parameters.AddWithValue("@TextureID", 0);			// Indicates default texture

				// These fixed values match the remnant rule in DatasetCheckRemnantOption: one
				// piece, not infinite, not negative, never the default sheet.
				cmd.Parameters.AddWithValue("@DefaultSheetSize", false);
				cmd.Parameters.AddWithValue("@Remnant", true);
				cmd.Parameters.AddWithValue("@InfiniteQuantity", false);
				cmd.Parameters.AddWithValue("@NegativeQuantity", false);
				cmd.Parameters.AddWithValue("@Quantity", 1);
				cmd.Parameters.AddWithValue("@RemnantShape", string.Empty);

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				cmd.ExecuteNonQuery();


				// Get back the identity value and retrieve the row that matches this unique ID (used in our row instance)
				cmd = new OleDbCommand("SELECT @@identity", _con, _tran);

				int lastInsertedID = (int)cmd.ExecuteScalar();


				row = FindByMaterialID(_con, _tran, lastInsertedID);


				if (_wasConOpenedByMe)
					_tran.Commit();
			}
			catch (Exception)
			{
				if (_wasConOpenedByMe)
				{
					if (_tran != null)
						_tran.Rollback();
				}
				else
					throw;
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}

			return row;
		}

		/// <summary>
		/// Add and save a new instance to the backing <c>dataSet.MaterialLibrary</c> table (and write out to Access .mdb file as well) given a <c>Material</c> instance.
		/// </summary>
		/// <param name="material">The <c>Material</c> instance to add to the <c>dataSet.MaterialLibrary</c> table.</param>
		/// <returns>The newly created row or <c>null</c> if there was a problem.</returns>
		public static ToolShopDataSet.MaterialLibraryRow Add(Material material)
		{
			// First see if this sheet exists (which means it is ndt a remnant but a new sheet size) &#150; if there were
			// multiple finds, look for an exact match and use the one that works, otherwise on first find,
			// use that.  I hope that this is what the users would expect but we can't be sure.
			foreach (ToolShopDataSet.MaterialLibraryRow row in MaterialLibrary.FindByMaterialAndThickness(material.Name, material.Thickness, false))
			{
				// A match by ID means this material is already stored, so its stock goes up by one
				// instead of a new row being inserted. For example, Quantity 3 becomes 4 and is
				// written back through Update. A row with InfiniteQuantity set is returned
				// unchanged, because its quantity is not counted.
				if (material.Id == row.MaterialID)
				{
					// Just add 1 to its inventory
					if (row.InfiniteQuantity)			// This should never happen ... as it would indicate we are replacing an exiting sheet with a remnant (and thus we should all be talking about AddRemnant(...) instead).
						return row;
					else
					{
						// The increment changes the row read from the database, and Update writes
						// the whole row back by MaterialID.
						row.Quantity += 1;
						Update(row);

						return row;
					}
				}
			}


			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
            OleDbTransaction tran = null;

            ToolShopDataSet.MaterialLibraryRow row1 = null;

			try
			{
				con.Open();
				tran = con.BeginTransaction(IsolationLevel.ReadCommitted);

				OleDbCommand cmd = new OleDbCommand();

				cmd.CommandText = "INSERT INTO MaterialLibrary " +
					"(MaterialName, MaterialWidth, MaterialHeight, MaterialThickness, TextureID, " +
					"DefaultSheetSize, Remnant, InfiniteQuantity, NegativeQuantity, Quantity, " +
					"RemnantShape) " +
					"VALUES (?,?,?,?,?,?,?,?,?,?,?)";

				cmd.Parameters.AddWithValue("@MaterialName", material.Name.ToUpper());
				cmd.Parameters.AddWithValue("@MaterialWidth", material.Width);
				cmd.Parameters.AddWithValue("@MaterialHeight", material.Height);

				cmd.Parameters.AddWithValue("@MaterialThickness", material.Thickness);
				cmd.Parameters.AddWithValue("@TextureID", material.TextureID ?? 0);

				cmd.Parameters.AddWithValue("@DefaultSheetSize", false);
				cmd.Parameters.AddWithValue("@Remnant", material.IsRemnant);
				// A new remnant is stored as one finite piece (Quantity 1, InfiniteQuantity
				// false). A new full sheet is stored as infinite with Quantity 0. Both follow the
				// option rules enforced by the Dataset Check methods.
				cmd.Parameters.AddWithValue("@InfiniteQuantity", !material.IsRemnant);
				cmd.Parameters.AddWithValue("@NegativeQuantity", false);
				cmd.Parameters.AddWithValue("@Quantity", (material.IsRemnant ? 1 : 0));
				cmd.Parameters.AddWithValue("@RemnantShape", material.RemnantShape);

				cmd.Connection = con;
				cmd.Transaction = tran;

				cmd.ExecuteNonQuery();


				// Get back the identity value and retrieve the row that matches this unique ID (used in our row instance)
				cmd = new OleDbCommand("SELECT @@identity", con, tran);

                int lastInsertedID = (int)cmd.ExecuteScalar();
                // The caller's Material instance receives the new MaterialID before the
                // transaction commits.
                material.SetId(lastInsertedID);

                row1 = FindByMaterialID(con, tran, lastInsertedID);


                tran.Commit();
            }
			catch (Exception)
			{
                if (tran != null)
                    tran.Rollback();
            }
			finally
			{
				con.Close();
			}

            return row1;
        }

		/// <summary>
		/// Removes a specific material given the <c>Material</c> instance but doesn't remove it back to the original source dataset.  Also
		/// removes the specified material from the MDB database &#150; thus does not keep it's ID value.
		/// </summary>
		/// <param name="material">The <c>Material</c> instance to remove.</param>
		/// <returns><c>true</c> on success.</returns>
		public static bool Remove(Material material)
		{
			OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
			OleDbTransaction tran = null;

			ToolShopDataSet.MaterialLibraryRow row = null;

			try
			{
				con.Open();

				tran = con.BeginTransaction(IsolationLevel.ReadCommitted);

				// The lookup runs inside the same transaction as the delete. An unknown ID commits
				// an empty transaction and returns false.
				row = FindByMaterialID(con, tran, material.Id);

				bool success = false;

				// Remove is given this method's connection and transaction, so its errors are
				// rethrown here and end in the rollback below.
				if (row != null)
					success = Remove(con, tran, row);

				tran.Commit();

				return success;
			}
			catch (Exception)
			{
				if (tran != null)
					tran.Rollback();

				return false;
			}
			finally
			{
				con.Close();
			}
		}

		public static bool Remove(ToolShopDataSet.MaterialLibraryRow row)
		{
			return Remove(null, null, row);
		}

		/// <summary>
		/// Removes a specific material given the <c>Material</c> instance but doesn't remove it back to the original source dataset.  Also
		/// removes the specified material from the MDB database &#150; thus does not keep it's ID value.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="row">The row to delete.</param>
		/// <returns><c>true</c> on success.</returns>
		private static bool Remove(OleDbConnection con, OleDbTransaction tran, ToolShopDataSet.MaterialLibraryRow row)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				if (_wasConOpenedByMe)
				{
					_con.Open();
					_tran = _con.BeginTransaction(IsolationLevel.ReadCommitted);
				}

				OleDbCommand cmd = new OleDbCommand();

				// Only row.MaterialID is used. The record is deleted from the database file, while
				// the DataRow itself and dataSet.MaterialLibrary are left as they are.
				cmd.CommandText = "DELETE FROM MaterialLibrary WHERE MaterialID = ?";

				cmd.Parameters.AddWithValue("@MaterialID", row.MaterialID);

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				cmd.ExecuteNonQuery();

				if (_wasConOpenedByMe)
					_tran.Commit();

				// true means the DELETE ran without error, not that a record matched the ID.
				return true;
			}
			catch (Exception)
			{
				if (_wasConOpenedByMe)
				{
					if (_tran != null)
						_tran.Rollback();
				}
				else
					throw;

				return false;
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}
		}


		/// <summary>
		/// Updates one row in the MaterialLibrary table.
		/// </summary>
		/// <param name="row">The row to use in the update process.</param>
		public static void Update(ToolShopDataSet.MaterialLibraryRow row)
		{
			Update(null, null, row);
		}

		/// <summary>
		/// Updates one row in the MaterialLibrary table.
		/// </summary>
		/// <param name="con">The database connection &#150; normally this is
		/// passed in as part of a broader instrcutions entered as a database transaction
		/// but can also be <c>null</c>.  If the latter, no transactions are used.</param>
		/// <param name="tran">The database transaction context &#150; should be null if the <c>con</c> parameter is <c>null</c>.</param>
		/// <param name="row">The row to use in the update process.</param>
		public static void Update(OleDbConnection con, OleDbTransaction tran, ToolShopDataSet.MaterialLibraryRow row)
		{
			OleDbConnection _con = con;
			OleDbTransaction _tran = tran;
			bool _wasConOpenedByMe = false;

			if (null == _con)
			{
				_con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				_wasConOpenedByMe = true;
			}

			try
			{
				if (_wasConOpenedByMe)
				{
					_con.Open();
					_tran = _con.BeginTransaction(IsolationLevel.ReadCommitted);
				}

				OleDbCommand cmd = new OleDbCommand();

				cmd.CommandText = "UPDATE MaterialLibrary SET " +
					"MaterialName = ?, " +
					"MaterialWidth = ?, " +
					"MaterialHeight = ?, " +
					"MaterialThickness = ?, " +
					"TextureID = ?, " +
					"DefaultSheetSize = ?, " +
					"Remnant = ?, " +
					"InfiniteQuantity = ?, " +
					"NegativeQuantity = ?, " +
					"Quantity = ?, " +
					"RemnantShape = ? " +
					"WHERE MaterialID = ?";

				// This parameter list mirrors the SET list, with MaterialID last for the WHERE
				// clause. Adding a column means adding its parameter at the same position. The
				// typed-row getters used here throw on DBNull, so every column of the row must
				// hold a value before Update is called.
				cmd.Parameters.AddWithValue("@MaterialName", row.MaterialName.ToUpper());
				cmd.Parameters.AddWithValue("@MaterialWidth", row.MaterialWidth);
				cmd.Parameters.AddWithValue("@MaterialHeight", row.MaterialHeight);

				cmd.Parameters.AddWithValue("@MaterialThickness", row.MaterialThickness);
				cmd.Parameters.AddWithValue("@TextureID", row.TextureID);

				cmd.Parameters.AddWithValue("@DefaultSheetSize", row.DefaultSheetSize);
				cmd.Parameters.AddWithValue("@Remnant", row.Remnant);
				cmd.Parameters.AddWithValue("@InfiniteQuantity", row.InfiniteQuantity);
				cmd.Parameters.AddWithValue("@NegativeQuantity", row.NegativeQuantity);
				cmd.Parameters.AddWithValue("@Quantity", row.Quantity);
				cmd.Parameters.AddWithValue("@RemnantShape", row.RemnantShape);

				cmd.Parameters.AddWithValue("@MaterialID", row.MaterialID);

				cmd.Connection = _con;
				cmd.Transaction = _tran;

				cmd.ExecuteNonQuery();

				if (_wasConOpenedByMe)
					_tran.Commit();
			}
			catch (Exception e)
			{
				// With a caller-supplied connection the exception is rethrown. With its own
				// connection the change is rolled back and reported in a message box, and the
				// caller gets no indication of failure.
				if (_wasConOpenedByMe)
				{
					if (_tran != null)
						_tran.Rollback();
				}
				else
					throw;

				MessageBoxEx.Show("maUpdateFailed" + Environment.NewLine + e.Message, "maUpdateFailedCaption");
			}
			finally
			{
				if (_wasConOpenedByMe)
					_con.Close();
			}
		}

		/// <summary>
		/// Gets the number of rows in the table.
		/// </summary>
		/// <value>The count (rows) in the table.</value>
		public static int Count
		{
			get
			{
				OleDbCommand cmd;
				object result;

				OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				try
				{
					con.Open();
					cmd = new OleDbCommand();

					cmd.CommandText = "SELECT Count(MaterialID) FROM MaterialLibrary";
					cmd.Connection = con;

					result = cmd.ExecuteScalar();

					// 0 stands for both an empty table and a failed query.
					return null == result || result.GetType() == typeof(DBNull) ? 0 : (int)result;
				}
				catch (Exception)
				{
					return 0;
				}
				finally
				{
					con.Close();
				}
			}
		}

		/// <summary>
		/// Gets all distinct thicknesses defined for a specific material.
		/// </summary>
		/// <param name="material">The material type.</param>
		/// <returns>All material thicknesses for the specified material type.</returns>
		public static List<double> GetMaterialThicknesses(string material)
		{
			ToolShopDataSet.MaterialLibraryRow[] rows = GetRows(material);

			List<double> thicknesses = new List<double>();

			// GetRows returns null when the query fails. Duplicate thicknesses are dropped in
			// first-seen order.
			if (rows.Length > 0)
				foreach (ToolShopDataSet.MaterialLibraryRow row in rows)
					if (!thicknesses.Contains(row.MaterialThickness))
						thicknesses.Add(row.MaterialThickness);

			return thicknesses;
		}

		/// <summary>
		/// Gets a distinct list of materials as a <c>List</c> object (of strings).
		/// </summary>
		/// <value>All named materials in the database as a string list.</value>
		public static IList<string> DistinctMaterials
		{
			get
			{
				OleDbCommand cmd;

				OleDbConnection con = new OleDbConnection(Globals.ToolShopConnectionString_Local);
				List<string> list = new List<string>();

				try
				{
					con.Open();

					cmd = new OleDbCommand();
					cmd.CommandText = "SELECT DISTINCT MaterialName FROM MaterialLibrary ORDER BY MaterialName";
					cmd.Connection = con;

					DataTable table = new DataTable();

					using (OleDbDataReader dr = cmd.ExecuteReader())
						table.Load(dr);


					foreach (DataRow materialLibraryRow in table.Rows)
						if ((null != materialLibraryRow) && (materialLibraryRow["MaterialName"].GetType() != typeof(DBNull)))
							list.Add(materialLibraryRow["MaterialName"].ToString());


					return list;
				}
				catch (Exception)
				{
					// On failure the list gathered so far is returned, so an empty list may also
					// mean the query failed.
					return list;
				}
				finally
				{
					con.Close();
				}
			}
		}

		#endregion
	}
}
