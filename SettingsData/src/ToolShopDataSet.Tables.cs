// The parts of the typed ToolShopDataSet that none of its slices holds: the data set body, the
// tables whose rows the slices define, their change events, and the LayerLibrary table.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace SettingsData
{
    public partial class ToolShopDataSet
    {
        /// <summary>
        /// Each table is created once in the constructor and never replaced in this code, so the
        /// properties below never return null.
        /// </summary>
        private AccessoriesDataTable tableAccessories;
        private ContractDataTable tableContract;
        private CurrentCustomerDataTable tableCurrentCustomer;
        private CurrentToolsDataTable tableCurrentTools;
        private CustomersDataTable tableCustomers;
        private MaterialLibraryDataTable tableMaterialLibrary;
        private McodesDataTable tableMcodes;
        private SheetsDataTable tableSheets;
        private StrategyDataTable tableStrategy;
        private ToolChangerDataTable tableToolChanger;
        private ToolChangerOldDataTable tableToolChangerOld;
        private ToolLibraryDataTable tableToolLibrary;
        private ToolTypeDataTable tableToolType;
        private LayerLibraryDataTable tableLayerLibrary;

        /// <summary>
        /// Tables are added in this order, which fixes their index in Tables and the order DataSet
        /// writes them as XML. DataSetName becomes the root element of that XML.
        /// </summary>
        public ToolShopDataSet()
        {
            this.DataSetName = "ToolShopDataSet";
            this.tableAccessories = new AccessoriesDataTable();
            base.Tables.Add(this.tableAccessories);
            this.tableContract = new ContractDataTable();
            base.Tables.Add(this.tableContract);
            this.tableCurrentCustomer = new CurrentCustomerDataTable();
            base.Tables.Add(this.tableCurrentCustomer);
            this.tableCurrentTools = new CurrentToolsDataTable();
            base.Tables.Add(this.tableCurrentTools);
            this.tableCustomers = new CustomersDataTable();
            base.Tables.Add(this.tableCustomers);
            this.tableMaterialLibrary = new MaterialLibraryDataTable();
            base.Tables.Add(this.tableMaterialLibrary);
            this.tableMcodes = new McodesDataTable();
            base.Tables.Add(this.tableMcodes);
            this.tableSheets = new SheetsDataTable();
            base.Tables.Add(this.tableSheets);
            this.tableStrategy = new StrategyDataTable();
            base.Tables.Add(this.tableStrategy);
            this.tableToolChanger = new ToolChangerDataTable();
            base.Tables.Add(this.tableToolChanger);
            this.tableToolChangerOld = new ToolChangerOldDataTable();
            base.Tables.Add(this.tableToolChangerOld);
            this.tableToolLibrary = new ToolLibraryDataTable();
            base.Tables.Add(this.tableToolLibrary);
            this.tableToolType = new ToolTypeDataTable();
            base.Tables.Add(this.tableToolType);
            // Added last, so it takes the highest index in Tables. Inserting a table anywhere
            // above shifts the positions of every table after it.
            this.tableLayerLibrary = new LayerLibraryDataTable();
            base.Tables.Add(this.tableLayerLibrary);
        }

        /// <summary>
        /// These return the fields set in the constructor. Each table object stays the same for the
        /// life of the data set.
        /// </summary>
        public AccessoriesDataTable Accessories { get { return this.tableAccessories; } }
        public ContractDataTable Contract { get { return this.tableContract; } }
        public CurrentCustomerDataTable CurrentCustomer { get { return this.tableCurrentCustomer; } }
        public CurrentToolsDataTable CurrentTools { get { return this.tableCurrentTools; } }
        public CustomersDataTable Customers { get { return this.tableCustomers; } }
        public MaterialLibraryDataTable MaterialLibrary { get { return this.tableMaterialLibrary; } }
        public McodesDataTable Mcodes { get { return this.tableMcodes; } }
        public SheetsDataTable Sheets { get { return this.tableSheets; } }
        public StrategyDataTable Strategy { get { return this.tableStrategy; } }
        public ToolChangerDataTable ToolChanger { get { return this.tableToolChanger; } }
        public ToolChangerOldDataTable ToolChangerOld { get { return this.tableToolChangerOld; } }
        public ToolLibraryDataTable ToolLibrary { get { return this.tableToolLibrary; } }
        public ToolTypeDataTable ToolType { get { return this.tableToolType; } }
        public LayerLibraryDataTable LayerLibrary { get { return this.tableLayerLibrary; } }

        public partial class AccessoriesDataTable : DataTable, IEnumerable
        {
            private DataColumn columnNumber;
            private DataColumn columnName;
            private DataColumn columnDefault_State;
            private DataColumn columnMomentary_On_Command;
            private DataColumn columnMomentary_Off_Command;
            private DataColumn columnMomentary_On_Delay;
            private DataColumn columnMomentary_Off_Delay;
            private DataColumn columnAlways_On_command;
            private DataColumn columnAlways_Off_command;
            private DataColumn columnAlways_On_Delay;
            private DataColumn columnAlways_Off_Delay;
            private DataColumn columnPower_command;
            private DataColumn columnOutput_Status_bit;
            private DataColumn columnTrigger_status_bit;

            /// <summary>
            /// TableName is set before any column exists. InitClass runs between BeginInit and
            /// EndInit, so the columns are set up as one initialization of the table.
            /// </summary>
            public AccessoriesDataTable()
            {
                this.TableName = "Accessories";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// The column properties return cached fields, which are valid once InitClass or
            /// InitVars has run. Indexing a row by these avoids a lookup by name.
            /// </summary>
            public DataColumn NumberColumn { get { return this.columnNumber; } }

            public DataColumn NameColumn { get { return this.columnName; } }

            public DataColumn Default_StateColumn { get { return this.columnDefault_State; } }

            public DataColumn Momentary_On_CommandColumn { get { return this.columnMomentary_On_Command; } }

            public DataColumn Momentary_Off_CommandColumn { get { return this.columnMomentary_Off_Command; } }

            public DataColumn Momentary_On_DelayColumn { get { return this.columnMomentary_On_Delay; } }

            public DataColumn Momentary_Off_DelayColumn { get { return this.columnMomentary_Off_Delay; } }

            public DataColumn Always_On_commandColumn { get { return this.columnAlways_On_command; } }

            public DataColumn Always_Off_commandColumn { get { return this.columnAlways_Off_command; } }

            public DataColumn Always_On_DelayColumn { get { return this.columnAlways_On_Delay; } }

            public DataColumn Always_Off_DelayColumn { get { return this.columnAlways_Off_Delay; } }

            public DataColumn Power_commandColumn { get { return this.columnPower_command; } }

            public DataColumn Output_Status_bitColumn { get { return this.columnOutput_Status_bit; } }

            public DataColumn Trigger_status_bitColumn { get { return this.columnTrigger_status_bit; } }

            /// <summary>
            /// Rows.Count includes rows marked Deleted until AcceptChanges removes them. Reading
            /// values of such a row by index throws DeletedRowInaccessibleException.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder makes every row of this table an
            /// AccessoriesRow. An index outside 0..Count-1 throws from Rows.
            /// </summary>
            public AccessoriesRow this[int index] { get { return (AccessoriesRow)this.Rows[index]; } }

            /// <summary>
            /// The four typed events fire after the matching untyped DataTable event, and only when
            /// at least one handler is attached.
            /// </summary>
            public event AccessoriesRowChangeEventHandler AccessoriesRowChanging;

            public event AccessoriesRowChangeEventHandler AccessoriesRowChanged;

            public event AccessoriesRowChangeEventHandler AccessoriesRowDeleting;

            public event AccessoriesRowChangeEventHandler AccessoriesRowDeleted;

            /// <summary>
            /// Rows.Add throws if the row already belongs to a table or was made by another table's
            /// NewRow.
            /// </summary>
            public void AddAccessoriesRow(AccessoriesRow row) { this.Rows.Add(row); }

            /// <summary>
            /// The new row is detached. It has this table's columns, all DBNull, and is neither
            /// counted nor enumerated until it is added.
            /// </summary>
            public AccessoriesRow NewAccessoriesRow() { return (AccessoriesRow)this.NewRow(); }

            /// <summary>
            /// Rebinds the fields to columns that already exist, looking each one up by name. The
            /// indexer returns null for a missing name, so each string must match InitClass
            /// exactly, spaces included.
            /// </summary>
            internal void InitVars()
            {
                this.columnNumber = base.Columns["Number"];
                this.columnName = base.Columns["Name"];
                // DataSet XML encodes each space in a column name as _x0020_, so "Default State"
                // is written as the element Default_x0020_State.
                this.columnDefault_State = base.Columns["Default State"];
                this.columnMomentary_On_Command = base.Columns["Momentary On Command"];
                this.columnMomentary_Off_Command = base.Columns["Momentary Off Command"];
                this.columnMomentary_On_Delay = base.Columns["Momentary On Delay"];
                this.columnMomentary_Off_Delay = base.Columns["Momentary Off Delay"];
                // Here "command" is lower case, whereas ToolChangerOld spells "Always On Command".
                // Code that looks columns up by name must use each table's own spelling.
                this.columnAlways_On_command = base.Columns["Always On command"];
                this.columnAlways_Off_command = base.Columns["Always Off command"];
                this.columnAlways_On_Delay = base.Columns["Always On Delay"];
                this.columnAlways_Off_Delay = base.Columns["Always Off Delay"];
                this.columnPower_command = base.Columns["Power command"];
                this.columnOutput_Status_bit = base.Columns["Output Status bit"];
                this.columnTrigger_status_bit = base.Columns["Trigger status bit"];
            }

            /// <summary>
            /// Columns are added in this order, which sets their ordinals and the order of
            /// ItemArray. No default value is given, so every column of a new row starts as DBNull.
            /// </summary>
            private void InitClass()
            {
                // Number, Default State and both status bits are short, so a value outside
                // -32768..32767 is rejected when stored.
                this.columnNumber = new DataColumn("Number", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnDefault_State = new DataColumn("Default State", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnDefault_State);
                this.columnMomentary_On_Command = new DataColumn("Momentary On Command", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMomentary_On_Command);
                this.columnMomentary_Off_Command = new DataColumn("Momentary Off Command", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMomentary_Off_Command);
                // The four delays are double and the five commands are strings. No primary key is
                // set, so two rows may share a Number and Rows.Find throws on this table.
                this.columnMomentary_On_Delay = new DataColumn("Momentary On Delay", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMomentary_On_Delay);
                this.columnMomentary_Off_Delay = new DataColumn("Momentary Off Delay", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMomentary_Off_Delay);
                this.columnAlways_On_command = new DataColumn("Always On command", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAlways_On_command);
                this.columnAlways_Off_command = new DataColumn("Always Off command", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAlways_Off_command);
                this.columnAlways_On_Delay = new DataColumn("Always On Delay", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAlways_On_Delay);
                this.columnAlways_Off_Delay = new DataColumn("Always Off Delay", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAlways_Off_Delay);
                this.columnPower_command = new DataColumn("Power command", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPower_command);
                this.columnOutput_Status_bit = new DataColumn("Output Status bit", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnOutput_Status_bit);
                this.columnTrigger_status_bit = new DataColumn("Trigger status bit", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnTrigger_status_bit);
            }

            /// <summary>
            /// Every row of this table is created here, which is what lets the indexer, the events
            /// and the enumerator cast to AccessoriesRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AccessoriesRow(builder); }

            /// <summary>
            /// This must name the class NewRowFromBuilder creates. DataTable uses it when it builds
            /// arrays of rows, such as the result of Select.
            /// </summary>
            protected override Type GetRowType() { return typeof(AccessoriesRow); }

            /// <summary>
            /// The base call comes first, so the untyped RowChanged handlers run before the typed
            /// ones. RowChanged also fires on Commit and Rollback, so handlers should check Action.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.AccessoriesRowChanged != null)
                    this.AccessoriesRowChanged(this, new AccessoriesRowChangeEvent((AccessoriesRow)e.Row, e.Action));
            }

            /// <summary>
            /// During a Change, the row's Proposed version holds the new values. An exception
            /// thrown from a Changing handler propagates out of the call that edited the row.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.AccessoriesRowChanging != null)
                    this.AccessoriesRowChanging(this, new AccessoriesRowChangeEvent((AccessoriesRow)e.Row, e.Action));
            }

            /// <summary>
            /// After Deleted fires, only the Original version of the row can be read, and reading
            /// its current values throws. A row that was Added and not accepted is detached
            /// instead.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.AccessoriesRowDeleted != null)
                    this.AccessoriesRowDeleted(this, new AccessoriesRowChangeEvent((AccessoriesRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleting fires while the row's current values can still be read. This is the last
            /// point at which a handler can see them.
            /// </summary>
            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.AccessoriesRowDeleting != null)
                    this.AccessoriesRowDeleting(this, new AccessoriesRowChangeEvent((AccessoriesRow)e.Row, e.Action));
            }

            /// <summary>
            /// This yields DataRow objects, including rows marked Deleted, so a foreach over the
            /// table must cast each row and check RowState.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        /// <summary>
        /// The sender is the table raising the event, and e carries the typed row together with the
        /// DataRowAction.
        /// </summary>
        public delegate void AccessoriesRowChangeEventHandler(object sender, AccessoriesRowChangeEvent e);

        public partial class ContractDataTable : DataTable, IEnumerable
        {
            private DataColumn columnCustomerID;
            private DataColumn columnOrderID;
            private DataColumn columnPurchaseOrderNumber;
            private DataColumn columnOrderDate;
            private DataColumn columnProjectBeginDate;
            private DataColumn columnProjectEndDate;
            private DataColumn columnShipDate;
            private DataColumn columnShipName;
            private DataColumn columnShipAddress;
            private DataColumn columnShipCity;
            private DataColumn columnShipState;
            private DataColumn columnShipPostCode;
            private DataColumn columnShipCountry;
            private DataColumn columnShipPhoneNumber;
            private DataColumn columnShippingMethodID;
            private DataColumn columnFreightCharge;
            private DataColumn columnMaterialCharge;
            private DataColumn columnLabourCharge;
            private DataColumn columnGSTRate;

            /// <summary>
            /// The table is named "Contract", and that name is also its XML element name. The
            /// columns are built inside BeginInit and EndInit, like every table here.
            /// </summary>
            public ContractDataTable()
            {
                this.TableName = "Contract";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// These return the fields that InitClass or InitVars set.
            /// </summary>
            public DataColumn CustomerIDColumn { get { return this.columnCustomerID; } }

            public DataColumn OrderIDColumn { get { return this.columnOrderID; } }

            public DataColumn PurchaseOrderNumberColumn { get { return this.columnPurchaseOrderNumber; } }

            public DataColumn OrderDateColumn { get { return this.columnOrderDate; } }

            public DataColumn ProjectBeginDateColumn { get { return this.columnProjectBeginDate; } }

            public DataColumn ProjectEndDateColumn { get { return this.columnProjectEndDate; } }

            public DataColumn ShipDateColumn { get { return this.columnShipDate; } }

            public DataColumn ShipNameColumn { get { return this.columnShipName; } }

            public DataColumn ShipAddressColumn { get { return this.columnShipAddress; } }

            public DataColumn ShipCityColumn { get { return this.columnShipCity; } }

            public DataColumn ShipStateColumn { get { return this.columnShipState; } }

            public DataColumn ShipPostCodeColumn { get { return this.columnShipPostCode; } }

            public DataColumn ShipCountryColumn { get { return this.columnShipCountry; } }

            public DataColumn ShipPhoneNumberColumn { get { return this.columnShipPhoneNumber; } }

            public DataColumn ShippingMethodIDColumn { get { return this.columnShippingMethodID; } }

            public DataColumn FreightChargeColumn { get { return this.columnFreightCharge; } }

            public DataColumn MaterialChargeColumn { get { return this.columnMaterialCharge; } }

            public DataColumn LabourChargeColumn { get { return this.columnLabourCharge; } }

            public DataColumn GSTRateColumn { get { return this.columnGSTRate; } }

            /// <summary>
            /// Count includes rows marked Deleted until AcceptChanges, just as Rows.Count does.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            /// <summary>
            /// The cast holds because NewRowFromBuilder builds ContractRow.
            /// </summary>
            public ContractRow this[int index] { get { return (ContractRow)this.Rows[index]; } }

            public event ContractRowChangeEventHandler ContractRowChanging;

            public event ContractRowChangeEventHandler ContractRowChanged;

            public event ContractRowChangeEventHandler ContractRowDeleting;

            public event ContractRowChangeEventHandler ContractRowDeleted;

            /// <summary>
            /// Nothing here checks that CustomerID matches a row in Customers. Rows.Add only
            /// enforces this table's own constraints, and this table has none.
            /// </summary>
            public void AddContractRow(ContractRow row) { this.Rows.Add(row); }

            /// <summary>
            /// The row stays detached until AddContractRow, and every column starts as DBNull.
            /// </summary>
            public ContractRow NewContractRow() { return (ContractRow)this.NewRow(); }

            /// <summary>
            /// Each name must match the one InitClass gives. A mismatch leaves the field null, and
            /// that shows up later as an exception wherever the column is used.
            /// </summary>
            internal void InitVars()
            {
                this.columnCustomerID = base.Columns["CustomerID"];
                this.columnOrderID = base.Columns["OrderID"];
                this.columnPurchaseOrderNumber = base.Columns["PurchaseOrderNumber"];
                this.columnOrderDate = base.Columns["OrderDate"];
                this.columnProjectBeginDate = base.Columns["ProjectBeginDate"];
                this.columnProjectEndDate = base.Columns["ProjectEndDate"];
                this.columnShipDate = base.Columns["ShipDate"];
                this.columnShipName = base.Columns["ShipName"];
                this.columnShipAddress = base.Columns["ShipAddress"];
                this.columnShipCity = base.Columns["ShipCity"];
                this.columnShipState = base.Columns["ShipState"];
                this.columnShipPostCode = base.Columns["ShipPostCode"];
                this.columnShipCountry = base.Columns["ShipCountry"];
                this.columnShipPhoneNumber = base.Columns["ShipPhoneNumber"];
                this.columnShippingMethodID = base.Columns["ShippingMethodID"];
                this.columnFreightCharge = base.Columns["FreightCharge"];
                this.columnMaterialCharge = base.Columns["MaterialCharge"];
                this.columnLabourCharge = base.Columns["LabourCharge"];
                this.columnGSTRate = base.Columns["GSTRate"];
            }

            /// <summary>
            /// No primary key is set, so two rows may carry the same OrderID.
            /// </summary>
            private void InitClass()
            {
                // CustomerID is an int, like Customers.CustomerID, so the two compare without
                // conversion. OrderID and PurchaseOrderNumber hold text.
                this.columnCustomerID = new DataColumn("CustomerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnCustomerID);
                this.columnOrderID = new DataColumn("OrderID", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnOrderID);
                this.columnPurchaseOrderNumber = new DataColumn("PurchaseOrderNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPurchaseOrderNumber);
                // The four date columns are DateTime. An unset date is DBNull, because DateTime
                // itself cannot be null.
                this.columnOrderDate = new DataColumn("OrderDate", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnOrderDate);
                this.columnProjectBeginDate = new DataColumn("ProjectBeginDate", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnProjectBeginDate);
                this.columnProjectEndDate = new DataColumn("ProjectEndDate", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnProjectEndDate);
                this.columnShipDate = new DataColumn("ShipDate", typeof(DateTime), null, MappingType.Element);
                base.Columns.Add(this.columnShipDate);
                this.columnShipName = new DataColumn("ShipName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipName);
                this.columnShipAddress = new DataColumn("ShipAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipAddress);
                this.columnShipCity = new DataColumn("ShipCity", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipCity);
                this.columnShipState = new DataColumn("ShipState", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipState);
                this.columnShipPostCode = new DataColumn("ShipPostCode", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipPostCode);
                this.columnShipCountry = new DataColumn("ShipCountry", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipCountry);
                this.columnShipPhoneNumber = new DataColumn("ShipPhoneNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnShipPhoneNumber);
                this.columnShippingMethodID = new DataColumn("ShippingMethodID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnShippingMethodID);
                // The charges are decimal, so sums are exact in base ten: 0.10 + 0.20 is exactly
                // 0.30. GSTRate is an int and holds whole numbers only.
                this.columnFreightCharge = new DataColumn("FreightCharge", typeof(decimal), null, MappingType.Element);
                base.Columns.Add(this.columnFreightCharge);
                this.columnMaterialCharge = new DataColumn("MaterialCharge", typeof(decimal), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialCharge);
                this.columnLabourCharge = new DataColumn("LabourCharge", typeof(decimal), null, MappingType.Element);
                base.Columns.Add(this.columnLabourCharge);
                this.columnGSTRate = new DataColumn("GSTRate", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnGSTRate);
            }

            /// <summary>
            /// Every row of this table is a ContractRow because it is built here. The casts below
            /// and in the indexer rely on that.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ContractRow(builder); }

            protected override Type GetRowType() { return typeof(ContractRow); }

            /// <summary>
            /// The base event fires first and then the typed one. Action tells Add, Change, Commit
            /// and Rollback apart.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.ContractRowChanged != null)
                    this.ContractRowChanged(this, new ContractRowChangeEvent((ContractRow)e.Row, e.Action));
            }

            /// <summary>
            /// Changing handlers run before the value is stored. An exception from one propagates
            /// out of the edit.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.ContractRowChanging != null)
                    this.ContractRowChanging(this, new ContractRowChangeEvent((ContractRow)e.Row, e.Action));
            }

            /// <summary>
            /// Once a row is deleted, only its Original version can be read.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.ContractRowDeleted != null)
                    this.ContractRowDeleted(this, new ContractRowChangeEvent((ContractRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.ContractRowDeleting != null)
                    this.ContractRowDeleting(this, new ContractRowChangeEvent((ContractRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleted rows are enumerated as well until AcceptChanges removes them.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        /// <summary>
        /// The sender is the Contract table.
        /// </summary>
        public delegate void ContractRowChangeEventHandler(object sender, ContractRowChangeEvent e);

        public partial class ContractRowChangeEvent
        {

            public ContractRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class CurrentCustomerDataTable : DataTable, IEnumerable
        {
            private DataColumn columnCustomerID;
            private DataColumn columnCompanyName;
            private DataColumn columnContactFirstName;
            private DataColumn columnContactLastName;
            private DataColumn columnCompanyOrDepartment;
            private DataColumn columnBillingAddress;
            private DataColumn columnCity;
            private DataColumn columnState;
            private DataColumn columnPostCode;
            private DataColumn columnCountry;
            private DataColumn columnContactTitle;
            private DataColumn columnPhoneNumber;
            private DataColumn columnExtension;
            private DataColumn columnFaxNumber;
            private DataColumn columnEmailAddress;
            private DataColumn columnNotes;

            /// <summary>
            /// The table has the same sixteen columns as Customers, with the same names, types and
            /// order. ItemArray from a Customers row can therefore be assigned to a row here.
            /// </summary>
            public CurrentCustomerDataTable()
            {
                this.TableName = "CurrentCustomer";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            /// <summary>
            /// These return the cached column objects.
            /// </summary>
            public DataColumn CustomerIDColumn { get { return this.columnCustomerID; } }

            public DataColumn CompanyNameColumn { get { return this.columnCompanyName; } }

            public DataColumn ContactFirstNameColumn { get { return this.columnContactFirstName; } }

            public DataColumn ContactLastNameColumn { get { return this.columnContactLastName; } }

            public DataColumn CompanyOrDepartmentColumn { get { return this.columnCompanyOrDepartment; } }

            public DataColumn BillingAddressColumn { get { return this.columnBillingAddress; } }

            public DataColumn CityColumn { get { return this.columnCity; } }

            public DataColumn StateColumn { get { return this.columnState; } }

            public DataColumn PostCodeColumn { get { return this.columnPostCode; } }

            public DataColumn CountryColumn { get { return this.columnCountry; } }

            public DataColumn ContactTitleColumn { get { return this.columnContactTitle; } }

            public DataColumn PhoneNumberColumn { get { return this.columnPhoneNumber; } }

            public DataColumn ExtensionColumn { get { return this.columnExtension; } }

            public DataColumn FaxNumberColumn { get { return this.columnFaxNumber; } }

            public DataColumn EmailAddressColumn { get { return this.columnEmailAddress; } }

            public DataColumn NotesColumn { get { return this.columnNotes; } }

            /// <summary>
            /// Count includes rows marked Deleted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            public CurrentCustomerRow this[int index] { get { return (CurrentCustomerRow)this.Rows[index]; } }

            public event CurrentCustomerRowChangeEventHandler CurrentCustomerRowChanging;

            public event CurrentCustomerRowChangeEventHandler CurrentCustomerRowChanged;

            public event CurrentCustomerRowChangeEventHandler CurrentCustomerRowDeleting;

            public event CurrentCustomerRowChangeEventHandler CurrentCustomerRowDeleted;

            /// <summary>
            /// Rows.Add throws if the row is already attached or came from another table's NewRow.
            /// </summary>
            public void AddCurrentCustomerRow(CurrentCustomerRow row) { this.Rows.Add(row); }

            /// <summary>
            /// The new row is detached, and all its columns are DBNull until set.
            /// </summary>
            public CurrentCustomerRow NewCurrentCustomerRow() { return (CurrentCustomerRow)this.NewRow(); }

            /// <summary>
            /// The names must match InitClass exactly. The indexer returns null for an unknown
            /// name.
            /// </summary>
            internal void InitVars()
            {
                this.columnCustomerID = base.Columns["CustomerID"];
                this.columnCompanyName = base.Columns["CompanyName"];
                this.columnContactFirstName = base.Columns["ContactFirstName"];
                this.columnContactLastName = base.Columns["ContactLastName"];
                this.columnCompanyOrDepartment = base.Columns["CompanyOrDepartment"];
                this.columnBillingAddress = base.Columns["BillingAddress"];
                this.columnCity = base.Columns["City"];
                this.columnState = base.Columns["State"];
                this.columnPostCode = base.Columns["PostCode"];
                this.columnCountry = base.Columns["Country"];
                this.columnContactTitle = base.Columns["ContactTitle"];
                this.columnPhoneNumber = base.Columns["PhoneNumber"];
                this.columnExtension = base.Columns["Extension"];
                this.columnFaxNumber = base.Columns["FaxNumber"];
                this.columnEmailAddress = base.Columns["EmailAddress"];
                this.columnNotes = base.Columns["Notes"];
            }

            private void InitClass()
            {
                // CustomerID is the only int column; every other column is text, so Extension and
                // PostCode keep leading zeros. No primary key is set, so more than one row is
                // allowed.
                this.columnCustomerID = new DataColumn("CustomerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnCustomerID);
                this.columnCompanyName = new DataColumn("CompanyName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCompanyName);
                this.columnContactFirstName = new DataColumn("ContactFirstName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContactFirstName);
                this.columnContactLastName = new DataColumn("ContactLastName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContactLastName);
                this.columnCompanyOrDepartment = new DataColumn("CompanyOrDepartment", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCompanyOrDepartment);
                this.columnBillingAddress = new DataColumn("BillingAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnBillingAddress);
                this.columnCity = new DataColumn("City", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCity);
                this.columnState = new DataColumn("State", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnState);
                this.columnPostCode = new DataColumn("PostCode", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPostCode);
                this.columnCountry = new DataColumn("Country", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCountry);
                this.columnContactTitle = new DataColumn("ContactTitle", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContactTitle);
                this.columnPhoneNumber = new DataColumn("PhoneNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPhoneNumber);
                this.columnExtension = new DataColumn("Extension", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtension);
                this.columnFaxNumber = new DataColumn("FaxNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnFaxNumber);
                this.columnEmailAddress = new DataColumn("EmailAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEmailAddress);
                this.columnNotes = new DataColumn("Notes", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnNotes);
            }

            /// <summary>
            /// Builds every row as a CurrentCustomerRow, which the typed casts rely on.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CurrentCustomerRow(builder); }

            protected override Type GetRowType() { return typeof(CurrentCustomerRow); }

            /// <summary>
            /// The untyped event runs first and the typed one second, and both fire for Commit and
            /// Rollback as well as edits.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.CurrentCustomerRowChanged != null)
                    this.CurrentCustomerRowChanged(this, new CurrentCustomerRowChangeEvent((CurrentCustomerRow)e.Row, e.Action));
            }

            /// <summary>
            /// An exception from a Changing handler propagates out of the edit.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.CurrentCustomerRowChanging != null)
                    this.CurrentCustomerRowChanging(this, new CurrentCustomerRowChangeEvent((CurrentCustomerRow)e.Row, e.Action));
            }

            /// <summary>
            /// After deletion, only the Original version of the row is readable.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.CurrentCustomerRowDeleted != null)
                    this.CurrentCustomerRowDeleted(this, new CurrentCustomerRowChangeEvent((CurrentCustomerRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.CurrentCustomerRowDeleting != null)
                    this.CurrentCustomerRowDeleting(this, new CurrentCustomerRowChangeEvent((CurrentCustomerRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleted rows are included until AcceptChanges.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void CurrentCustomerRowChangeEventHandler(object sender, CurrentCustomerRowChangeEvent e);

        /// <summary>
        /// Holds the row and the action passed in. Neither can be changed afterwards, though the
        /// row itself is the live row in the table.
        /// </summary>
        public class CurrentCustomerRowChangeEvent : EventArgs
        {
            private CurrentCustomerRow eventRow;
            private DataRowAction eventAction;

            public CurrentCustomerRowChangeEvent(CurrentCustomerRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public CurrentCustomerRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class CurrentToolsDataTable
        {
            private DataColumn columnNumber;
            private DataColumn columnGet_From;
            private DataColumn columnName;
            private DataColumn columnType;
            private DataColumn columnWidth;
            private DataColumn columnTotal_Length;
            private DataColumn columnKerf_dist;
            private DataColumn columnKerf_Direction;
            private DataColumn columnLength_comp;
            private DataColumn columnMax_Depth;
            private DataColumn columnMax_Pass;
            private DataColumn columnTeeth;
            private DataColumn columnMax_Feed;
            private DataColumn columnDefault_Feed;
            private DataColumn columnMax_Plunge;
            private DataColumn columnDefault_Plunge;
            private DataColumn columnDwell;
            private DataColumn columnMax_Power;
            private DataColumn columnDef_Power;
            private DataColumn columnMax_Chip;
            private DataColumn columnDefault_Chip;
            private DataColumn columnAVC_speed;
            private DataColumn columnAVC_Volts;
            private DataColumn columnAVC_Off;
            private DataColumn columnAVC_Min_Radius;
            private DataColumn columnMin_Sense_Dist;
            private DataColumn columnSensor_Comp;
            private DataColumn columnPierce_Height;
            private DataColumn columnCut_Height;
            /// <summary>
            /// The first three offset fields use "Offset" and the rest use "offset". Code that
            /// builds these names from a number must follow each spelling.
            /// </summary>
            private DataColumn columnM1_Offset;
            private DataColumn columnM2_Offset;
            private DataColumn columnM3_Offset;
            private DataColumn columnM4_offset;
            private DataColumn columnM5_offset;
            private DataColumn columnM6_offset;
            private DataColumn columnM7_offset;
            private DataColumn columnM8_offset;
            private DataColumn columnID;
            private DataColumn columnClone_number;
            /// <summary>
            /// The twenty accessory columns form one numbered set. Loops over them need the exact
            /// name of each column.
            /// </summary>
            private DataColumn columnAccessory_1;
            private DataColumn columnAccessory_2;
            private DataColumn columnAccessory_3;
            private DataColumn columnAccessory_4;
            private DataColumn columnAccessory_5;
            private DataColumn columnAccessory_6;
            private DataColumn columnAccessory_7;
            private DataColumn columnAccessory_8;
            private DataColumn columnAccessory_9;
            private DataColumn columnAccessory_10;
            private DataColumn columnAccessory_11;
            private DataColumn columnAccessory_12;
            private DataColumn columnAccessory_13;
            private DataColumn columnAccessory_14;
            private DataColumn columnAccessory_15;
            private DataColumn columnAccessory_16;
            private DataColumn columnAccessory_17;
            private DataColumn columnAccessory_18;
            private DataColumn columnAccessory_19;
            private DataColumn columnAccessory_20;
            private DataColumn columnAVC_backup;
            private DataColumn columnAVC_creep;
            private DataColumn columnAVC_accel;

            /// <summary>
            /// The table is named "CurrentTools", and the columns are built between BeginInit and
            /// EndInit.
            /// </summary>
            public CurrentToolsDataTable()
            {
                this.TableName = "CurrentTools";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn NumberColumn { get { return this.columnNumber; } }

            public DataColumn Get_FromColumn { get { return this.columnGet_From; } }

            public DataColumn NameColumn { get { return this.columnName; } }

            public DataColumn TypeColumn { get { return this.columnType; } }

            public DataColumn WidthColumn { get { return this.columnWidth; } }

            public DataColumn Total_LengthColumn { get { return this.columnTotal_Length; } }

            public DataColumn Kerf_distColumn { get { return this.columnKerf_dist; } }

            public DataColumn Kerf_DirectionColumn { get { return this.columnKerf_Direction; } }

            public DataColumn Length_compColumn { get { return this.columnLength_comp; } }

            public DataColumn Max_DepthColumn { get { return this.columnMax_Depth; } }

            public DataColumn Max_PassColumn { get { return this.columnMax_Pass; } }

            public DataColumn TeethColumn { get { return this.columnTeeth; } }

            public DataColumn Max_FeedColumn { get { return this.columnMax_Feed; } }

            public DataColumn Default_FeedColumn { get { return this.columnDefault_Feed; } }

            public DataColumn Max_PlungeColumn { get { return this.columnMax_Plunge; } }

            public DataColumn Default_PlungeColumn { get { return this.columnDefault_Plunge; } }

            public DataColumn DwellColumn { get { return this.columnDwell; } }

            public DataColumn Max_PowerColumn { get { return this.columnMax_Power; } }

            public DataColumn Def_PowerColumn { get { return this.columnDef_Power; } }
        }

        public delegate void CurrentToolsRowChangeEventHandler(object sender, CurrentToolsRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed CurrentTools events.
        /// </summary>
        public class CurrentToolsRowChangeEvent : EventArgs
        {
            private CurrentToolsRow eventRow;
            private DataRowAction eventAction;

            public CurrentToolsRowChangeEvent(CurrentToolsRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public CurrentToolsRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class CustomersDataTable : DataTable, IEnumerable
        {
            /// <summary>
            /// These fields mirror the ones in CurrentCustomer, one for one.
            /// </summary>
            private DataColumn columnCustomerID;
            private DataColumn columnCompanyName;
            private DataColumn columnContactFirstName;
            private DataColumn columnContactLastName;
            private DataColumn columnCompanyOrDepartment;
            private DataColumn columnBillingAddress;
            private DataColumn columnCity;
            private DataColumn columnState;
            private DataColumn columnPostCode;
            private DataColumn columnCountry;
            private DataColumn columnContactTitle;
            private DataColumn columnPhoneNumber;
            private DataColumn columnExtension;
            private DataColumn columnFaxNumber;
            private DataColumn columnEmailAddress;
            private DataColumn columnNotes;

            /// <summary>
            /// The table is named "Customers".
            /// </summary>
            public CustomersDataTable()
            {
                this.TableName = "Customers";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn CustomerIDColumn { get { return this.columnCustomerID; } }

            public DataColumn CompanyNameColumn { get { return this.columnCompanyName; } }

            public DataColumn ContactFirstNameColumn { get { return this.columnContactFirstName; } }

            public DataColumn ContactLastNameColumn { get { return this.columnContactLastName; } }

            public DataColumn CompanyOrDepartmentColumn { get { return this.columnCompanyOrDepartment; } }

            public DataColumn BillingAddressColumn { get { return this.columnBillingAddress; } }

            public DataColumn CityColumn { get { return this.columnCity; } }

            public DataColumn StateColumn { get { return this.columnState; } }

            public DataColumn PostCodeColumn { get { return this.columnPostCode; } }

            public DataColumn CountryColumn { get { return this.columnCountry; } }

            public DataColumn ContactTitleColumn { get { return this.columnContactTitle; } }

            public DataColumn PhoneNumberColumn { get { return this.columnPhoneNumber; } }

            public DataColumn ExtensionColumn { get { return this.columnExtension; } }

            public DataColumn FaxNumberColumn { get { return this.columnFaxNumber; } }

            public DataColumn EmailAddressColumn { get { return this.columnEmailAddress; } }

            public DataColumn NotesColumn { get { return this.columnNotes; } }

            /// <summary>
            /// Count includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            public CustomersRow this[int index] { get { return (CustomersRow)this.Rows[index]; } }

            public event CustomersRowChangeEventHandler CustomersRowChanging;

            public event CustomersRowChangeEventHandler CustomersRowChanged;

            public event CustomersRowChangeEventHandler CustomersRowDeleting;

            public event CustomersRowChangeEventHandler CustomersRowDeleted;

            /// <summary>
            /// Rows.Add enforces no key here, so adding a second row with the same CustomerID
            /// succeeds.
            /// </summary>
            public void AddCustomersRow(CustomersRow row) { this.Rows.Add(row); }

            /// <summary>
            /// The new row is detached, and all its columns start as DBNull.
            /// </summary>
            public CustomersRow NewCustomersRow() { return (CustomersRow)this.NewRow(); }

            /// <summary>
            /// The names must match those InitClass gives. A wrong name yields a null field rather
            /// than an error.
            /// </summary>
            internal void InitVars()
            {
                this.columnCustomerID = base.Columns["CustomerID"];
                this.columnCompanyName = base.Columns["CompanyName"];
                this.columnContactFirstName = base.Columns["ContactFirstName"];
                this.columnContactLastName = base.Columns["ContactLastName"];
                this.columnCompanyOrDepartment = base.Columns["CompanyOrDepartment"];
                this.columnBillingAddress = base.Columns["BillingAddress"];
                this.columnCity = base.Columns["City"];
                this.columnState = base.Columns["State"];
                this.columnPostCode = base.Columns["PostCode"];
                this.columnCountry = base.Columns["Country"];
                this.columnContactTitle = base.Columns["ContactTitle"];
                this.columnPhoneNumber = base.Columns["PhoneNumber"];
                this.columnExtension = base.Columns["Extension"];
                this.columnFaxNumber = base.Columns["FaxNumber"];
                this.columnEmailAddress = base.Columns["EmailAddress"];
                this.columnNotes = base.Columns["Notes"];
            }

            private void InitClass()
            {
                // CustomerID is an int and every other column is text, in the same order as
                // CurrentCustomer. No primary key is set.
                this.columnCustomerID = new DataColumn("CustomerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnCustomerID);
                this.columnCompanyName = new DataColumn("CompanyName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCompanyName);
                this.columnContactFirstName = new DataColumn("ContactFirstName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContactFirstName);
                this.columnContactLastName = new DataColumn("ContactLastName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContactLastName);
                this.columnCompanyOrDepartment = new DataColumn("CompanyOrDepartment", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCompanyOrDepartment);
                this.columnBillingAddress = new DataColumn("BillingAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnBillingAddress);
                this.columnCity = new DataColumn("City", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCity);
                this.columnState = new DataColumn("State", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnState);
                this.columnPostCode = new DataColumn("PostCode", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPostCode);
                this.columnCountry = new DataColumn("Country", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnCountry);
                this.columnContactTitle = new DataColumn("ContactTitle", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnContactTitle);
                this.columnPhoneNumber = new DataColumn("PhoneNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnPhoneNumber);
                this.columnExtension = new DataColumn("Extension", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnExtension);
                this.columnFaxNumber = new DataColumn("FaxNumber", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnFaxNumber);
                this.columnEmailAddress = new DataColumn("EmailAddress", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnEmailAddress);
                this.columnNotes = new DataColumn("Notes", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnNotes);
            }

            /// <summary>
            /// Every row of this table is a CustomersRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new CustomersRow(builder); }

            protected override Type GetRowType() { return typeof(CustomersRow); }

            /// <summary>
            /// The untyped RowChanged fires before the typed CustomersRowChanged.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.CustomersRowChanged != null)
                    this.CustomersRowChanged(this, new CustomersRowChangeEvent((CustomersRow)e.Row, e.Action));
            }

            /// <summary>
            /// During a Change, the Proposed version holds the new values. A throwing handler's
            /// exception propagates out of the edit.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.CustomersRowChanging != null)
                    this.CustomersRowChanging(this, new CustomersRowChangeEvent((CustomersRow)e.Row, e.Action));
            }

            /// <summary>
            /// A deleted row that was previously accepted stays in Rows with only its Original
            /// values readable.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.CustomersRowDeleted != null)
                    this.CustomersRowDeleted(this, new CustomersRowChangeEvent((CustomersRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.CustomersRowDeleting != null)
                    this.CustomersRowDeleting(this, new CustomersRowChangeEvent((CustomersRow)e.Row, e.Action));
            }

            /// <summary>
            /// Rows marked Deleted are enumerated too.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void CustomersRowChangeEventHandler(object sender, CustomersRowChangeEvent e);

        /// <summary>
        /// The Row property returns the live row from the table, so writing to it changes the
        /// table.
        /// </summary>
        public class CustomersRowChangeEvent : EventArgs
        {
            private CustomersRow eventRow;
            private DataRowAction eventAction;

            public CustomersRowChangeEvent(CustomersRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public CustomersRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class MaterialLibraryDataTable : DataTable, IEnumerable
        {
            private DataColumn columnMaterialID;
            private DataColumn columnMaterialName;
            private DataColumn columnMaterialWidth;
            private DataColumn columnMaterialHeight;
            private DataColumn columnMaterialThickness;
            private DataColumn columnTextureID;
            private DataColumn columnDefaultSheetSize;
            private DataColumn columnRemnant;
            private DataColumn columnInfiniteQuantity;
            private DataColumn columnNegativeQuantity;
            private DataColumn columnQuantity;
            private DataColumn columnRemnantShape;

            /// <summary>
            /// The key and the auto-increment are set inside InitClass, so they are in place before
            /// EndInit.
            /// </summary>
            public MaterialLibraryDataTable()
            {
                this.TableName = "MaterialLibrary";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn MaterialIDColumn { get { return this.columnMaterialID; } }

            public DataColumn MaterialNameColumn { get { return this.columnMaterialName; } }

            public DataColumn MaterialWidthColumn { get { return this.columnMaterialWidth; } }

            public DataColumn MaterialHeightColumn { get { return this.columnMaterialHeight; } }

            public DataColumn MaterialThicknessColumn { get { return this.columnMaterialThickness; } }

            public DataColumn TextureIDColumn { get { return this.columnTextureID; } }

            public DataColumn DefaultSheetSizeColumn { get { return this.columnDefaultSheetSize; } }

            public DataColumn RemnantColumn { get { return this.columnRemnant; } }

            public DataColumn InfiniteQuantityColumn { get { return this.columnInfiniteQuantity; } }

            public DataColumn NegativeQuantityColumn { get { return this.columnNegativeQuantity; } }

            public DataColumn QuantityColumn { get { return this.columnQuantity; } }

            public DataColumn RemnantShapeColumn { get { return this.columnRemnantShape; } }

            /// <summary>
            /// Count includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            /// <summary>
            /// The indexer goes by position, not MaterialID. Use Rows.Find to look a material up by
            /// its key.
            /// </summary>
            public MaterialLibraryRow this[int index] { get { return (MaterialLibraryRow)this.Rows[index]; } }

            public event MaterialLibraryRowChangeEventHandler MaterialLibraryRowChanging;

            public event MaterialLibraryRowChangeEventHandler MaterialLibraryRowChanged;

            public event MaterialLibraryRowChangeEventHandler MaterialLibraryRowDeleting;

            public event MaterialLibraryRowChangeEventHandler MaterialLibraryRowDeleted;

            /// <summary>
            /// Rows.Add throws ConstraintException when MaterialID repeats a key already in the
            /// table.
            /// </summary>
            public void AddMaterialLibraryRow(MaterialLibraryRow row) { this.Rows.Add(row); }

            /// <summary>
            /// NewRow draws the next MaterialID at once, even for a row never added. If two rows
            /// are made and only the second is added, that row gets -2.
            /// </summary>
            public MaterialLibraryRow NewMaterialLibraryRow() { return (MaterialLibraryRow)this.NewRow(); }

            internal void InitVars()
            {
                this.columnMaterialID = base.Columns["MaterialID"];
                this.columnMaterialName = base.Columns["MaterialName"];
                this.columnMaterialWidth = base.Columns["MaterialWidth"];
                this.columnMaterialHeight = base.Columns["MaterialHeight"];
                this.columnMaterialThickness = base.Columns["MaterialThickness"];
                this.columnTextureID = base.Columns["TextureID"];
                this.columnDefaultSheetSize = base.Columns["DefaultSheetSize"];
                this.columnRemnant = base.Columns["Remnant"];
                this.columnInfiniteQuantity = base.Columns["InfiniteQuantity"];
                this.columnNegativeQuantity = base.Columns["NegativeQuantity"];
                this.columnQuantity = base.Columns["Quantity"];
                this.columnRemnantShape = base.Columns["RemnantShape"];
            }

            private void InitClass()
            {
                this.columnMaterialID = new DataColumn("MaterialID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialID);
                this.columnMaterialName = new DataColumn("MaterialName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialName);
                this.columnMaterialWidth = new DataColumn("MaterialWidth", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialWidth);
                this.columnMaterialHeight = new DataColumn("MaterialHeight", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialHeight);
                this.columnMaterialThickness = new DataColumn("MaterialThickness", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialThickness);
                this.columnTextureID = new DataColumn("TextureID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnTextureID);
                // The four flags are bool. Their row properties throw while the column holds
                // DBNull, so new rows need them set before those properties are read.
                this.columnDefaultSheetSize = new DataColumn("DefaultSheetSize", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnDefaultSheetSize);
                this.columnRemnant = new DataColumn("Remnant", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnRemnant);
                this.columnInfiniteQuantity = new DataColumn("InfiniteQuantity", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnInfiniteQuantity);
                this.columnNegativeQuantity = new DataColumn("NegativeQuantity", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnNegativeQuantity);
                // Quantity is an int and is separate from the InfiniteQuantity and
                // NegativeQuantity flags.
                this.columnQuantity = new DataColumn("Quantity", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnQuantity);
                // RemnantShape holds the text ConvertFromCoordinates writes, and reading DBNull
                // through the row property yields an empty string.
                this.columnRemnantShape = new DataColumn("RemnantShape", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnRemnantShape);
                // The primary key makes MaterialID unique and non-null, and enables Rows.Find(id).
                this.PrimaryKey = new DataColumn[] { this.columnMaterialID };
                // The database numbers new materials (AutoNumber); rows added here count down
                // from -1 until it does.
                this.columnMaterialID.AutoIncrement = true;
                this.columnMaterialID.AutoIncrementSeed = -1;
                // With seed -1 and step -1, the first three new rows get -1, -2 and -3, which stay
                // clear of any positive IDs already loaded.
                this.columnMaterialID.AutoIncrementStep = -1;
            }

            /// <summary>
            /// Every row of this table is a MaterialLibraryRow, which gives it the stock properties
            /// and the shape helpers.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new MaterialLibraryRow(builder); }

            protected override Type GetRowType() { return typeof(MaterialLibraryRow); }

            /// <summary>
            /// The untyped event fires first. Commit and Rollback raise this event as well as edits
            /// do.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.MaterialLibraryRowChanged != null)
                    this.MaterialLibraryRowChanged(this, new MaterialLibraryRowChangeEvent((MaterialLibraryRow)e.Row, e.Action));
            }

            /// <summary>
            /// An exception from a Changing handler propagates out of the edit, including an Add.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.MaterialLibraryRowChanging != null)
                    this.MaterialLibraryRowChanging(this, new MaterialLibraryRowChangeEvent((MaterialLibraryRow)e.Row, e.Action));
            }

            /// <summary>
            /// After deletion, only the Original version of the row, including its MaterialID, can
            /// still be read.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.MaterialLibraryRowDeleted != null)
                    this.MaterialLibraryRowDeleted(this, new MaterialLibraryRowChangeEvent((MaterialLibraryRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.MaterialLibraryRowDeleting != null)
                    this.MaterialLibraryRowDeleting(this, new MaterialLibraryRowChangeEvent((MaterialLibraryRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleted rows are enumerated until AcceptChanges.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void MaterialLibraryRowChangeEventHandler(object sender, MaterialLibraryRowChangeEvent e);

        /// <summary>
        /// Holds the row and action passed to the typed MaterialLibrary events.
        /// </summary>
        public class MaterialLibraryRowChangeEvent : EventArgs
        {
            private MaterialLibraryRow eventRow;
            private DataRowAction eventAction;

            public MaterialLibraryRowChangeEvent(MaterialLibraryRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public MaterialLibraryRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class McodesDataTable : DataTable, IEnumerable
        {
            private DataColumn columnMcode;
            private DataColumn columnAccessory;
            private DataColumn columnAction;

            /// <summary>
            /// The table is named "Mcodes".
            /// </summary>
            public McodesDataTable()
            {
                this.TableName = "Mcodes";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn McodeColumn { get { return this.columnMcode; } }

            public DataColumn AccessoryColumn { get { return this.columnAccessory; } }

            public DataColumn ActionColumn { get { return this.columnAction; } }

            public int Count { get { return this.Rows.Count; } }

            public McodesRow this[int index] { get { return (McodesRow)this.Rows[index]; } }

            public event McodesRowChangeEventHandler McodesRowChanging;

            public event McodesRowChangeEventHandler McodesRowChanged;

            public event McodesRowChangeEventHandler McodesRowDeleting;

            public event McodesRowChangeEventHandler McodesRowDeleted;

            /// <summary>
            /// No key is set, so the same Mcode may be added in more than one row.
            /// </summary>
            public void AddMcodesRow(McodesRow row) { this.Rows.Add(row); }

            public McodesRow NewMcodesRow() { return (McodesRow)this.NewRow(); }

            internal void InitVars()
            {
                this.columnMcode = base.Columns["Mcode"];
                this.columnAccessory = base.Columns["Accessory"];
                this.columnAction = base.Columns["Action"];
            }

            private void InitClass()
            {
                // Mcode and Action are short, so a value outside -32768..32767 is rejected when
                // stored. Accessory is text, not the short Number used by Accessories.
                this.columnMcode = new DataColumn("Mcode", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnMcode);
                this.columnAccessory = new DataColumn("Accessory", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory);
                this.columnAction = new DataColumn("Action", typeof(short), null, MappingType.Element);
                base.Columns.Add(this.columnAction);
            }

            /// <summary>
            /// Every row here is built as an McodesRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new McodesRow(builder); }

            protected override Type GetRowType() { return typeof(McodesRow); }

            /// <summary>
            /// The untyped event fires before the typed one.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.McodesRowChanged != null)
                    this.McodesRowChanged(this, new McodesRowChangeEvent((McodesRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.McodesRowChanging != null)
                    this.McodesRowChanging(this, new McodesRowChangeEvent((McodesRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.McodesRowDeleted != null)
                    this.McodesRowDeleted(this, new McodesRowChangeEvent((McodesRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.McodesRowDeleting != null)
                    this.McodesRowDeleting(this, new McodesRowChangeEvent((McodesRow)e.Row, e.Action));
            }

            /// <summary>
            /// Rows marked Deleted are included.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void McodesRowChangeEventHandler(object sender, McodesRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed Mcodes events.
        /// </summary>
        public class McodesRowChangeEvent : EventArgs
        {
            private McodesRow eventRow;
            private DataRowAction eventAction;

            public McodesRowChangeEvent(McodesRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public McodesRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class SheetsDataTable : DataTable, IEnumerable
        {
            private DataColumn columnSheetNumber;
            private DataColumn columnCustomerID;
            private DataColumn columnContractID;
            private DataColumn columnMaterialID;
            private DataColumn columnMaterialWidth;
            private DataColumn columnMaterialHeight;
            private DataColumn columnMaterialThickness;

            /// <summary>
            /// The table is named "Sheets".
            /// </summary>
            public SheetsDataTable()
            {
                this.TableName = "Sheets";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn SheetNumberColumn { get { return this.columnSheetNumber; } }

            public DataColumn CustomerIDColumn { get { return this.columnCustomerID; } }

            public DataColumn ContractIDColumn { get { return this.columnContractID; } }

            public DataColumn MaterialIDColumn { get { return this.columnMaterialID; } }

            public DataColumn MaterialWidthColumn { get { return this.columnMaterialWidth; } }

            public DataColumn MaterialHeightColumn { get { return this.columnMaterialHeight; } }

            public DataColumn MaterialThicknessColumn { get { return this.columnMaterialThickness; } }

            public int Count { get { return this.Rows.Count; } }

            public SheetsRow this[int index] { get { return (SheetsRow)this.Rows[index]; } }

            public event SheetsRowChangeEventHandler SheetsRowChanging;

            public event SheetsRowChangeEventHandler SheetsRowChanged;

            public event SheetsRowChangeEventHandler SheetsRowDeleting;

            public event SheetsRowChangeEventHandler SheetsRowDeleted;

            /// <summary>
            /// No key or auto-increment is set, so SheetNumber is whatever the caller stores, and
            /// repeats are accepted.
            /// </summary>
            public void AddSheetsRow(SheetsRow row) { this.Rows.Add(row); }

            public SheetsRow NewSheetsRow() { return (SheetsRow)this.NewRow(); }

            internal void InitVars()
            {
                this.columnSheetNumber = base.Columns["SheetNumber"];
                this.columnCustomerID = base.Columns["CustomerID"];
                this.columnContractID = base.Columns["ContractID"];
                this.columnMaterialID = base.Columns["MaterialID"];
                this.columnMaterialWidth = base.Columns["MaterialWidth"];
                this.columnMaterialHeight = base.Columns["MaterialHeight"];
                this.columnMaterialThickness = base.Columns["MaterialThickness"];
            }

            private void InitClass()
            {
                // CustomerID, ContractID and MaterialID are plain ints. Width, height and
                // thickness are double, like the matching MaterialLibrary columns, so copying them
                // needs no conversion.
                this.columnSheetNumber = new DataColumn("SheetNumber", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnSheetNumber);
                this.columnCustomerID = new DataColumn("CustomerID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnCustomerID);
                this.columnContractID = new DataColumn("ContractID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnContractID);
                this.columnMaterialID = new DataColumn("MaterialID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialID);
                this.columnMaterialWidth = new DataColumn("MaterialWidth", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialWidth);
                this.columnMaterialHeight = new DataColumn("MaterialHeight", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialHeight);
                this.columnMaterialThickness = new DataColumn("MaterialThickness", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialThickness);
            }

            /// <summary>
            /// Every row here is built as a SheetsRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new SheetsRow(builder); }

            protected override Type GetRowType() { return typeof(SheetsRow); }

            /// <summary>
            /// The untyped event fires first and the typed one second.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.SheetsRowChanged != null)
                    this.SheetsRowChanged(this, new SheetsRowChangeEvent((SheetsRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.SheetsRowChanging != null)
                    this.SheetsRowChanging(this, new SheetsRowChangeEvent((SheetsRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.SheetsRowDeleted != null)
                    this.SheetsRowDeleted(this, new SheetsRowChangeEvent((SheetsRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.SheetsRowDeleting != null)
                    this.SheetsRowDeleting(this, new SheetsRowChangeEvent((SheetsRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleted rows are enumerated too.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void SheetsRowChangeEventHandler(object sender, SheetsRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed Sheets events.
        /// </summary>
        public class SheetsRowChangeEvent : EventArgs
        {
            private SheetsRow eventRow;
            private DataRowAction eventAction;

            public SheetsRowChangeEvent(SheetsRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public SheetsRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class StrategyDataTable : DataTable, IEnumerable
        {
            private DataColumn columnStrategyName;
            private DataColumn columnMaterialID;
            private DataColumn columnNumber;
            private DataColumn columnName;
            private DataColumn columnType;
            private DataColumn columnWidth;
            private DataColumn columnKerf_Direction;
            private DataColumn columnDefault_Feed;
            private DataColumn columnDefault_Plunge;
            private DataColumn columnDwell;
            private DataColumn columnDef_Power;
            private DataColumn columnDefault_Chip;
            private DataColumn columnAVC_speed;
            private DataColumn columnAVC_Volts;
            private DataColumn columnAVC_Off;
            private DataColumn columnAVC_Min_Radius;
            private DataColumn columnMin_Sense_Dist;
            private DataColumn columnSensor_Comp;
            private DataColumn columnPierce_Height;
            private DataColumn columnCut_Height;
            private DataColumn columnAVC_backup;
            private DataColumn columnAVC_creep;
            private DataColumn columnAVC_accel;
            private DataColumn columnInitial_Height_Sense;
            private DataColumn columnAuto_Height_Control;
            private DataColumn columnAccessory_1;
            private DataColumn columnAccessory_2;
            private DataColumn columnAccessory_3;
            private DataColumn columnAccessory_4;
            private DataColumn columnAccessory_5;
            private DataColumn columnAccessory_6;
            private DataColumn columnAccessory_7;
            private DataColumn columnAccessory_8;
            private DataColumn columnAccessory_9;
            private DataColumn columnAccessory_10;
            private DataColumn columnAccessory_11;
            private DataColumn columnAccessory_12;
            private DataColumn columnAccessory_13;
            private DataColumn columnAccessory_14;
            private DataColumn columnAccessory_15;
            private DataColumn columnAccessory_16;
            private DataColumn columnAccessory_17;
            private DataColumn columnAccessory_18;
            private DataColumn columnAccessory_19;
            private DataColumn columnAccessory_20;

            /// <summary>
            /// The table is named "Strategy".
            /// </summary>
            public StrategyDataTable()
            {
                this.TableName = "Strategy";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn StrategyNameColumn { get { return this.columnStrategyName; } }

            public DataColumn MaterialIDColumn { get { return this.columnMaterialID; } }

            public DataColumn NumberColumn { get { return this.columnNumber; } }

            public DataColumn NameColumn { get { return this.columnName; } }

            public DataColumn TypeColumn { get { return this.columnType; } }

            public DataColumn WidthColumn { get { return this.columnWidth; } }

            public DataColumn Kerf_DirectionColumn { get { return this.columnKerf_Direction; } }

            public DataColumn Default_FeedColumn { get { return this.columnDefault_Feed; } }

            public DataColumn Default_PlungeColumn { get { return this.columnDefault_Plunge; } }

            public DataColumn DwellColumn { get { return this.columnDwell; } }

            public DataColumn Def_PowerColumn { get { return this.columnDef_Power; } }

            public DataColumn Default_ChipColumn { get { return this.columnDefault_Chip; } }

            public DataColumn AVC_speedColumn { get { return this.columnAVC_speed; } }

            public DataColumn AVC_VoltsColumn { get { return this.columnAVC_Volts; } }

            public DataColumn AVC_OffColumn { get { return this.columnAVC_Off; } }

            public DataColumn AVC_Min_RadiusColumn { get { return this.columnAVC_Min_Radius; } }

            public DataColumn Min_Sense_DistColumn { get { return this.columnMin_Sense_Dist; } }

            public DataColumn Sensor_CompColumn { get { return this.columnSensor_Comp; } }

            public DataColumn Pierce_HeightColumn { get { return this.columnPierce_Height; } }

            public DataColumn Cut_HeightColumn { get { return this.columnCut_Height; } }

            public DataColumn AVC_backupColumn { get { return this.columnAVC_backup; } }

            public DataColumn AVC_creepColumn { get { return this.columnAVC_creep; } }

            public DataColumn AVC_accelColumn { get { return this.columnAVC_accel; } }

            public DataColumn Initial_Height_SenseColumn { get { return this.columnInitial_Height_Sense; } }

            public DataColumn Auto_Height_ControlColumn { get { return this.columnAuto_Height_Control; } }

            public DataColumn Accessory_1Column { get { return this.columnAccessory_1; } }

            public DataColumn Accessory_2Column { get { return this.columnAccessory_2; } }

            public DataColumn Accessory_3Column { get { return this.columnAccessory_3; } }

            public DataColumn Accessory_4Column { get { return this.columnAccessory_4; } }

            public DataColumn Accessory_5Column { get { return this.columnAccessory_5; } }

            public DataColumn Accessory_6Column { get { return this.columnAccessory_6; } }

            public DataColumn Accessory_7Column { get { return this.columnAccessory_7; } }

            public DataColumn Accessory_8Column { get { return this.columnAccessory_8; } }

            public DataColumn Accessory_9Column { get { return this.columnAccessory_9; } }

            public DataColumn Accessory_10Column { get { return this.columnAccessory_10; } }

            public DataColumn Accessory_11Column { get { return this.columnAccessory_11; } }

            public DataColumn Accessory_12Column { get { return this.columnAccessory_12; } }

            public DataColumn Accessory_13Column { get { return this.columnAccessory_13; } }

            public DataColumn Accessory_14Column { get { return this.columnAccessory_14; } }

            public DataColumn Accessory_15Column { get { return this.columnAccessory_15; } }

            public DataColumn Accessory_16Column { get { return this.columnAccessory_16; } }

            public DataColumn Accessory_17Column { get { return this.columnAccessory_17; } }

            public DataColumn Accessory_18Column { get { return this.columnAccessory_18; } }

            public DataColumn Accessory_19Column { get { return this.columnAccessory_19; } }

            public DataColumn Accessory_20Column { get { return this.columnAccessory_20; } }

            /// <summary>
            /// Count includes rows marked Deleted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            public StrategyRow this[int index] { get { return (StrategyRow)this.Rows[index]; } }

            public event StrategyRowChangeEventHandler StrategyRowChanging;

            public event StrategyRowChangeEventHandler StrategyRowChanged;

            public event StrategyRowChangeEventHandler StrategyRowDeleting;

            public event StrategyRowChangeEventHandler StrategyRowDeleted;

            /// <summary>
            /// No key is set, so more than one row may share a StrategyName.
            /// </summary>
            public void AddStrategyRow(StrategyRow row) { this.Rows.Add(row); }

            public StrategyRow NewStrategyRow() { return (StrategyRow)this.NewRow(); }

            /// <summary>
            /// Names must match InitClass exactly: accessories 1 to 12 use a space and 13 to 20 an
            /// underscore. A wrong form leaves the field null.
            /// </summary>
            internal void InitVars()
            {
                this.columnStrategyName = base.Columns["StrategyName"];
                this.columnMaterialID = base.Columns["MaterialID"];
                this.columnNumber = base.Columns["Number"];
                this.columnName = base.Columns["Name"];
                this.columnType = base.Columns["Type"];
                this.columnWidth = base.Columns["Width"];
                this.columnKerf_Direction = base.Columns["Kerf Direction"];
                this.columnDefault_Feed = base.Columns["Default Feed"];
                this.columnDefault_Plunge = base.Columns["Default Plunge"];
                this.columnDwell = base.Columns["Dwell"];
                this.columnDef_Power = base.Columns["Def Power"];
                this.columnDefault_Chip = base.Columns["Default Chip"];
                this.columnAVC_speed = base.Columns["AVC speed"];
                this.columnAVC_Volts = base.Columns["AVC Volts"];
                this.columnAVC_Off = base.Columns["AVC Off"];
                this.columnAVC_Min_Radius = base.Columns["AVC Min Radius"];
                this.columnMin_Sense_Dist = base.Columns["Min Sense Dist"];
                this.columnSensor_Comp = base.Columns["Sensor Comp"];
                this.columnPierce_Height = base.Columns["Pierce Height"];
                this.columnCut_Height = base.Columns["Cut Height"];
                this.columnAVC_backup = base.Columns["AVC backup"];
                this.columnAVC_creep = base.Columns["AVC creep"];
                this.columnAVC_accel = base.Columns["AVC accel"];
                this.columnInitial_Height_Sense = base.Columns["Initial Height Sense"];
                this.columnAuto_Height_Control = base.Columns["Auto Height Control"];
                this.columnAccessory_1 = base.Columns["Accessory 1"];
                this.columnAccessory_2 = base.Columns["Accessory 2"];
                this.columnAccessory_3 = base.Columns["Accessory 3"];
                this.columnAccessory_4 = base.Columns["Accessory 4"];
                this.columnAccessory_5 = base.Columns["Accessory 5"];
                this.columnAccessory_6 = base.Columns["Accessory 6"];
                this.columnAccessory_7 = base.Columns["Accessory 7"];
                this.columnAccessory_8 = base.Columns["Accessory 8"];
                this.columnAccessory_9 = base.Columns["Accessory 9"];
                this.columnAccessory_10 = base.Columns["Accessory 10"];
                this.columnAccessory_11 = base.Columns["Accessory 11"];
                this.columnAccessory_12 = base.Columns["Accessory 12"];
                // From 13 on, the names use an underscore ("Accessory_13"). ToolChangerOld spells
                // all twenty with a space, so copying by name between the two tables matches only
                // 1 to 12.
                this.columnAccessory_13 = base.Columns["Accessory_13"];
                this.columnAccessory_14 = base.Columns["Accessory_14"];
                this.columnAccessory_15 = base.Columns["Accessory_15"];
                this.columnAccessory_16 = base.Columns["Accessory_16"];
                this.columnAccessory_17 = base.Columns["Accessory_17"];
                this.columnAccessory_18 = base.Columns["Accessory_18"];
                this.columnAccessory_19 = base.Columns["Accessory_19"];
                this.columnAccessory_20 = base.Columns["Accessory_20"];
            }

            private void InitClass()
            {
                // StrategyName, Name, Type and Kerf Direction are text. MaterialID is an int, the
                // same type as the MaterialLibrary key.
                this.columnStrategyName = new DataColumn("StrategyName", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnStrategyName);
                this.columnMaterialID = new DataColumn("MaterialID", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnMaterialID);
                // Number is an int here, while Accessories.Number is a short.
                this.columnNumber = new DataColumn("Number", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnType = new DataColumn("Type", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnType);
                this.columnWidth = new DataColumn("Width", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnWidth);
                this.columnKerf_Direction = new DataColumn("Kerf Direction", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnKerf_Direction);
                this.columnDefault_Feed = new DataColumn("Default Feed", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnDefault_Feed);
                this.columnDefault_Plunge = new DataColumn("Default Plunge", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnDefault_Plunge);
                this.columnDwell = new DataColumn("Dwell", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnDwell);
                this.columnDef_Power = new DataColumn("Def Power", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnDef_Power);
                this.columnDefault_Chip = new DataColumn("Default Chip", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnDefault_Chip);
                this.columnAVC_speed = new DataColumn("AVC speed", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_speed);
                this.columnAVC_Volts = new DataColumn("AVC Volts", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_Volts);
                this.columnAVC_Off = new DataColumn("AVC Off", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_Off);
                this.columnAVC_Min_Radius = new DataColumn("AVC Min Radius", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_Min_Radius);
                this.columnMin_Sense_Dist = new DataColumn("Min Sense Dist", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnMin_Sense_Dist);
                this.columnSensor_Comp = new DataColumn("Sensor Comp", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnSensor_Comp);
                this.columnPierce_Height = new DataColumn("Pierce Height", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnPierce_Height);
                this.columnCut_Height = new DataColumn("Cut Height", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnCut_Height);
                this.columnAVC_backup = new DataColumn("AVC backup", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_backup);
                this.columnAVC_creep = new DataColumn("AVC creep", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_creep);
                this.columnAVC_accel = new DataColumn("AVC accel", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnAVC_accel);
                // The two height flags and all twenty accessories are bool; the other measures are
                // double.
                this.columnInitial_Height_Sense = new DataColumn("Initial Height Sense", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnInitial_Height_Sense);
                this.columnAuto_Height_Control = new DataColumn("Auto Height Control", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAuto_Height_Control);
                this.columnAccessory_1 = new DataColumn("Accessory 1", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_1);
                this.columnAccessory_2 = new DataColumn("Accessory 2", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_2);
                this.columnAccessory_3 = new DataColumn("Accessory 3", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_3);
                this.columnAccessory_4 = new DataColumn("Accessory 4", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_4);
                this.columnAccessory_5 = new DataColumn("Accessory 5", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_5);
                this.columnAccessory_6 = new DataColumn("Accessory 6", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_6);
                this.columnAccessory_7 = new DataColumn("Accessory 7", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_7);
                this.columnAccessory_8 = new DataColumn("Accessory 8", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_8);
                this.columnAccessory_9 = new DataColumn("Accessory 9", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_9);
                this.columnAccessory_10 = new DataColumn("Accessory 10", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_10);
                this.columnAccessory_11 = new DataColumn("Accessory 11", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_11);
                this.columnAccessory_12 = new DataColumn("Accessory 12", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_12);
                // The column name itself carries the underscore, so DataSet XML writes it as
                // Accessory_13. The space-named columns are written as Accessory_x0020_1.
                this.columnAccessory_13 = new DataColumn("Accessory_13", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_13);
                this.columnAccessory_14 = new DataColumn("Accessory_14", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_14);
                this.columnAccessory_15 = new DataColumn("Accessory_15", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_15);
                this.columnAccessory_16 = new DataColumn("Accessory_16", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_16);
                this.columnAccessory_17 = new DataColumn("Accessory_17", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_17);
                this.columnAccessory_18 = new DataColumn("Accessory_18", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_18);
                this.columnAccessory_19 = new DataColumn("Accessory_19", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_19);
                this.columnAccessory_20 = new DataColumn("Accessory_20", typeof(bool), null, MappingType.Element);
                base.Columns.Add(this.columnAccessory_20);
            }

            /// <summary>
            /// Every row here is built as a StrategyRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new StrategyRow(builder); }

            protected override Type GetRowType() { return typeof(StrategyRow); }

            /// <summary>
            /// The untyped event fires before the typed one.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.StrategyRowChanged != null)
                    this.StrategyRowChanged(this, new StrategyRowChangeEvent((StrategyRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.StrategyRowChanging != null)
                    this.StrategyRowChanging(this, new StrategyRowChangeEvent((StrategyRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.StrategyRowDeleted != null)
                    this.StrategyRowDeleted(this, new StrategyRowChangeEvent((StrategyRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.StrategyRowDeleting != null)
                    this.StrategyRowDeleting(this, new StrategyRowChangeEvent((StrategyRow)e.Row, e.Action));
            }

            /// <summary>
            /// Rows marked Deleted are included.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void StrategyRowChangeEventHandler(object sender, StrategyRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed Strategy events.
        /// </summary>
        public class StrategyRowChangeEvent : EventArgs
        {
            private StrategyRow eventRow;
            private DataRowAction eventAction;

            public StrategyRowChangeEvent(StrategyRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public StrategyRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class ToolChangerDataTable : DataTable, IEnumerable
        {
            private DataColumn columnNumber;
            private DataColumn columnName;

            /// <summary>
            /// The table is named "ToolChanger".
            /// </summary>
            public ToolChangerDataTable()
            {
                this.TableName = "ToolChanger";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn NumberColumn { get { return this.columnNumber; } }

            public DataColumn NameColumn { get { return this.columnName; } }

            public int Count { get { return this.Rows.Count; } }

            public ToolChangerRow this[int index] { get { return (ToolChangerRow)this.Rows[index]; } }

            public event ToolChangerRowChangeEventHandler ToolChangerRowChanging;

            public event ToolChangerRowChangeEventHandler ToolChangerRowChanged;

            public event ToolChangerRowChangeEventHandler ToolChangerRowDeleting;

            public event ToolChangerRowChangeEventHandler ToolChangerRowDeleted;

            /// <summary>
            /// Number is the key, so Rows.Add throws ConstraintException on a repeated Number and
            /// NoNullAllowedException when Number is DBNull.
            /// </summary>
            public void AddToolChangerRow(ToolChangerRow row) { this.Rows.Add(row); }

            /// <summary>
            /// There is no auto-increment, so the caller must set Number before the row is added.
            /// </summary>
            public ToolChangerRow NewToolChangerRow() { return (ToolChangerRow)this.NewRow(); }

            internal void InitVars()
            {
                this.columnNumber = base.Columns["Number"];
                this.columnName = base.Columns["Name"];
            }

            private void InitClass()
            {
                this.columnNumber = new DataColumn("Number", typeof(int), null, MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnName);
                // The key makes Number unique and non-null and enables Rows.Find(number).
                this.PrimaryKey = new DataColumn[] { this.columnNumber };
            }

            /// <summary>
            /// Every row here is built as a ToolChangerRow.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new ToolChangerRow(builder); }

            protected override Type GetRowType() { return typeof(ToolChangerRow); }

            /// <summary>
            /// The untyped event fires before the typed one.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.ToolChangerRowChanged != null)
                    this.ToolChangerRowChanged(this, new ToolChangerRowChangeEvent((ToolChangerRow)e.Row, e.Action));
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.ToolChangerRowChanging != null)
                    this.ToolChangerRowChanging(this, new ToolChangerRowChangeEvent((ToolChangerRow)e.Row, e.Action));
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.ToolChangerRowDeleted != null)
                    this.ToolChangerRowDeleted(this, new ToolChangerRowChangeEvent((ToolChangerRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.ToolChangerRowDeleting != null)
                    this.ToolChangerRowDeleting(this, new ToolChangerRowChangeEvent((ToolChangerRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleted rows are enumerated until AcceptChanges.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void ToolChangerRowChangeEventHandler(object sender, ToolChangerRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed ToolChanger events.
        /// </summary>
        public class ToolChangerRowChangeEvent : EventArgs
        {
            private ToolChangerRow eventRow;
            private DataRowAction eventAction;

            public ToolChangerRowChangeEvent(ToolChangerRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public ToolChangerRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class ToolChangerOldDataTable
        {
            private DataColumn columnNumber;
            private DataColumn columnClone_number;
            private DataColumn columnName;
            private DataColumn columnType;
            private DataColumn columnGet_From;
            private DataColumn columnAuto_Change;
            private DataColumn columnWidth;
            private DataColumn columnTotal_Length;
            private DataColumn columnKerf_dist;
            private DataColumn columnKerf_Direction;
            private DataColumn columnLength_comp;
            private DataColumn columnMax_Depth;
            private DataColumn columnMax_Pass;
            private DataColumn columnTeeth;
            private DataColumn columnMax_Feed;
            private DataColumn columnDefault_Feed;
            private DataColumn columnMax_Plunge;
            private DataColumn columnDefault_Plunge;
            private DataColumn columnDwell;
            private DataColumn columnMax_Power;
            private DataColumn columnDef_Power;
            private DataColumn columnMax_Chip;
            private DataColumn columnDefault_Chip;
            private DataColumn columnAVC_speed;
            private DataColumn columnAVC_Volts;
            private DataColumn columnAVC_Off;
            private DataColumn columnAVC_Min_Radius;
            private DataColumn columnMin_Sense_Dist;
            private DataColumn columnSensor_Comp;
            private DataColumn columnPierce_Height;
            private DataColumn columnCut_Height;
            private DataColumn columnAVC_backup;
            private DataColumn columnAVC_creep;
            private DataColumn columnAVC_accel;
            private DataColumn columnInitial_Height_Sense;
            private DataColumn columnAuto_Height_Control;
            private DataColumn columnRelease_Tool_Command;
            private DataColumn columnGrab_Tool_Command;
            private DataColumn columnMomentary_On_Command;
            private DataColumn columnMomentary_Off_Command;
            private DataColumn columnMomentary_On_Delay;
            private DataColumn columnMomentary_Off_Delay;
            private DataColumn columnAlways_On_Command;
            private DataColumn columnAlways_Off_Command;
            private DataColumn columnAlways_On_Delay;
            private DataColumn columnAlways_Off_Delay;
            private DataColumn columnM1_Offset;
            private DataColumn columnM2_Offset;
            private DataColumn columnM3_Offset;
            private DataColumn columnM4_offset;
            private DataColumn columnM5_offset;
            private DataColumn columnM6_offset;
            private DataColumn columnM7_offset;
            private DataColumn columnM8_offset;
            private DataColumn columnM1PreLoad;
            private DataColumn columnM2Preload;
            private DataColumn columnM3PreLoad;
            private DataColumn columnM4PreLoad;
            private DataColumn columnM5PreLoad;
            private DataColumn columnM6PreLoad;
            private DataColumn columnM7PreLoad;
            private DataColumn columnM8PreLoad;
            private DataColumn columnM1Load;
            private DataColumn columnM2Load;
            private DataColumn columnM3Load;
            private DataColumn columnM4Load;
            private DataColumn columnM5Load;
            private DataColumn columnM6Load;
            private DataColumn columnM7Load;
            private DataColumn columnM8Load;
            private DataColumn columnAccessory_1;
            private DataColumn columnAccessory_2;
            private DataColumn columnAccessory_3;
            private DataColumn columnAccessory_4;
            private DataColumn columnAccessory_5;
            private DataColumn columnAccessory_6;
            private DataColumn columnAccessory_7;
            private DataColumn columnAccessory_8;
            private DataColumn columnAccessory_9;
            private DataColumn columnAccessory_10;
            private DataColumn columnAccessory_11;
            private DataColumn columnAccessory_12;
            private DataColumn columnAccessory_13;
            private DataColumn columnAccessory_14;
            private DataColumn columnAccessory_15;
            private DataColumn columnAccessory_16;
            private DataColumn columnAccessory_17;
            private DataColumn columnAccessory_18;
            private DataColumn columnAccessory_19;
            private DataColumn columnAccessory_20;

            /// <summary>
            /// The table is named "ToolChangerOld", and the columns are built between BeginInit and
            /// EndInit.
            /// </summary>
            public ToolChangerOldDataTable()
            {
                this.TableName = "ToolChangerOld";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn NumberColumn { get { return this.columnNumber; } }

            public DataColumn Clone_numberColumn { get { return this.columnClone_number; } }

            public DataColumn NameColumn { get { return this.columnName; } }

            public DataColumn TypeColumn { get { return this.columnType; } }

            public DataColumn Get_FromColumn { get { return this.columnGet_From; } }

            public DataColumn Auto_ChangeColumn { get { return this.columnAuto_Change; } }

            public DataColumn WidthColumn { get { return this.columnWidth; } }

            public DataColumn Total_LengthColumn { get { return this.columnTotal_Length; } }

            public DataColumn Kerf_distColumn { get { return this.columnKerf_dist; } }

            public DataColumn Kerf_DirectionColumn { get { return this.columnKerf_Direction; } }

            public DataColumn Length_compColumn { get { return this.columnLength_comp; } }

            public DataColumn Max_DepthColumn { get { return this.columnMax_Depth; } }

            public DataColumn Max_PassColumn { get { return this.columnMax_Pass; } }

            public DataColumn TeethColumn { get { return this.columnTeeth; } }

            public DataColumn Max_FeedColumn { get { return this.columnMax_Feed; } }

            public DataColumn Default_FeedColumn { get { return this.columnDefault_Feed; } }

            public DataColumn Max_PlungeColumn { get { return this.columnMax_Plunge; } }

            public DataColumn Default_PlungeColumn { get { return this.columnDefault_Plunge; } }

            public DataColumn DwellColumn { get { return this.columnDwell; } }

            public DataColumn Max_PowerColumn { get { return this.columnMax_Power; } }

            public DataColumn Def_PowerColumn { get { return this.columnDef_Power; } }

            public DataColumn Max_ChipColumn { get { return this.columnMax_Chip; } }

            public DataColumn Default_ChipColumn { get { return this.columnDefault_Chip; } }

            public DataColumn AVC_speedColumn { get { return this.columnAVC_speed; } }

            public DataColumn AVC_VoltsColumn { get { return this.columnAVC_Volts; } }

            public DataColumn AVC_OffColumn { get { return this.columnAVC_Off; } }

            public DataColumn AVC_Min_RadiusColumn { get { return this.columnAVC_Min_Radius; } }

            public DataColumn Min_Sense_DistColumn { get { return this.columnMin_Sense_Dist; } }

            public DataColumn Sensor_CompColumn { get { return this.columnSensor_Comp; } }

            public DataColumn Pierce_HeightColumn { get { return this.columnPierce_Height; } }

            public DataColumn Cut_HeightColumn { get { return this.columnCut_Height; } }

            public DataColumn AVC_backupColumn { get { return this.columnAVC_backup; } }

            public DataColumn AVC_creepColumn { get { return this.columnAVC_creep; } }

            public DataColumn AVC_accelColumn { get { return this.columnAVC_accel; } }

            public DataColumn Initial_Height_SenseColumn { get { return this.columnInitial_Height_Sense; } }

            public DataColumn Auto_Height_ControlColumn { get { return this.columnAuto_Height_Control; } }

            public DataColumn Release_Tool_CommandColumn { get { return this.columnRelease_Tool_Command; } }

            public DataColumn Grab_Tool_CommandColumn { get { return this.columnGrab_Tool_Command; } }

            public DataColumn Momentary_On_CommandColumn { get { return this.columnMomentary_On_Command; } }

            public DataColumn Momentary_Off_CommandColumn { get { return this.columnMomentary_Off_Command; } }

            public DataColumn Momentary_On_DelayColumn { get { return this.columnMomentary_On_Delay; } }

            public DataColumn Momentary_Off_DelayColumn { get { return this.columnMomentary_Off_Delay; } }

            public DataColumn Always_On_CommandColumn { get { return this.columnAlways_On_Command; } }

            public DataColumn Always_Off_CommandColumn { get { return this.columnAlways_Off_Command; } }

            public DataColumn Always_On_DelayColumn { get { return this.columnAlways_On_Delay; } }

            public DataColumn Always_Off_DelayColumn { get { return this.columnAlways_Off_Delay; } }

            public DataColumn M1_OffsetColumn { get { return this.columnM1_Offset; } }

            public DataColumn M2_OffsetColumn { get { return this.columnM2_Offset; } }

            public DataColumn M3_OffsetColumn { get { return this.columnM3_Offset; } }

            public DataColumn M4_offsetColumn { get { return this.columnM4_offset; } }

            public DataColumn M5_offsetColumn { get { return this.columnM5_offset; } }

            public DataColumn M6_offsetColumn { get { return this.columnM6_offset; } }

            public DataColumn M7_offsetColumn { get { return this.columnM7_offset; } }

            public DataColumn M8_offsetColumn { get { return this.columnM8_offset; } }

            public DataColumn M1PreLoadColumn { get { return this.columnM1PreLoad; } }

            public DataColumn M2PreloadColumn { get { return this.columnM2Preload; } }

            public DataColumn M3PreLoadColumn { get { return this.columnM3PreLoad; } }

            public DataColumn M4PreLoadColumn { get { return this.columnM4PreLoad; } }

            public DataColumn M5PreLoadColumn { get { return this.columnM5PreLoad; } }

            public DataColumn M6PreLoadColumn { get { return this.columnM6PreLoad; } }

            public DataColumn M7PreLoadColumn { get { return this.columnM7PreLoad; } }

            public DataColumn M8PreLoadColumn { get { return this.columnM8PreLoad; } }

            public DataColumn M1LoadColumn { get { return this.columnM1Load; } }

            public DataColumn M2LoadColumn { get { return this.columnM2Load; } }

            public DataColumn M3LoadColumn { get { return this.columnM3Load; } }

            public DataColumn M4LoadColumn { get { return this.columnM4Load; } }

            public DataColumn M5LoadColumn { get { return this.columnM5Load; } }

            public DataColumn M6LoadColumn { get { return this.columnM6Load; } }

            public DataColumn M7LoadColumn { get { return this.columnM7Load; } }

            public DataColumn M8LoadColumn { get { return this.columnM8Load; } }

            public DataColumn Accessory_1Column { get { return this.columnAccessory_1; } }

            public DataColumn Accessory_2Column { get { return this.columnAccessory_2; } }

            public DataColumn Accessory_3Column { get { return this.columnAccessory_3; } }

            public DataColumn Accessory_4Column { get { return this.columnAccessory_4; } }

            public DataColumn Accessory_5Column { get { return this.columnAccessory_5; } }

            public DataColumn Accessory_6Column { get { return this.columnAccessory_6; } }

            public DataColumn Accessory_7Column { get { return this.columnAccessory_7; } }

            public DataColumn Accessory_8Column { get { return this.columnAccessory_8; } }

            public DataColumn Accessory_9Column { get { return this.columnAccessory_9; } }

            public DataColumn Accessory_10Column { get { return this.columnAccessory_10; } }

            public DataColumn Accessory_11Column { get { return this.columnAccessory_11; } }

            public DataColumn Accessory_12Column { get { return this.columnAccessory_12; } }

            public DataColumn Accessory_13Column { get { return this.columnAccessory_13; } }

            public DataColumn Accessory_14Column { get { return this.columnAccessory_14; } }

            public DataColumn Accessory_15Column { get { return this.columnAccessory_15; } }

            public DataColumn Accessory_16Column { get { return this.columnAccessory_16; } }

            public DataColumn Accessory_17Column { get { return this.columnAccessory_17; } }

            public DataColumn Accessory_18Column { get { return this.columnAccessory_18; } }

            public DataColumn Accessory_19Column { get { return this.columnAccessory_19; } }

            public DataColumn Accessory_20Column { get { return this.columnAccessory_20; } }

            /// <summary>
            /// Count includes rows marked Deleted.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            public ToolChangerOldRow this[int index] { get { return (ToolChangerOldRow)this.Rows[index]; } }

            public event ToolChangerOldRowChangeEventHandler ToolChangerOldRowChanging;

            public event ToolChangerOldRowChangeEventHandler ToolChangerOldRowChanged;

            public event ToolChangerOldRowChangeEventHandler ToolChangerOldRowDeleting;

            public event ToolChangerOldRowChangeEventHandler ToolChangerOldRowDeleted;

            /// <summary>
            /// Rows.Add throws if the row already belongs to a table.
            /// </summary>
            public void AddToolChangerOldRow(ToolChangerOldRow row) { this.Rows.Add(row); }

            /// <summary>
            /// Each lookup must match the column's name exactly as spelled, including its irregular
            /// case. A mismatch leaves the field null.
            /// </summary>
            internal void InitVars()
            {
                this.columnNumber = base.Columns["Number"];
                // "Clone number" has a lower-case n, while the field is columnClone_number.
                this.columnClone_number = base.Columns["Clone number"];
                this.columnName = base.Columns["Name"];
                this.columnType = base.Columns["Type"];
                this.columnGet_From = base.Columns["Get From"];
                this.columnAuto_Change = base.Columns["Auto Change"];
                this.columnWidth = base.Columns["Width"];
                this.columnTotal_Length = base.Columns["Total Length"];
                this.columnKerf_dist = base.Columns["Kerf dist"];
                this.columnKerf_Direction = base.Columns["Kerf Direction"];
                this.columnLength_comp = base.Columns["Length comp"];
                this.columnMax_Depth = base.Columns["Max Depth"];
                this.columnMax_Pass = base.Columns["Max Pass"];
                this.columnTeeth = base.Columns["Teeth"];
                this.columnMax_Feed = base.Columns["Max Feed"];
                this.columnDefault_Feed = base.Columns["Default Feed"];
                this.columnMax_Plunge = base.Columns["Max Plunge"];
                this.columnDefault_Plunge = base.Columns["Default Plunge"];
                this.columnDwell = base.Columns["Dwell"];
                this.columnMax_Power = base.Columns["Max Power"];
                this.columnDef_Power = base.Columns["Def Power"];
                this.columnMax_Chip = base.Columns["Max Chip"];
                this.columnDefault_Chip = base.Columns["Default Chip"];
                this.columnAVC_speed = base.Columns["AVC speed"];
                this.columnAVC_Volts = base.Columns["AVC Volts"];
                this.columnAVC_Off = base.Columns["AVC Off"];
                this.columnAVC_Min_Radius = base.Columns["AVC Min Radius"];
                this.columnMin_Sense_Dist = base.Columns["Min Sense Dist"];
                this.columnSensor_Comp = base.Columns["Sensor Comp"];
                this.columnPierce_Height = base.Columns["Pierce Height"];
                this.columnCut_Height = base.Columns["Cut Height"];
                this.columnAVC_backup = base.Columns["AVC backup"];
                this.columnAVC_creep = base.Columns["AVC creep"];
                this.columnAVC_accel = base.Columns["AVC accel"];
                this.columnInitial_Height_Sense = base.Columns["Initial Height Sense"];
                this.columnAuto_Height_Control = base.Columns["Auto Height Control"];
                this.columnRelease_Tool_Command = base.Columns["Release Tool Command"];
                this.columnGrab_Tool_Command = base.Columns["Grab Tool Command"];
                this.columnMomentary_On_Command = base.Columns["Momentary On Command"];
                this.columnMomentary_Off_Command = base.Columns["Momentary Off Command"];
                this.columnMomentary_On_Delay = base.Columns["Momentary On Delay"];
                this.columnMomentary_Off_Delay = base.Columns["Momentary Off Delay"];
                // Here "Command" is capitalised, unlike "Always On command" in Accessories.
                this.columnAlways_On_Command = base.Columns["Always On Command"];
                this.columnAlways_Off_Command = base.Columns["Always Off Command"];
                this.columnAlways_On_Delay = base.Columns["Always On Delay"];
                this.columnAlways_Off_Delay = base.Columns["Always Off Delay"];
                // M1 to M3 use "Offset" and M4 to M8 use "offset". A name built from a number must
                // follow this.
                this.columnM1_Offset = base.Columns["M1 Offset"];
                this.columnM2_Offset = base.Columns["M2 Offset"];
                this.columnM3_Offset = base.Columns["M3 Offset"];
                this.columnM4_offset = base.Columns["M4 offset"];
                this.columnM5_offset = base.Columns["M5 offset"];
                this.columnM6_offset = base.Columns["M6 offset"];
                this.columnM7_offset = base.Columns["M7 offset"];
                this.columnM8_offset = base.Columns["M8 offset"];
                this.columnM1PreLoad = base.Columns["M1PreLoad"];
                // "M2Preload" has a lower-case l, while every other preload column spells it
                // "PreLoad".
                this.columnM2Preload = base.Columns["M2Preload"];
                this.columnM3PreLoad = base.Columns["M3PreLoad"];
                this.columnM4PreLoad = base.Columns["M4PreLoad"];
                this.columnM5PreLoad = base.Columns["M5PreLoad"];
                this.columnM6PreLoad = base.Columns["M6PreLoad"];
                this.columnM7PreLoad = base.Columns["M7PreLoad"];
                this.columnM8PreLoad = base.Columns["M8PreLoad"];
                this.columnM1Load = base.Columns["M1Load"];
                this.columnM2Load = base.Columns["M2Load"];
                this.columnM3Load = base.Columns["M3Load"];
                this.columnM4Load = base.Columns["M4Load"];
                this.columnM5Load = base.Columns["M5Load"];
                this.columnM6Load = base.Columns["M6Load"];
                this.columnM7Load = base.Columns["M7Load"];
                this.columnM8Load = base.Columns["M8Load"];
                // All twenty accessory names use a space here, unlike Strategy's underscores from
                // 13 on.
                this.columnAccessory_1 = base.Columns["Accessory 1"];
                this.columnAccessory_2 = base.Columns["Accessory 2"];
                this.columnAccessory_3 = base.Columns["Accessory 3"];
                this.columnAccessory_4 = base.Columns["Accessory 4"];
                this.columnAccessory_5 = base.Columns["Accessory 5"];
                this.columnAccessory_6 = base.Columns["Accessory 6"];
                this.columnAccessory_7 = base.Columns["Accessory 7"];
                this.columnAccessory_8 = base.Columns["Accessory 8"];
                this.columnAccessory_9 = base.Columns["Accessory 9"];
                this.columnAccessory_10 = base.Columns["Accessory 10"];
                this.columnAccessory_11 = base.Columns["Accessory 11"];
                this.columnAccessory_12 = base.Columns["Accessory 12"];
                this.columnAccessory_13 = base.Columns["Accessory 13"];
                this.columnAccessory_14 = base.Columns["Accessory 14"];
                this.columnAccessory_15 = base.Columns["Accessory 15"];
                this.columnAccessory_16 = base.Columns["Accessory 16"];
                this.columnAccessory_17 = base.Columns["Accessory 17"];
                this.columnAccessory_18 = base.Columns["Accessory 18"];
                this.columnAccessory_19 = base.Columns["Accessory 19"];
                this.columnAccessory_20 = base.Columns["Accessory 20"];
            }

            /// <summary>
            /// Rows marked Deleted are included.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void ToolChangerOldRowChangeEventHandler(object sender, ToolChangerOldRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed ToolChangerOld events.
        /// </summary>
        public class ToolChangerOldRowChangeEvent : EventArgs
        {
            private ToolChangerOldRow eventRow;
            private DataRowAction eventAction;

            public ToolChangerOldRowChangeEvent(ToolChangerOldRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public ToolChangerOldRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class ToolLibraryDataTable
        {
        }

        public delegate void ToolLibraryRowChangeEventHandler(object sender, ToolLibraryRowChangeEvent e);

        public class ToolLibraryRowChangeEvent : EventArgs
        {
            private ToolLibraryRow eventRow;
            private DataRowAction eventAction;

            public ToolLibraryRowChangeEvent(ToolLibraryRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public ToolLibraryRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class ToolTypeDataTable
        {
        }

        public delegate void ToolTypeRowChangeEventHandler(object sender, ToolTypeRowChangeEvent e);

        public class ToolTypeRowChangeEvent : EventArgs
        {
            private ToolTypeRow eventRow;
            private DataRowAction eventAction;

            public ToolTypeRowChangeEvent(ToolTypeRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public ToolTypeRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

        public partial class LayerLibraryDataTable : DataTable, IEnumerable
        {
            private DataColumn columnLayer;
            private DataColumn columnMaterial;
            private DataColumn columnThickness;
            private DataColumn columnToolpathingTemplate;

            /// <summary>
            /// The table is named "LayerLibrary".
            /// </summary>
            public LayerLibraryDataTable()
            {
                this.TableName = "LayerLibrary";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }

            public DataColumn LayerColumn { get { return this.columnLayer; } }

            public DataColumn MaterialColumn { get { return this.columnMaterial; } }

            public DataColumn ThicknessColumn { get { return this.columnThickness; } }

            public DataColumn ToolpathingTemplateColumn { get { return this.columnToolpathingTemplate; } }

            /// <summary>
            /// Count includes rows marked Deleted until AcceptChanges.
            /// </summary>
            public int Count { get { return this.Rows.Count; } }

            public LayerLibraryRow this[int index] { get { return (LayerLibraryRow)this.Rows[index]; } }

            public event LayerLibraryRowChangeEventHandler LayerLibraryRowChanging;

            public event LayerLibraryRowChangeEventHandler LayerLibraryRowChanged;

            public event LayerLibraryRowChangeEventHandler LayerLibraryRowDeleting;

            public event LayerLibraryRowChangeEventHandler LayerLibraryRowDeleted;

            /// <summary>
            /// No key is set, so the same Layer may be added more than once.
            /// </summary>
            public void AddLayerLibraryRow(LayerLibraryRow row) { this.Rows.Add(row); }

            /// <summary>
            /// The new row is detached, and all four columns start as DBNull.
            /// </summary>
            public LayerLibraryRow NewLayerLibraryRow() { return (LayerLibraryRow)this.NewRow(); }

            /// <summary>
            /// The names must match InitClass. An unknown name yields a null field.
            /// </summary>
            internal void InitVars()
            {
                this.columnLayer = base.Columns["Layer"];
                this.columnMaterial = base.Columns["Material"];
                this.columnThickness = base.Columns["Thickness"];
                this.columnToolpathingTemplate = base.Columns["ToolpathingTemplate"];
            }

            private void InitClass()
            {
                // Layer, Material and ToolpathingTemplate are text; Material holds text rather
                // than the int MaterialID. Thickness is double, the same type as
                // MaterialThickness.
                this.columnLayer = new DataColumn("Layer", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnLayer);
                this.columnMaterial = new DataColumn("Material", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnMaterial);
                this.columnThickness = new DataColumn("Thickness", typeof(double), null, MappingType.Element);
                base.Columns.Add(this.columnThickness);
                this.columnToolpathingTemplate = new DataColumn("ToolpathingTemplate", typeof(string), null, MappingType.Element);
                base.Columns.Add(this.columnToolpathingTemplate);
            }

            /// <summary>
            /// Every row here is built as a LayerLibraryRow, which caches this table.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LayerLibraryRow(builder); }

            protected override Type GetRowType() { return typeof(LayerLibraryRow); }

            /// <summary>
            /// The untyped event fires first, and Commit and Rollback raise it too.
            /// </summary>
            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (this.LayerLibraryRowChanged != null)
                    this.LayerLibraryRowChanged(this, new LayerLibraryRowChangeEvent((LayerLibraryRow)e.Row, e.Action));
            }

            /// <summary>
            /// An exception from a Changing handler propagates out of the edit.
            /// </summary>
            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (this.LayerLibraryRowChanging != null)
                    this.LayerLibraryRowChanging(this, new LayerLibraryRowChangeEvent((LayerLibraryRow)e.Row, e.Action));
            }

            /// <summary>
            /// After deletion, only the Original version of the row is readable.
            /// </summary>
            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (this.LayerLibraryRowDeleted != null)
                    this.LayerLibraryRowDeleted(this, new LayerLibraryRowChangeEvent((LayerLibraryRow)e.Row, e.Action));
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (this.LayerLibraryRowDeleting != null)
                    this.LayerLibraryRowDeleting(this, new LayerLibraryRowChangeEvent((LayerLibraryRow)e.Row, e.Action));
            }

            /// <summary>
            /// Deleted rows are enumerated too.
            /// </summary>
            public virtual IEnumerator GetEnumerator() { return this.Rows.GetEnumerator(); }
        }

        public delegate void LayerLibraryRowChangeEventHandler(object sender, LayerLibraryRowChangeEvent e);

        /// <summary>
        /// Holds the row and action handed to the typed LayerLibrary events.
        /// </summary>
        public class LayerLibraryRowChangeEvent : EventArgs
        {
            private LayerLibraryRow eventRow;
            private DataRowAction eventAction;

            public LayerLibraryRowChangeEvent(LayerLibraryRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            public LayerLibraryRow Row { get { return this.eventRow; } }

            public DataRowAction Action { get { return this.eventAction; } }
        }

    }
}
