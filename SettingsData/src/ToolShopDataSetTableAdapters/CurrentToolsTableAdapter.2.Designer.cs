namespace SettingsData.ToolShopDataSetTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class CurrentToolsTableAdapter : global::System.ComponentModel.Component {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        public virtual int Update(global::System.Nullable<int> Number, string Get_From, string Name, string Type, global::System.Nullable<double> Width, global::System.Nullable<double> Total_Length, global::System.Nullable<double> Kerf_dist, string Kerf_Direction, global::System.Nullable<double> Length_comp, string Max_Depth, string Max_Pass, global::System.Nullable<double> Teeth, global::System.Nullable<double> Max_Feed, global::System.Nullable<double> Default_Feed, global::System.Nullable<double> Max_Plunge, global::System.Nullable<double> Default_Plunge, global::System.Nullable<double> Dwell, global::System.Nullable<double> Max_Power, global::System.Nullable<double> Def_Power, global::System.Nullable<double> Max_Chip, global::System.Nullable<double> Default_Chip, global::System.Nullable<double> AVC_speed, global::System.Nullable<double> AVC_Volts, global::System.Nullable<double> AVC_Off, global::System.Nullable<double> AVC_Min_Radius, global::System.Nullable<double> Min_Sense_Dist, global::System.Nullable<double> Sensor_Comp, global::System.Nullable<double> Pierce_Height, global::System.Nullable<double> Cut_Height, global::System.Nullable<double> M1_Offset, global::System.Nullable<double> M2_Offset, global::System.Nullable<double> M3_Offset, double M4_offset, double M5_offset, double M6_offset, double M7_offset, double M8_offset, global::System.Nullable<short> Clone_number, bool Accessory_1, bool Accessory_2, bool Accessory_3, bool Accessory_4, bool Accessory_5, bool Accessory_6, bool Accessory_7, bool Accessory_8, bool Accessory_9, bool Accessory_10, bool Accessory_11, bool Accessory_12, bool Accessory_13, bool Accessory_14, bool Accessory_15, bool Accessory_16, bool Accessory_17, bool Accessory_18, bool Accessory_19, bool Accessory_20, global::System.Nullable<double> AVC_backup, global::System.Nullable<double> AVC_creep, global::System.Nullable<double> AVC_accel, global::System.Nullable<int> Original_Number, string Original_Get_From, string Original_Name, string Original_Type, global::System.Nullable<double> Original_Width, global::System.Nullable<double> Original_Total_Length, global::System.Nullable<double> Original_Kerf_dist, string Original_Kerf_Direction, global::System.Nullable<double> Original_Length_comp, string Original_Max_Depth, string Original_Max_Pass, global::System.Nullable<double> Original_Teeth, global::System.Nullable<double> Original_Max_Feed, global::System.Nullable<double> Original_Default_Feed, global::System.Nullable<double> Original_Max_Plunge, global::System.Nullable<double> Original_Default_Plunge, global::System.Nullable<double> Original_Dwell, global::System.Nullable<double> Original_Max_Power, global::System.Nullable<double> Original_Def_Power, global::System.Nullable<double> Original_Max_Chip, global::System.Nullable<double> Original_Default_Chip, global::System.Nullable<double> Original_AVC_speed, global::System.Nullable<double> Original_AVC_Volts, global::System.Nullable<double> Original_AVC_Off, global::System.Nullable<double> Original_AVC_Min_Radius, global::System.Nullable<double> Original_Min_Sense_Dist, global::System.Nullable<double> Original_Sensor_Comp, global::System.Nullable<double> Original_Pierce_Height, global::System.Nullable<double> Original_Cut_Height, global::System.Nullable<double> Original_M1_Offset, global::System.Nullable<double> Original_M2_Offset, global::System.Nullable<double> Original_M3_Offset, double Original_M4_offset, double Original_M5_offset, double Original_M6_offset, double Original_M7_offset, double Original_M8_offset, int Original_ID, global::System.Nullable<short> Original_Clone_number, bool Original_Accessory_1, bool Original_Accessory_2, bool Original_Accessory_3, bool Original_Accessory_4, bool Original_Accessory_5, bool Original_Accessory_6, bool Original_Accessory_7, bool Original_Accessory_8, bool Original_Accessory_9, bool Original_Accessory_10, bool Original_Accessory_11, bool Original_Accessory_12, bool Original_Accessory_13, bool Original_Accessory_14, bool Original_Accessory_15, bool Original_Accessory_16, bool Original_Accessory_17, bool Original_Accessory_18, bool Original_Accessory_19, bool Original_Accessory_20, global::System.Nullable<double> Original_AVC_backup, global::System.Nullable<double> Original_AVC_creep, global::System.Nullable<double> Original_AVC_accel) {
            if ((Number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((int)(Number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((Get_From == null)) {
                this.Adapter.UpdateCommand.Parameters[1].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((string)(Get_From));
            }
            if ((Name == null)) {
                this.Adapter.UpdateCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((string)(Name));
            }
            if ((Type == null)) {
                this.Adapter.UpdateCommand.Parameters[3].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((string)(Type));
            }
            if ((Width.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((double)(Width.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            if ((Total_Length.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((double)(Total_Length.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[5].Value = global::System.DBNull.Value;
            }
            if ((Kerf_dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((double)(Kerf_dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((Kerf_Direction == null)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((string)(Kerf_Direction));
            }
            if ((Length_comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((double)(Length_comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            if ((Max_Depth == null)) {
                this.Adapter.UpdateCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((string)(Max_Depth));
            }
            if ((Max_Pass == null)) {
                this.Adapter.UpdateCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((string)(Max_Pass));
            }
            if ((Teeth.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((double)(Teeth.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            if ((Max_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((double)(Max_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            if ((Default_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((double)(Default_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((Max_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((double)(Max_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((Default_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((double)(Default_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            if ((Dwell.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((double)(Dwell.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((Max_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((double)(Max_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            if ((Def_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((double)(Def_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((Max_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((double)(Max_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((Default_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((double)(Default_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((AVC_speed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((double)(AVC_speed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((AVC_Volts.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((double)(AVC_Volts.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((AVC_Off.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((double)(AVC_Off.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((AVC_Min_Radius.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((double)(AVC_Min_Radius.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            if ((Min_Sense_Dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((double)(Min_Sense_Dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((Sensor_Comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[26].Value = ((double)(Sensor_Comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((Pierce_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((double)(Pierce_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((Cut_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[28].Value = ((double)(Cut_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((M1_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((double)(M1_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((M2_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[30].Value = ((double)(M2_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((M3_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((double)(M3_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[32].Value = ((double)(M4_offset));
            this.Adapter.UpdateCommand.Parameters[33].Value = ((double)(M5_offset));
            this.Adapter.UpdateCommand.Parameters[34].Value = ((double)(M6_offset));
            this.Adapter.UpdateCommand.Parameters[35].Value = ((double)(M7_offset));
            this.Adapter.UpdateCommand.Parameters[36].Value = ((double)(M8_offset));
            if ((Clone_number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[37].Value = ((short)(Clone_number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[38].Value = ((bool)(Accessory_1));
            this.Adapter.UpdateCommand.Parameters[39].Value = ((bool)(Accessory_2));
            this.Adapter.UpdateCommand.Parameters[40].Value = ((bool)(Accessory_3));
            this.Adapter.UpdateCommand.Parameters[41].Value = ((bool)(Accessory_4));
            this.Adapter.UpdateCommand.Parameters[42].Value = ((bool)(Accessory_5));
            this.Adapter.UpdateCommand.Parameters[43].Value = ((bool)(Accessory_6));
            this.Adapter.UpdateCommand.Parameters[44].Value = ((bool)(Accessory_7));
            this.Adapter.UpdateCommand.Parameters[45].Value = ((bool)(Accessory_8));
            this.Adapter.UpdateCommand.Parameters[46].Value = ((bool)(Accessory_9));
            this.Adapter.UpdateCommand.Parameters[47].Value = ((bool)(Accessory_10));
            this.Adapter.UpdateCommand.Parameters[48].Value = ((bool)(Accessory_11));
            this.Adapter.UpdateCommand.Parameters[49].Value = ((bool)(Accessory_12));
            this.Adapter.UpdateCommand.Parameters[50].Value = ((bool)(Accessory_13));
            this.Adapter.UpdateCommand.Parameters[51].Value = ((bool)(Accessory_14));
            this.Adapter.UpdateCommand.Parameters[52].Value = ((bool)(Accessory_15));
            this.Adapter.UpdateCommand.Parameters[53].Value = ((bool)(Accessory_16));
            this.Adapter.UpdateCommand.Parameters[54].Value = ((bool)(Accessory_17));
            this.Adapter.UpdateCommand.Parameters[55].Value = ((bool)(Accessory_18));
            this.Adapter.UpdateCommand.Parameters[56].Value = ((bool)(Accessory_19));
            this.Adapter.UpdateCommand.Parameters[57].Value = ((bool)(Accessory_20));
            if ((AVC_backup.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[58].Value = ((double)(AVC_backup.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[58].Value = global::System.DBNull.Value;
            }
            if ((AVC_creep.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[59].Value = ((double)(AVC_creep.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[59].Value = global::System.DBNull.Value;
            }
            if ((AVC_accel.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[60].Value = ((double)(AVC_accel.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[60].Value = global::System.DBNull.Value;
            }
            if ((Original_Number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[61].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[62].Value = ((int)(Original_Number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[61].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[62].Value = global::System.DBNull.Value;
            }
            if ((Original_Get_From == null)) {
                this.Adapter.UpdateCommand.Parameters[63].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[64].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[63].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[64].Value = ((string)(Original_Get_From));
            }
            if ((Original_Name == null)) {
                this.Adapter.UpdateCommand.Parameters[65].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[66].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[65].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[66].Value = ((string)(Original_Name));
            }
            if ((Original_Type == null)) {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[68].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[67].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[68].Value = ((string)(Original_Type));
            }
            if ((Original_Width.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[70].Value = ((double)(Original_Width.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[69].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[70].Value = global::System.DBNull.Value;
            }
            if ((Original_Total_Length.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[72].Value = ((double)(Original_Total_Length.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[71].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[72].Value = global::System.DBNull.Value;
            }
            if ((Original_Kerf_dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[73].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[74].Value = ((double)(Original_Kerf_dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[73].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[74].Value = global::System.DBNull.Value;
            }
            if ((Original_Kerf_Direction == null)) {
                this.Adapter.UpdateCommand.Parameters[75].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[76].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[75].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[76].Value = ((string)(Original_Kerf_Direction));
            }
            if ((Original_Length_comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[77].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[78].Value = ((double)(Original_Length_comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[77].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[78].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Depth == null)) {
                this.Adapter.UpdateCommand.Parameters[79].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[80].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[79].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[80].Value = ((string)(Original_Max_Depth));
            }
            if ((Original_Max_Pass == null)) {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[82].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[81].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[82].Value = ((string)(Original_Max_Pass));
            }
            if ((Original_Teeth.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[83].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[84].Value = ((double)(Original_Teeth.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[83].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[84].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[85].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[86].Value = ((double)(Original_Max_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[85].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[86].Value = global::System.DBNull.Value;
            }
            if ((Original_Default_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[87].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[88].Value = ((double)(Original_Default_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[87].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[88].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[89].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[90].Value = ((double)(Original_Max_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[89].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[90].Value = global::System.DBNull.Value;
            }
            if ((Original_Default_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[92].Value = ((double)(Original_Default_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[92].Value = global::System.DBNull.Value;
            }
            if ((Original_Dwell.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[94].Value = ((double)(Original_Dwell.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[94].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[96].Value = ((double)(Original_Max_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[96].Value = global::System.DBNull.Value;
            }
            if ((Original_Def_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[98].Value = ((double)(Original_Def_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[98].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[99].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[100].Value = ((double)(Original_Max_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[99].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[100].Value = global::System.DBNull.Value;
            }
            if ((Original_Default_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[102].Value = ((double)(Original_Default_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[102].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_speed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[104].Value = ((double)(Original_AVC_speed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[104].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_Volts.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[106].Value = ((double)(Original_AVC_Volts.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[106].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_Off.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[108].Value = ((double)(Original_AVC_Off.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[108].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_Min_Radius.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[110].Value = ((double)(Original_AVC_Min_Radius.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[110].Value = global::System.DBNull.Value;
            }
            if ((Original_Min_Sense_Dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[112].Value = ((double)(Original_Min_Sense_Dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[112].Value = global::System.DBNull.Value;
            }
            if ((Original_Sensor_Comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[114].Value = ((double)(Original_Sensor_Comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[114].Value = global::System.DBNull.Value;
            }
            if ((Original_Pierce_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[115].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[116].Value = ((double)(Original_Pierce_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[115].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            if ((Original_Cut_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[117].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[118].Value = ((double)(Original_Cut_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[117].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[118].Value = global::System.DBNull.Value;
            }
            if ((Original_M1_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[119].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[120].Value = ((double)(Original_M1_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[119].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[120].Value = global::System.DBNull.Value;
            }
            if ((Original_M2_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[122].Value = ((double)(Original_M2_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[122].Value = global::System.DBNull.Value;
            }
            if ((Original_M3_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[124].Value = ((double)(Original_M3_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[124].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[125].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[126].Value = ((double)(Original_M4_offset));
            this.Adapter.UpdateCommand.Parameters[127].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[128].Value = ((double)(Original_M5_offset));
            this.Adapter.UpdateCommand.Parameters[129].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[130].Value = ((double)(Original_M6_offset));
            this.Adapter.UpdateCommand.Parameters[131].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[132].Value = ((double)(Original_M7_offset));
            this.Adapter.UpdateCommand.Parameters[133].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[134].Value = ((double)(Original_M8_offset));
            this.Adapter.UpdateCommand.Parameters[135].Value = ((int)(Original_ID));
            if ((Original_Clone_number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[136].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[137].Value = ((short)(Original_Clone_number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[136].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[137].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[138].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[139].Value = ((bool)(Original_Accessory_1));
            this.Adapter.UpdateCommand.Parameters[140].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[141].Value = ((bool)(Original_Accessory_2));
            this.Adapter.UpdateCommand.Parameters[142].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[143].Value = ((bool)(Original_Accessory_3));
            this.Adapter.UpdateCommand.Parameters[144].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[145].Value = ((bool)(Original_Accessory_4));
            this.Adapter.UpdateCommand.Parameters[146].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[147].Value = ((bool)(Original_Accessory_5));
            this.Adapter.UpdateCommand.Parameters[148].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[149].Value = ((bool)(Original_Accessory_6));
            this.Adapter.UpdateCommand.Parameters[150].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[151].Value = ((bool)(Original_Accessory_7));
            this.Adapter.UpdateCommand.Parameters[152].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[153].Value = ((bool)(Original_Accessory_8));
            this.Adapter.UpdateCommand.Parameters[154].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[155].Value = ((bool)(Original_Accessory_9));
            this.Adapter.UpdateCommand.Parameters[156].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[157].Value = ((bool)(Original_Accessory_10));
            this.Adapter.UpdateCommand.Parameters[158].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[159].Value = ((bool)(Original_Accessory_11));
            this.Adapter.UpdateCommand.Parameters[160].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[161].Value = ((bool)(Original_Accessory_12));
            this.Adapter.UpdateCommand.Parameters[162].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[163].Value = ((bool)(Original_Accessory_13));
            this.Adapter.UpdateCommand.Parameters[164].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[165].Value = ((bool)(Original_Accessory_14));
            this.Adapter.UpdateCommand.Parameters[166].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[167].Value = ((bool)(Original_Accessory_15));
            this.Adapter.UpdateCommand.Parameters[168].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[169].Value = ((bool)(Original_Accessory_16));
            this.Adapter.UpdateCommand.Parameters[170].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[171].Value = ((bool)(Original_Accessory_17));
            this.Adapter.UpdateCommand.Parameters[172].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[173].Value = ((bool)(Original_Accessory_18));
            this.Adapter.UpdateCommand.Parameters[174].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[175].Value = ((bool)(Original_Accessory_19));
            this.Adapter.UpdateCommand.Parameters[176].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[177].Value = ((bool)(Original_Accessory_20));
            if ((Original_AVC_backup.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[178].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[179].Value = ((double)(Original_AVC_backup.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[178].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[179].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_creep.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[180].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[181].Value = ((double)(Original_AVC_creep.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[180].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[181].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_accel.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[182].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[183].Value = ((double)(Original_AVC_accel.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[182].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[183].Value = global::System.DBNull.Value;
            }
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            return returnValue;
        }
    }
}
