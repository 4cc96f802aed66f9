#pragma warning disable 1591

namespace SettingsData.ToolShopDataSetTableAdapters {
    
    
    public partial class ToolChangerOldTableAdapter : global::System.ComponentModel.Component {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Insert, true)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Insert(global::System.Nullable<int> Number, global::System.Nullable<short> Clone_number, string Name, string Type, string Get_From, bool Auto_Change, global::System.Nullable<float> Width, global::System.Nullable<float> Total_Length, global::System.Nullable<float> Kerf_dist, string Kerf_Direction, global::System.Nullable<float> Length_comp, string Max_Depth, string Max_Pass, global::System.Nullable<float> Teeth, global::System.Nullable<float> Max_Feed, global::System.Nullable<float> Default_Feed, global::System.Nullable<float> Max_Plunge, global::System.Nullable<float> Default_Plunge, global::System.Nullable<float> Dwell, global::System.Nullable<float> Max_Power, global::System.Nullable<float> Def_Power, global::System.Nullable<float> Max_Chip, global::System.Nullable<float> Default_Chip, global::System.Nullable<float> AVC_speed, global::System.Nullable<float> AVC_Volts, global::System.Nullable<float> AVC_Off, global::System.Nullable<float> AVC_Min_Radius, global::System.Nullable<float> Min_Sense_Dist, global::System.Nullable<float> Sensor_Comp, global::System.Nullable<float> Pierce_Height, global::System.Nullable<float> Cut_Height, global::System.Nullable<float> AVC_backup, global::System.Nullable<float> AVC_creep, global::System.Nullable<float> AVC_accel, bool Initial_Height_Sense, bool Auto_Height_Control, string Release_Tool_Command, string Grab_Tool_Command, string Momentary_On_Command, string Momentary_Off_Command, global::System.Nullable<float> Momentary_On_Delay, global::System.Nullable<float> Momentary_Off_Delay, string Always_On_Command, string Always_Off_Command, global::System.Nullable<float> Always_On_Delay, global::System.Nullable<float> Always_Off_Delay, global::System.Nullable<float> M1_Offset, global::System.Nullable<float> M2_Offset, global::System.Nullable<float> M3_Offset, float M4_offset, float M5_offset, float M6_offset, float M7_offset, float M8_offset, double M1PreLoad, double M2Preload, double M3PreLoad, double M4PreLoad, double M5PreLoad, double M6PreLoad, double M7PreLoad, double M8PreLoad, double M1Load, double M2Load, double M3Load, double M4Load, double M5Load, double M6Load, double M7Load, double M8Load, bool Accessory_1, bool Accessory_2, bool Accessory_3, bool Accessory_4, bool Accessory_5, bool Accessory_6, bool Accessory_7, bool Accessory_8, bool Accessory_9, bool Accessory_10, bool Accessory_11, bool Accessory_12, bool Accessory_13, bool Accessory_14, bool Accessory_15, bool Accessory_16, bool Accessory_17, bool Accessory_18, bool Accessory_19, bool Accessory_20) {
            if ((Number.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[0].Value = ((int)(Number.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((Clone_number.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[1].Value = ((short)(Clone_number.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = global::System.DBNull.Value;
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
            if ((Get_From == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(Get_From));
            }
            this.Adapter.InsertCommand.Parameters[5].Value = ((bool)(Auto_Change));
            if ((Width.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[6].Value = ((float)(Width.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((Total_Length.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[7].Value = ((float)(Total_Length.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            if ((Kerf_dist.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[8].Value = ((float)(Kerf_dist.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            if ((Kerf_Direction == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(Kerf_Direction));
            }
            if ((Length_comp.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[10].Value = ((float)(Length_comp.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            if ((Max_Depth == null)) {
                this.Adapter.InsertCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((string)(Max_Depth));
            }
            if ((Max_Pass == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(Max_Pass));
            }
            if ((Teeth.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((float)(Teeth.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((Max_Feed.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[14].Value = ((float)(Max_Feed.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((Default_Feed.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[15].Value = ((float)(Default_Feed.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            if ((Max_Plunge.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[16].Value = ((float)(Max_Plunge.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((Default_Plunge.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[17].Value = ((float)(Default_Plunge.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            if ((Dwell.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[18].Value = ((float)(Dwell.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((Max_Power.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[19].Value = ((float)(Max_Power.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((Def_Power.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[20].Value = ((float)(Def_Power.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((Max_Chip.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[21].Value = ((float)(Max_Chip.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((Default_Chip.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[22].Value = ((float)(Default_Chip.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((AVC_speed.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[23].Value = ((float)(AVC_speed.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((AVC_Volts.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[24].Value = ((float)(AVC_Volts.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            if ((AVC_Off.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[25].Value = ((float)(AVC_Off.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((AVC_Min_Radius.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[26].Value = ((float)(AVC_Min_Radius.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((Min_Sense_Dist.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[27].Value = ((float)(Min_Sense_Dist.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((Sensor_Comp.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[28].Value = ((float)(Sensor_Comp.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((Pierce_Height.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[29].Value = ((float)(Pierce_Height.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((Cut_Height.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[30].Value = ((float)(Cut_Height.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((AVC_backup.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[31].Value = ((float)(AVC_backup.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            if ((AVC_creep.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[32].Value = ((float)(AVC_creep.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((AVC_accel.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[33].Value = ((float)(AVC_accel.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[34].Value = ((bool)(Initial_Height_Sense));
            this.Adapter.InsertCommand.Parameters[35].Value = ((bool)(Auto_Height_Control));
            if ((Release_Tool_Command == null)) {
                this.Adapter.InsertCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[36].Value = ((string)(Release_Tool_Command));
            }
            if ((Grab_Tool_Command == null)) {
                this.Adapter.InsertCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[37].Value = ((string)(Grab_Tool_Command));
            }
            if ((Momentary_On_Command == null)) {
                this.Adapter.InsertCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[38].Value = ((string)(Momentary_On_Command));
            }
            if ((Momentary_Off_Command == null)) {
                this.Adapter.InsertCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[39].Value = ((string)(Momentary_Off_Command));
            }
            if ((Momentary_On_Delay.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[40].Value = ((float)(Momentary_On_Delay.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            if ((Momentary_Off_Delay.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[41].Value = ((float)(Momentary_Off_Delay.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            if ((Always_On_Command == null)) {
                this.Adapter.InsertCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[42].Value = ((string)(Always_On_Command));
            }
            if ((Always_Off_Command == null)) {
                this.Adapter.InsertCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.InsertCommand.Parameters[43].Value = ((string)(Always_Off_Command));
            }
            if ((Always_On_Delay.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[44].Value = ((float)(Always_On_Delay.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            if ((Always_Off_Delay.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[45].Value = ((float)(Always_Off_Delay.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            if ((M1_Offset.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[46].Value = ((float)(M1_Offset.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            if ((M2_Offset.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[47].Value = ((float)(M2_Offset.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            if ((M3_Offset.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[48].Value = ((float)(M3_Offset.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            this.Adapter.InsertCommand.Parameters[49].Value = ((float)(M4_offset));
            this.Adapter.InsertCommand.Parameters[50].Value = ((float)(M5_offset));
            this.Adapter.InsertCommand.Parameters[51].Value = ((float)(M6_offset));
            this.Adapter.InsertCommand.Parameters[52].Value = ((float)(M7_offset));
            this.Adapter.InsertCommand.Parameters[53].Value = ((float)(M8_offset));
            this.Adapter.InsertCommand.Parameters[54].Value = ((double)(M1PreLoad));
            this.Adapter.InsertCommand.Parameters[55].Value = ((double)(M2Preload));
            this.Adapter.InsertCommand.Parameters[56].Value = ((double)(M3PreLoad));
            this.Adapter.InsertCommand.Parameters[57].Value = ((double)(M4PreLoad));
            this.Adapter.InsertCommand.Parameters[58].Value = ((double)(M5PreLoad));
            this.Adapter.InsertCommand.Parameters[59].Value = ((double)(M6PreLoad));
            this.Adapter.InsertCommand.Parameters[60].Value = ((double)(M7PreLoad));
            this.Adapter.InsertCommand.Parameters[61].Value = ((double)(M8PreLoad));
            this.Adapter.InsertCommand.Parameters[62].Value = ((double)(M1Load));
            this.Adapter.InsertCommand.Parameters[63].Value = ((double)(M2Load));
            this.Adapter.InsertCommand.Parameters[64].Value = ((double)(M3Load));
            this.Adapter.InsertCommand.Parameters[65].Value = ((double)(M4Load));
            this.Adapter.InsertCommand.Parameters[66].Value = ((double)(M5Load));
            this.Adapter.InsertCommand.Parameters[67].Value = ((double)(M6Load));
            this.Adapter.InsertCommand.Parameters[68].Value = ((double)(M7Load));
            this.Adapter.InsertCommand.Parameters[69].Value = ((double)(M8Load));
            this.Adapter.InsertCommand.Parameters[70].Value = ((bool)(Accessory_1));
            this.Adapter.InsertCommand.Parameters[71].Value = ((bool)(Accessory_2));
            this.Adapter.InsertCommand.Parameters[72].Value = ((bool)(Accessory_3));
            this.Adapter.InsertCommand.Parameters[73].Value = ((bool)(Accessory_4));
            this.Adapter.InsertCommand.Parameters[74].Value = ((bool)(Accessory_5));
            this.Adapter.InsertCommand.Parameters[75].Value = ((bool)(Accessory_6));
            this.Adapter.InsertCommand.Parameters[76].Value = ((bool)(Accessory_7));
            this.Adapter.InsertCommand.Parameters[77].Value = ((bool)(Accessory_8));
            this.Adapter.InsertCommand.Parameters[78].Value = ((bool)(Accessory_9));
            this.Adapter.InsertCommand.Parameters[79].Value = ((bool)(Accessory_10));
            this.Adapter.InsertCommand.Parameters[80].Value = ((bool)(Accessory_11));
            this.Adapter.InsertCommand.Parameters[81].Value = ((bool)(Accessory_12));
            this.Adapter.InsertCommand.Parameters[82].Value = ((bool)(Accessory_13));
            this.Adapter.InsertCommand.Parameters[83].Value = ((bool)(Accessory_14));
            this.Adapter.InsertCommand.Parameters[84].Value = ((bool)(Accessory_15));
            this.Adapter.InsertCommand.Parameters[85].Value = ((bool)(Accessory_16));
            this.Adapter.InsertCommand.Parameters[86].Value = ((bool)(Accessory_17));
            this.Adapter.InsertCommand.Parameters[87].Value = ((bool)(Accessory_18));
            this.Adapter.InsertCommand.Parameters[88].Value = ((bool)(Accessory_19));
            this.Adapter.InsertCommand.Parameters[89].Value = ((bool)(Accessory_20));
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            try {
                int returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
                return returnValue;
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
        }
    }
}

#pragma warning restore 1591
