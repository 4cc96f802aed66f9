namespace SettingsData.ToolShopDataSetTableAdapters {
    public partial class CurrentToolsTableAdapter : global::System.ComponentModel.Component {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        public virtual int Insert(
                    int? Number, 
                    string Get_From, 
                    string Name, 
                    string Type, 
                    double? Width, 
                    double? Total_Length, 
                    double? Kerf_dist, 
                    string Kerf_Direction, 
                    double? Length_comp, 
                    string Max_Depth, 
                    string Max_Pass, 
                    double? Teeth, 
                    double? Max_Feed, 
                    double? Default_Feed, 
                    double? Max_Plunge, 
                    double? Default_Plunge, 
                    double? Dwell, 
                    double? Max_Power, 
                    double? Def_Power, 
                    double? Max_Chip, 
                    double? Default_Chip, 
                    double? AVC_speed, 
                    double? AVC_Volts, 
                    double? AVC_Off, 
                    double? AVC_Min_Radius, 
                    double? Min_Sense_Dist, 
                    double? Sensor_Comp, 
                    double? Pierce_Height, 
                    double? Cut_Height, 
                    double? M1_Offset, 
                    double? M2_Offset, 
                    double? M3_Offset, 
                    double M4_offset, 
                    double M5_offset, 
                    double M6_offset, 
                    double M7_offset, 
                    double M8_offset, 
                    short? Clone_number, 
                    bool Accessory_1, 
                    bool Accessory_2, 
                    bool Accessory_3, 
                    bool Accessory_4, 
                    bool Accessory_5, 
                    bool Accessory_6, 
                    bool Accessory_7, 
                    bool Accessory_8, 
                    bool Accessory_9, 
                    bool Accessory_10, 
                    bool Accessory_11, 
                    bool Accessory_12, 
                    bool Accessory_13, 
                    bool Accessory_14, 
                    bool Accessory_15, 
                    bool Accessory_16, 
                    bool Accessory_17, 
                    bool Accessory_18, 
                    bool Accessory_19, 
                    bool Accessory_20, 
                    double? AVC_backup, 
                    double? AVC_creep, 
                    double? AVC_accel) {
            if ((Number.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[0].Value = ((int)(Number.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((Get_From == null)) {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((string)(Get_From));
            }
            if ((Name == null)) {
                this.Adapter.InsertCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((string)(Name));
            }
            if ((Type == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(Type));
            }
            if ((Width.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[4].Value = ((double)(Width.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            if ((Total_Length.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[5].Value = ((double)(Total_Length.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            if ((Kerf_dist.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[6].Value = ((double)(Kerf_dist.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((Kerf_Direction == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(Kerf_Direction));
            }
            if ((Length_comp.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[8].Value = ((double)(Length_comp.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            if ((Max_Depth == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(Max_Depth));
            }
            if ((Max_Pass == null)) {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((string)(Max_Pass));
            }
            if ((Teeth.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[11].Value = ((double)(Teeth.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            if ((Max_Feed.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[12].Value = ((double)(Max_Feed.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            if ((Default_Feed.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((double)(Default_Feed.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((Max_Plunge.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[14].Value = ((double)(Max_Plunge.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((Default_Plunge.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[15].Value = ((double)(Default_Plunge.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            if ((Dwell.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[16].Value = ((double)(Dwell.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((Max_Power.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[17].Value = ((double)(Max_Power.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            if ((Def_Power.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[18].Value = ((double)(Def_Power.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((Max_Chip.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[19].Value = ((double)(Max_Chip.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((Default_Chip.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((double)(Default_Chip.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((AVC_speed.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((double)(AVC_speed.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((AVC_Volts.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((double)(AVC_Volts.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((AVC_Off.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[23].Value = ((double)(AVC_Off.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((AVC_Min_Radius.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((double)(AVC_Min_Radius.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            if ((Min_Sense_Dist.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((double)(Min_Sense_Dist.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((Sensor_Comp.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[26].Value = ((double)(Sensor_Comp.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((Pierce_Height.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((double)(Pierce_Height.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((Cut_Height.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((double)(Cut_Height.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((M1_Offset.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((double)(M1_Offset.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((M2_Offset.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((double)(M2_Offset.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((M3_Offset.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((double)(M3_Offset.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[32].Value = ((double)(M4_offset));
            this.Adapter.InsertCommand.Parameters[33].Value = ((double)(M5_offset));
            this.Adapter.InsertCommand.Parameters[34].Value = ((double)(M6_offset));
            this.Adapter.InsertCommand.Parameters[35].Value = ((double)(M7_offset));
            this.Adapter.InsertCommand.Parameters[36].Value = ((double)(M8_offset));
            if ((Clone_number.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[37].Value = ((short)(Clone_number.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[38].Value = ((bool)(Accessory_1));
            this.Adapter.InsertCommand.Parameters[39].Value = ((bool)(Accessory_2));
            this.Adapter.InsertCommand.Parameters[40].Value = ((bool)(Accessory_3));
            this.Adapter.InsertCommand.Parameters[41].Value = ((bool)(Accessory_4));
            this.Adapter.InsertCommand.Parameters[42].Value = ((bool)(Accessory_5));
            this.Adapter.InsertCommand.Parameters[43].Value = ((bool)(Accessory_6));
            this.Adapter.InsertCommand.Parameters[44].Value = ((bool)(Accessory_7));
            this.Adapter.InsertCommand.Parameters[45].Value = ((bool)(Accessory_8));
            this.Adapter.InsertCommand.Parameters[46].Value = ((bool)(Accessory_9));
            this.Adapter.InsertCommand.Parameters[47].Value = ((bool)(Accessory_10));
            this.Adapter.InsertCommand.Parameters[48].Value = ((bool)(Accessory_11));
            this.Adapter.InsertCommand.Parameters[49].Value = ((bool)(Accessory_12));
            this.Adapter.InsertCommand.Parameters[50].Value = ((bool)(Accessory_13));
            this.Adapter.InsertCommand.Parameters[51].Value = ((bool)(Accessory_14));
            this.Adapter.InsertCommand.Parameters[52].Value = ((bool)(Accessory_15));
            this.Adapter.InsertCommand.Parameters[53].Value = ((bool)(Accessory_16));
            this.Adapter.InsertCommand.Parameters[54].Value = ((bool)(Accessory_17));
            this.Adapter.InsertCommand.Parameters[55].Value = ((bool)(Accessory_18));
            this.Adapter.InsertCommand.Parameters[56].Value = ((bool)(Accessory_19));
            this.Adapter.InsertCommand.Parameters[57].Value = ((bool)(Accessory_20));
            if ((AVC_backup.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[58].Value = ((double)(AVC_backup.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            if ((AVC_creep.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[59].Value = ((double)(AVC_creep.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            if ((AVC_accel.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[60].Value = ((double)(AVC_accel.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}
#pragma warning restore 1591
