using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Data;
using System.Runtime.Serialization;
using System.Collections;
using System.ComponentModel.Design;
using System.CodeDom.Compiler;
using System.IO;
using System.Xml;
namespace SettingsData {
    ///Represents a strongly typed in-memory cache of data.
    public partial class ToolShopDataSet : DataSet {
        ///Represents the strongly named DataTable class.
        public partial class ToolChangerOldDataTable : DataTable, global::System.Collections.IEnumerable {
            ///Initialize columns in the class for the DataTable.
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnClone_number = new global::System.Data.DataColumn("Clone number", typeof(short), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnClone_number);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnType = new global::System.Data.DataColumn("Type", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnType);
                this.columnGet_From = new global::System.Data.DataColumn("Get From", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGet_From);
                this.columnAuto_Change = new global::System.Data.DataColumn("Auto Change", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuto_Change);
                this.columnWidth = new global::System.Data.DataColumn("Width", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWidth);
                this.columnTotal_Length = new global::System.Data.DataColumn("Total Length", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTotal_Length);
                this.columnKerf_dist = new global::System.Data.DataColumn("Kerf dist", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKerf_dist);
                this.columnKerf_Direction = new global::System.Data.DataColumn("Kerf Direction", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKerf_Direction);
                this.columnLength_comp = new global::System.Data.DataColumn("Length comp", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLength_comp);
                this.columnMax_Depth = new global::System.Data.DataColumn("Max Depth", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Depth);
                this.columnMax_Pass = new global::System.Data.DataColumn("Max Pass", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Pass);
                this.columnTeeth = new global::System.Data.DataColumn("Teeth", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTeeth);
                this.columnMax_Feed = new global::System.Data.DataColumn("Max Feed", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Feed);
                this.columnDefault_Feed = new global::System.Data.DataColumn("Default Feed", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Feed);
                this.columnMax_Plunge = new global::System.Data.DataColumn("Max Plunge", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Plunge);
                this.columnDefault_Plunge = new global::System.Data.DataColumn("Default Plunge", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Plunge);
                this.columnDwell = new global::System.Data.DataColumn("Dwell", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDwell);
                this.columnMax_Power = new global::System.Data.DataColumn("Max Power", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Power);
                this.columnDef_Power = new global::System.Data.DataColumn("Def Power", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDef_Power);
                this.columnMax_Chip = new global::System.Data.DataColumn("Max Chip", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMax_Chip);
                this.columnDefault_Chip = new global::System.Data.DataColumn("Default Chip", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault_Chip);
                this.columnAVC_speed = new global::System.Data.DataColumn("AVC speed", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_speed);
                this.columnAVC_Volts = new global::System.Data.DataColumn("AVC Volts", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Volts);
                this.columnAVC_Off = new global::System.Data.DataColumn("AVC Off", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Off);
                this.columnAVC_Min_Radius = new global::System.Data.DataColumn("AVC Min Radius", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_Min_Radius);
                this.columnMin_Sense_Dist = new global::System.Data.DataColumn("Min Sense Dist", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMin_Sense_Dist);
                this.columnSensor_Comp = new global::System.Data.DataColumn("Sensor Comp", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSensor_Comp);
                this.columnPierce_Height = new global::System.Data.DataColumn("Pierce Height", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPierce_Height);
                this.columnCut_Height = new global::System.Data.DataColumn("Cut Height", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCut_Height);
                this.columnAVC_backup = new global::System.Data.DataColumn("AVC backup", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_backup);
                this.columnAVC_creep = new global::System.Data.DataColumn("AVC creep", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_creep);
                this.columnAVC_accel = new global::System.Data.DataColumn("AVC accel", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAVC_accel);
                this.columnInitial_Height_Sense = new global::System.Data.DataColumn("Initial Height Sense", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitial_Height_Sense);
                this.columnAuto_Height_Control = new global::System.Data.DataColumn("Auto Height Control", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAuto_Height_Control);
                this.columnRelease_Tool_Command = new global::System.Data.DataColumn("Release Tool Command", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRelease_Tool_Command);
                this.columnGrab_Tool_Command = new global::System.Data.DataColumn("Grab Tool Command", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGrab_Tool_Command);
                this.columnMomentary_On_Command = new global::System.Data.DataColumn("Momentary On Command", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMomentary_On_Command);
                this.columnMomentary_Off_Command = new global::System.Data.DataColumn("Momentary Off Command", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMomentary_Off_Command);
                this.columnMomentary_On_Delay = new global::System.Data.DataColumn("Momentary On Delay", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMomentary_On_Delay);
                this.columnMomentary_Off_Delay = new global::System.Data.DataColumn("Momentary Off Delay", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMomentary_Off_Delay);
                this.columnAlways_On_Command = new global::System.Data.DataColumn("Always On Command", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlways_On_Command);
                this.columnAlways_Off_Command = new global::System.Data.DataColumn("Always Off Command", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlways_Off_Command);
                this.columnAlways_On_Delay = new global::System.Data.DataColumn("Always On Delay", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlways_On_Delay);
                this.columnAlways_Off_Delay = new global::System.Data.DataColumn("Always Off Delay", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlways_Off_Delay);
                this.columnM1_Offset = new global::System.Data.DataColumn("M1 Offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM1_Offset);
                this.columnM2_Offset = new global::System.Data.DataColumn("M2 Offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM2_Offset);
                this.columnM3_Offset = new global::System.Data.DataColumn("M3 Offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM3_Offset);
                this.columnM4_offset = new global::System.Data.DataColumn("M4 offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM4_offset);
                this.columnM5_offset = new global::System.Data.DataColumn("M5 offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM5_offset);
                this.columnM6_offset = new global::System.Data.DataColumn("M6 offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM6_offset);
                this.columnM7_offset = new global::System.Data.DataColumn("M7 offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM7_offset);
                this.columnM8_offset = new global::System.Data.DataColumn("M8 offset", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM8_offset);
                this.columnM1PreLoad = new global::System.Data.DataColumn("M1PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM1PreLoad);
                this.columnM2Preload = new global::System.Data.DataColumn("M2Preload", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM2Preload);
                this.columnM3PreLoad = new global::System.Data.DataColumn("M3PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM3PreLoad);
                this.columnM4PreLoad = new global::System.Data.DataColumn("M4PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM4PreLoad);
                this.columnM5PreLoad = new global::System.Data.DataColumn("M5PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM5PreLoad);
                this.columnM6PreLoad = new global::System.Data.DataColumn("M6PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM6PreLoad);
                this.columnM7PreLoad = new global::System.Data.DataColumn("M7PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM7PreLoad);
                this.columnM8PreLoad = new global::System.Data.DataColumn("M8PreLoad", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM8PreLoad);
                this.columnM1Load = new global::System.Data.DataColumn("M1Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM1Load);
                this.columnM2Load = new global::System.Data.DataColumn("M2Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM2Load);
                this.columnM3Load = new global::System.Data.DataColumn("M3Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM3Load);
                this.columnM4Load = new global::System.Data.DataColumn("M4Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM4Load);
                this.columnM5Load = new global::System.Data.DataColumn("M5Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM5Load);
                this.columnM6Load = new global::System.Data.DataColumn("M6Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM6Load);
                this.columnM7Load = new global::System.Data.DataColumn("M7Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM7Load);
                this.columnM8Load = new global::System.Data.DataColumn("M8Load", typeof(double), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnM8Load);
                this.columnAccessory_1 = new global::System.Data.DataColumn("Accessory 1", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_1);
                this.columnAccessory_2 = new global::System.Data.DataColumn("Accessory 2", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_2);
                this.columnAccessory_3 = new global::System.Data.DataColumn("Accessory 3", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_3);
                this.columnAccessory_4 = new global::System.Data.DataColumn("Accessory 4", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_4);
                this.columnAccessory_5 = new global::System.Data.DataColumn("Accessory 5", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_5);
                this.columnAccessory_6 = new global::System.Data.DataColumn("Accessory 6", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_6);
                this.columnAccessory_7 = new global::System.Data.DataColumn("Accessory 7", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_7);
                this.columnAccessory_8 = new global::System.Data.DataColumn("Accessory 8", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_8);
                this.columnAccessory_9 = new global::System.Data.DataColumn("Accessory 9", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_9);
                this.columnAccessory_10 = new global::System.Data.DataColumn("Accessory 10", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_10);
                this.columnAccessory_11 = new global::System.Data.DataColumn("Accessory 11", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_11);
                this.columnAccessory_12 = new global::System.Data.DataColumn("Accessory 12", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_12);
                this.columnAccessory_13 = new global::System.Data.DataColumn("Accessory 13", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_13);
                this.columnAccessory_14 = new global::System.Data.DataColumn("Accessory 14", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_14);
                this.columnAccessory_15 = new global::System.Data.DataColumn("Accessory 15", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_15);
                this.columnAccessory_16 = new global::System.Data.DataColumn("Accessory 16", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_16);
                this.columnAccessory_17 = new global::System.Data.DataColumn("Accessory 17", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_17);
                this.columnAccessory_18 = new global::System.Data.DataColumn("Accessory 18", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_18);
                this.columnAccessory_19 = new global::System.Data.DataColumn("Accessory 19", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_19);
                this.columnAccessory_20 = new global::System.Data.DataColumn("Accessory 20", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAccessory_20);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnNumber}, true));
                this.columnNumber.AllowDBNull = false;
                this.columnNumber.Unique = true;
                this.columnName.MaxLength = 50;
                this.columnType.MaxLength = 50;
                this.columnGet_From.MaxLength = 50;
                this.columnKerf_Direction.MaxLength = 50;
                this.columnMax_Depth.MaxLength = 50;
                this.columnMax_Pass.MaxLength = 50;
                this.columnRelease_Tool_Command.MaxLength = 50;
                this.columnGrab_Tool_Command.MaxLength = 50;
                this.columnMomentary_On_Command.MaxLength = 50;
                this.columnMomentary_Off_Command.MaxLength = 50;
                this.columnAlways_On_Command.MaxLength = 50;
                this.columnAlways_Off_Command.MaxLength = 50;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolChangerOldRow NewToolChangerOldRow() {
                return ((ToolChangerOldRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) {
                return new ToolChangerOldRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(ToolChangerOldRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.ToolChangerOldRowChanged != null)) {
                    this.ToolChangerOldRowChanged(this, new ToolChangerOldRowChangeEvent(((ToolChangerOldRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.ToolChangerOldRowChanging != null)) {
                    this.ToolChangerOldRowChanging(this, new ToolChangerOldRowChangeEvent(((ToolChangerOldRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.ToolChangerOldRowDeleted != null)) {
                    this.ToolChangerOldRowDeleted(this, new ToolChangerOldRowChangeEvent(((ToolChangerOldRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.ToolChangerOldRowDeleting != null)) {
                    this.ToolChangerOldRowDeleting(this, new ToolChangerOldRowChangeEvent(((ToolChangerOldRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveToolChangerOldRow(ToolChangerOldRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs) {
                XmlSchemaComplexType type = new XmlSchemaComplexType();
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                ToolShopDataSet ds = new ToolShopDataSet();
                XmlSchemaAny any1 = new XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                XmlSchemaAny any2 = new XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                XmlSchemaAttribute attribute1 = new XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                XmlSchemaAttribute attribute2 = new XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ToolChangerOldDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    MemoryStream s1 = new MemoryStream();
                    MemoryStream s2 = new MemoryStream();
                    try {
                        XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }
        
        ///Represents the strongly named DataTable class.
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ToolLibraryDataTable : DataTable, global::System.Collections.IEnumerable {
            
            private DataColumn columnName;
            
            private DataColumn columnType;
            
            private DataColumn columnManual;
            
            private DataColumn columnRack;
            
            private DataColumn columnRotary;
            
            private DataColumn columnFixed;
            
            private DataColumn columnMulti_Drill;
            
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
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ToolLibraryDataTable() {
                this.TableName = "ToolLibrary";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ToolLibraryDataTable(DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected ToolLibraryDataTable(SerializationInfo info, StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn NameColumn {
                get {
                    return this.columnName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn TypeColumn {
                get {
                    return this.columnType;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn ManualColumn {
                get {
                    return this.columnManual;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn RackColumn {
                get {
                    return this.columnRack;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn RotaryColumn {
                get {
                    return this.columnRotary;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn FixedColumn {
                get {
                    return this.columnFixed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Multi_DrillColumn {
                get {
                    return this.columnMulti_Drill;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn WidthColumn {
                get {
                    return this.columnWidth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Total_LengthColumn {
                get {
                    return this.columnTotal_Length;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Kerf_distColumn {
                get {
                    return this.columnKerf_dist;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Kerf_DirectionColumn {
                get {
                    return this.columnKerf_Direction;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Length_compColumn {
                get {
                    return this.columnLength_comp;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Max_DepthColumn {
                get {
                    return this.columnMax_Depth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Max_PassColumn {
                get {
                    return this.columnMax_Pass;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn TeethColumn {
                get {
                    return this.columnTeeth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Max_FeedColumn {
                get {
                    return this.columnMax_Feed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Default_FeedColumn {
                get {
                    return this.columnDefault_Feed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Max_PlungeColumn {
                get {
                    return this.columnMax_Plunge;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Default_PlungeColumn {
                get {
                    return this.columnDefault_Plunge;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn DwellColumn {
                get {
                    return this.columnDwell;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Max_PowerColumn {
                get {
                    return this.columnMax_Power;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Def_PowerColumn {
                get {
                    return this.columnDef_Power;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Max_ChipColumn {
                get {
                    return this.columnMax_Chip;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Default_ChipColumn {
                get {
                    return this.columnDefault_Chip;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn AVC_speedColumn {
                get {
                    return this.columnAVC_speed;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn AVC_VoltsColumn {
                get {
                    return this.columnAVC_Volts;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn AVC_OffColumn {
                get {
                    return this.columnAVC_Off;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn AVC_Min_RadiusColumn {
                get {
                    return this.columnAVC_Min_Radius;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Min_Sense_DistColumn {
                get {
                    return this.columnMin_Sense_Dist;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Sensor_CompColumn {
                get {
                    return this.columnSensor_Comp;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataColumn Pierce_HeightColumn {
                get {
                    return this.columnPierce_Height;
                }
            }
            
            
            
            
        }
    }
}
#pragma warning restore 1591
