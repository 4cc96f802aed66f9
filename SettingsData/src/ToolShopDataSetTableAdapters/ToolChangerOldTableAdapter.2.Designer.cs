#pragma warning disable 1591

namespace SettingsData.ToolShopDataSetTableAdapters {
    
    
    /// <summary>
    ///Represents the connection and commands used to retrieve and save data.
    ///</summary>
    public partial class ToolChangerOldTableAdapter : global::System.ComponentModel.Component {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.TableAdapter")]
        [global::System.ComponentModel.DataObjectMethodAttribute(global::System.ComponentModel.DataObjectMethodType.Update, true)]
        public virtual int Update(global::System.Nullable<int> Number, global::System.Nullable<short> Clone_number, string Name, string Type, string Get_From, bool Auto_Change, global::System.Nullable<float> Width, global::System.Nullable<float> Total_Length, global::System.Nullable<float> Kerf_dist, string Kerf_Direction, global::System.Nullable<float> Length_comp, string Max_Depth, string Max_Pass, global::System.Nullable<float> Teeth, global::System.Nullable<float> Max_Feed, global::System.Nullable<float> Default_Feed, global::System.Nullable<float> Max_Plunge, global::System.Nullable<float> Default_Plunge, global::System.Nullable<float> Dwell, global::System.Nullable<float> Max_Power, global::System.Nullable<float> Def_Power, global::System.Nullable<float> Max_Chip, global::System.Nullable<float> Default_Chip, global::System.Nullable<float> AVC_speed, global::System.Nullable<float> AVC_Volts, global::System.Nullable<float> AVC_Off, global::System.Nullable<float> AVC_Min_Radius, global::System.Nullable<float> Min_Sense_Dist, global::System.Nullable<float> Sensor_Comp, global::System.Nullable<float> Pierce_Height, global::System.Nullable<float> Cut_Height, global::System.Nullable<float> AVC_backup, global::System.Nullable<float> AVC_creep, global::System.Nullable<float> AVC_accel, bool Initial_Height_Sense, bool Auto_Height_Control, string Release_Tool_Command, string Grab_Tool_Command, string Momentary_On_Command, string Momentary_Off_Command, global::System.Nullable<float> Momentary_On_Delay, global::System.Nullable<float> Momentary_Off_Delay, string Always_On_Command, string Always_Off_Command, global::System.Nullable<float> Always_On_Delay, global::System.Nullable<float> Always_Off_Delay, global::System.Nullable<float> M1_Offset, global::System.Nullable<float> M2_Offset, global::System.Nullable<float> M3_Offset, float M4_offset, float M5_offset, float M6_offset, float M7_offset, float M8_offset, double M1PreLoad, double M2Preload, double M3PreLoad, double M4PreLoad, double M5PreLoad, double M6PreLoad, double M7PreLoad, double M8PreLoad, double M1Load, double M2Load, double M3Load, double M4Load, double M5Load, double M6Load, double M7Load, double M8Load, bool Accessory_1, bool Accessory_2, bool Accessory_3, bool Accessory_4, bool Accessory_5, bool Accessory_6, bool Accessory_7, bool Accessory_8, bool Accessory_9, bool Accessory_10, bool Accessory_11, bool Accessory_12, bool Accessory_13, bool Accessory_14, bool Accessory_15, bool Accessory_16, bool Accessory_17, bool Accessory_18, bool Accessory_19, bool Accessory_20, global::System.Nullable<int> Original_Number, global::System.Nullable<short> Original_Clone_number, string Original_Name, string Original_Type, string Original_Get_From, bool Original_Auto_Change, global::System.Nullable<float> Original_Width, global::System.Nullable<float> Original_Total_Length, global::System.Nullable<float> Original_Kerf_dist, string Original_Kerf_Direction, global::System.Nullable<float> Original_Length_comp, string Original_Max_Depth, string Original_Max_Pass, global::System.Nullable<float> Original_Teeth, global::System.Nullable<float> Original_Max_Feed, global::System.Nullable<float> Original_Default_Feed, global::System.Nullable<float> Original_Max_Plunge, global::System.Nullable<float> Original_Default_Plunge, global::System.Nullable<float> Original_Dwell, global::System.Nullable<float> Original_Max_Power, global::System.Nullable<float> Original_Def_Power, global::System.Nullable<float> Original_Max_Chip, global::System.Nullable<float> Original_Default_Chip, global::System.Nullable<float> Original_AVC_speed, global::System.Nullable<float> Original_AVC_Volts, global::System.Nullable<float> Original_AVC_Off, global::System.Nullable<float> Original_AVC_Min_Radius, global::System.Nullable<float> Original_Min_Sense_Dist, global::System.Nullable<float> Original_Sensor_Comp, global::System.Nullable<float> Original_Pierce_Height, global::System.Nullable<float> Original_Cut_Height, global::System.Nullable<float> Original_AVC_backup, global::System.Nullable<float> Original_AVC_creep, global::System.Nullable<float> Original_AVC_accel, bool Original_Initial_Height_Sense, bool Original_Auto_Height_Control, string Original_Release_Tool_Command, string Original_Grab_Tool_Command, string Original_Momentary_On_Command, string Original_Momentary_Off_Command, global::System.Nullable<float> Original_Momentary_On_Delay, global::System.Nullable<float> Original_Momentary_Off_Delay, string Original_Always_On_Command, string Original_Always_Off_Command, global::System.Nullable<float> Original_Always_On_Delay, global::System.Nullable<float> Original_Always_Off_Delay, global::System.Nullable<float> Original_M1_Offset, global::System.Nullable<float> Original_M2_Offset, global::System.Nullable<float> Original_M3_Offset, float Original_M4_offset, float Original_M5_offset, float Original_M6_offset, float Original_M7_offset, float Original_M8_offset, double Original_M1PreLoad, double Original_M2Preload, double Original_M3PreLoad, double Original_M4PreLoad, double Original_M5PreLoad, double Original_M6PreLoad, double Original_M7PreLoad, double Original_M8PreLoad, double Original_M1Load, double Original_M2Load, double Original_M3Load, double Original_M4Load, double Original_M5Load, double Original_M6Load, double Original_M7Load, double Original_M8Load, bool Original_Accessory_1, bool Original_Accessory_2, bool Original_Accessory_3, bool Original_Accessory_4, bool Original_Accessory_5, bool Original_Accessory_6, bool Original_Accessory_7, bool Original_Accessory_8, bool Original_Accessory_9, bool Original_Accessory_10, bool Original_Accessory_11, bool Original_Accessory_12, bool Original_Accessory_13, bool Original_Accessory_14, bool Original_Accessory_15, bool Original_Accessory_16, bool Original_Accessory_17, bool Original_Accessory_18, bool Original_Accessory_19, bool Original_Accessory_20) {
            if ((Number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((int)(Number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[0].Value = global::System.DBNull.Value;
            }
            if ((Clone_number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((short)(Clone_number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = global::System.DBNull.Value;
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
            if ((Get_From == null)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((string)(Get_From));
            }
            this.Adapter.UpdateCommand.Parameters[5].Value = ((bool)(Auto_Change));
            if ((Width.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((float)(Width.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            if ((Total_Length.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((float)(Total_Length.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = global::System.DBNull.Value;
            }
            if ((Kerf_dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((float)(Kerf_dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            if ((Kerf_Direction == null)) {
                this.Adapter.UpdateCommand.Parameters[9].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((string)(Kerf_Direction));
            }
            if ((Length_comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((float)(Length_comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            if ((Max_Depth == null)) {
                this.Adapter.UpdateCommand.Parameters[11].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((string)(Max_Depth));
            }
            if ((Max_Pass == null)) {
                this.Adapter.UpdateCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((string)(Max_Pass));
            }
            if ((Teeth.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((float)(Teeth.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = global::System.DBNull.Value;
            }
            if ((Max_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((float)(Max_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((Default_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((float)(Default_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = global::System.DBNull.Value;
            }
            if ((Max_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[16].Value = ((float)(Max_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((Default_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((float)(Default_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = global::System.DBNull.Value;
            }
            if ((Dwell.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[18].Value = ((float)(Dwell.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((Max_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((float)(Max_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = global::System.DBNull.Value;
            }
            if ((Def_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[20].Value = ((float)(Def_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            if ((Max_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((float)(Max_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = global::System.DBNull.Value;
            }
            if ((Default_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[22].Value = ((float)(Default_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            if ((AVC_speed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((float)(AVC_speed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = global::System.DBNull.Value;
            }
            if ((AVC_Volts.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[24].Value = ((float)(AVC_Volts.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            if ((AVC_Off.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((float)(AVC_Off.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = global::System.DBNull.Value;
            }
            if ((AVC_Min_Radius.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[26].Value = ((float)(AVC_Min_Radius.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((Min_Sense_Dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((float)(Min_Sense_Dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[27].Value = global::System.DBNull.Value;
            }
            if ((Sensor_Comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[28].Value = ((float)(Sensor_Comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((Pierce_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((float)(Pierce_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[29].Value = global::System.DBNull.Value;
            }
            if ((Cut_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[30].Value = ((float)(Cut_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((AVC_backup.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((float)(AVC_backup.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[31].Value = global::System.DBNull.Value;
            }
            if ((AVC_creep.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[32].Value = ((float)(AVC_creep.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((AVC_accel.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((float)(AVC_accel.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[33].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[34].Value = ((bool)(Initial_Height_Sense));
            this.Adapter.UpdateCommand.Parameters[35].Value = ((bool)(Auto_Height_Control));
            if ((Release_Tool_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[36].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[36].Value = ((string)(Release_Tool_Command));
            }
            if ((Grab_Tool_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[37].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[37].Value = ((string)(Grab_Tool_Command));
            }
            if ((Momentary_On_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[38].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[38].Value = ((string)(Momentary_On_Command));
            }
            if ((Momentary_Off_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[39].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[39].Value = ((string)(Momentary_Off_Command));
            }
            if ((Momentary_On_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[40].Value = ((float)(Momentary_On_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[40].Value = global::System.DBNull.Value;
            }
            if ((Momentary_Off_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[41].Value = ((float)(Momentary_Off_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[41].Value = global::System.DBNull.Value;
            }
            if ((Always_On_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[42].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[42].Value = ((string)(Always_On_Command));
            }
            if ((Always_Off_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[43].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[43].Value = ((string)(Always_Off_Command));
            }
            if ((Always_On_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[44].Value = ((float)(Always_On_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[44].Value = global::System.DBNull.Value;
            }
            if ((Always_Off_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[45].Value = ((float)(Always_Off_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[45].Value = global::System.DBNull.Value;
            }
            if ((M1_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[46].Value = ((float)(M1_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[46].Value = global::System.DBNull.Value;
            }
            if ((M2_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[47].Value = ((float)(M2_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[47].Value = global::System.DBNull.Value;
            }
            if ((M3_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[48].Value = ((float)(M3_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[48].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[49].Value = ((float)(M4_offset));
            this.Adapter.UpdateCommand.Parameters[50].Value = ((float)(M5_offset));
            this.Adapter.UpdateCommand.Parameters[51].Value = ((float)(M6_offset));
            this.Adapter.UpdateCommand.Parameters[52].Value = ((float)(M7_offset));
            this.Adapter.UpdateCommand.Parameters[53].Value = ((float)(M8_offset));
            this.Adapter.UpdateCommand.Parameters[54].Value = ((double)(M1PreLoad));
            this.Adapter.UpdateCommand.Parameters[55].Value = ((double)(M2Preload));
            this.Adapter.UpdateCommand.Parameters[56].Value = ((double)(M3PreLoad));
            this.Adapter.UpdateCommand.Parameters[57].Value = ((double)(M4PreLoad));
            this.Adapter.UpdateCommand.Parameters[58].Value = ((double)(M5PreLoad));
            this.Adapter.UpdateCommand.Parameters[59].Value = ((double)(M6PreLoad));
            this.Adapter.UpdateCommand.Parameters[60].Value = ((double)(M7PreLoad));
            this.Adapter.UpdateCommand.Parameters[61].Value = ((double)(M8PreLoad));
            this.Adapter.UpdateCommand.Parameters[62].Value = ((double)(M1Load));
            this.Adapter.UpdateCommand.Parameters[63].Value = ((double)(M2Load));
            this.Adapter.UpdateCommand.Parameters[64].Value = ((double)(M3Load));
            this.Adapter.UpdateCommand.Parameters[65].Value = ((double)(M4Load));
            this.Adapter.UpdateCommand.Parameters[66].Value = ((double)(M5Load));
            this.Adapter.UpdateCommand.Parameters[67].Value = ((double)(M6Load));
            this.Adapter.UpdateCommand.Parameters[68].Value = ((double)(M7Load));
            this.Adapter.UpdateCommand.Parameters[69].Value = ((double)(M8Load));
            this.Adapter.UpdateCommand.Parameters[70].Value = ((bool)(Accessory_1));
            this.Adapter.UpdateCommand.Parameters[71].Value = ((bool)(Accessory_2));
            this.Adapter.UpdateCommand.Parameters[72].Value = ((bool)(Accessory_3));
            this.Adapter.UpdateCommand.Parameters[73].Value = ((bool)(Accessory_4));
            this.Adapter.UpdateCommand.Parameters[74].Value = ((bool)(Accessory_5));
            this.Adapter.UpdateCommand.Parameters[75].Value = ((bool)(Accessory_6));
            this.Adapter.UpdateCommand.Parameters[76].Value = ((bool)(Accessory_7));
            this.Adapter.UpdateCommand.Parameters[77].Value = ((bool)(Accessory_8));
            this.Adapter.UpdateCommand.Parameters[78].Value = ((bool)(Accessory_9));
            this.Adapter.UpdateCommand.Parameters[79].Value = ((bool)(Accessory_10));
            this.Adapter.UpdateCommand.Parameters[80].Value = ((bool)(Accessory_11));
            this.Adapter.UpdateCommand.Parameters[81].Value = ((bool)(Accessory_12));
            this.Adapter.UpdateCommand.Parameters[82].Value = ((bool)(Accessory_13));
            this.Adapter.UpdateCommand.Parameters[83].Value = ((bool)(Accessory_14));
            this.Adapter.UpdateCommand.Parameters[84].Value = ((bool)(Accessory_15));
            this.Adapter.UpdateCommand.Parameters[85].Value = ((bool)(Accessory_16));
            this.Adapter.UpdateCommand.Parameters[86].Value = ((bool)(Accessory_17));
            this.Adapter.UpdateCommand.Parameters[87].Value = ((bool)(Accessory_18));
            this.Adapter.UpdateCommand.Parameters[88].Value = ((bool)(Accessory_19));
            this.Adapter.UpdateCommand.Parameters[89].Value = ((bool)(Accessory_20));
            if ((Original_Number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[90].Value = ((object)(Original_Number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[90].Value = global::System.DBNull.Value;
            }
            if ((Original_Clone_number.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[92].Value = ((object)(Original_Clone_number.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[91].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[92].Value = global::System.DBNull.Value;
            }
            if ((Original_Name == null)) {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[94].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[93].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[94].Value = ((object)(Original_Name));
            }
            if ((Original_Type == null)) {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[96].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[95].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[96].Value = ((object)(Original_Type));
            }
            if ((Original_Get_From == null)) {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[98].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[97].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[98].Value = ((object)(Original_Get_From));
            }
            this.Adapter.UpdateCommand.Parameters[99].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[100].Value = ((object)(Original_Auto_Change));
            if ((Original_Width.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[102].Value = ((object)(Original_Width.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[101].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[102].Value = global::System.DBNull.Value;
            }
            if ((Original_Total_Length.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[104].Value = ((object)(Original_Total_Length.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[103].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[104].Value = global::System.DBNull.Value;
            }
            if ((Original_Kerf_dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[106].Value = ((object)(Original_Kerf_dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[105].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[106].Value = global::System.DBNull.Value;
            }
            if ((Original_Kerf_Direction == null)) {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[108].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[107].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[108].Value = ((object)(Original_Kerf_Direction));
            }
            if ((Original_Length_comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[110].Value = ((object)(Original_Length_comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[109].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[110].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Depth == null)) {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[112].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[111].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[112].Value = ((object)(Original_Max_Depth));
            }
            if ((Original_Max_Pass == null)) {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[114].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[113].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[114].Value = ((object)(Original_Max_Pass));
            }
            if ((Original_Teeth.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[115].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[116].Value = ((object)(Original_Teeth.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[115].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[116].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[117].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[118].Value = ((object)(Original_Max_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[117].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[118].Value = global::System.DBNull.Value;
            }
            if ((Original_Default_Feed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[119].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[120].Value = ((object)(Original_Default_Feed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[119].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[120].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[122].Value = ((object)(Original_Max_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[121].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[122].Value = global::System.DBNull.Value;
            }
            if ((Original_Default_Plunge.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[124].Value = ((object)(Original_Default_Plunge.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[123].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[124].Value = global::System.DBNull.Value;
            }
            if ((Original_Dwell.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[125].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[126].Value = ((object)(Original_Dwell.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[125].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[126].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[127].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[128].Value = ((object)(Original_Max_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[127].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[128].Value = global::System.DBNull.Value;
            }
            if ((Original_Def_Power.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[129].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[130].Value = ((object)(Original_Def_Power.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[129].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[130].Value = global::System.DBNull.Value;
            }
            if ((Original_Max_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[131].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[132].Value = ((object)(Original_Max_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[131].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[132].Value = global::System.DBNull.Value;
            }
            if ((Original_Default_Chip.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[133].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[134].Value = ((object)(Original_Default_Chip.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[133].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[134].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_speed.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[135].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[136].Value = ((object)(Original_AVC_speed.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[135].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[136].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_Volts.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[137].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[138].Value = ((object)(Original_AVC_Volts.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[137].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[138].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_Off.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[139].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[140].Value = ((object)(Original_AVC_Off.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[139].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[140].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_Min_Radius.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[141].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[142].Value = ((object)(Original_AVC_Min_Radius.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[141].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[142].Value = global::System.DBNull.Value;
            }
            if ((Original_Min_Sense_Dist.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[143].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[144].Value = ((object)(Original_Min_Sense_Dist.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[143].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[144].Value = global::System.DBNull.Value;
            }
            if ((Original_Sensor_Comp.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[145].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[146].Value = ((object)(Original_Sensor_Comp.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[145].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[146].Value = global::System.DBNull.Value;
            }
            if ((Original_Pierce_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[147].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[148].Value = ((object)(Original_Pierce_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[147].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[148].Value = global::System.DBNull.Value;
            }
            if ((Original_Cut_Height.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[149].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[150].Value = ((object)(Original_Cut_Height.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[149].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[150].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_backup.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[151].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[152].Value = ((object)(Original_AVC_backup.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[151].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[152].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_creep.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[153].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[154].Value = ((object)(Original_AVC_creep.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[153].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[154].Value = global::System.DBNull.Value;
            }
            if ((Original_AVC_accel.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[155].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[156].Value = ((object)(Original_AVC_accel.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[155].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[156].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[157].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[158].Value = ((object)(Original_Initial_Height_Sense));
            this.Adapter.UpdateCommand.Parameters[159].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[160].Value = ((object)(Original_Auto_Height_Control));
            if ((Original_Release_Tool_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[161].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[162].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[161].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[162].Value = ((object)(Original_Release_Tool_Command));
            }
            if ((Original_Grab_Tool_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[163].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[164].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[163].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[164].Value = ((object)(Original_Grab_Tool_Command));
            }
            if ((Original_Momentary_On_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[165].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[166].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[165].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[166].Value = ((object)(Original_Momentary_On_Command));
            }
            if ((Original_Momentary_Off_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[167].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[168].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[167].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[168].Value = ((object)(Original_Momentary_Off_Command));
            }
            if ((Original_Momentary_On_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[169].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[170].Value = ((object)(Original_Momentary_On_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[169].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[170].Value = global::System.DBNull.Value;
            }
            if ((Original_Momentary_Off_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[171].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[172].Value = ((object)(Original_Momentary_Off_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[171].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[172].Value = global::System.DBNull.Value;
            }
            if ((Original_Always_On_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[173].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[174].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[173].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[174].Value = ((object)(Original_Always_On_Command));
            }
            if ((Original_Always_Off_Command == null)) {
                this.Adapter.UpdateCommand.Parameters[175].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[176].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[175].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[176].Value = ((object)(Original_Always_Off_Command));
            }
            if ((Original_Always_On_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[177].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[178].Value = ((object)(Original_Always_On_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[177].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[178].Value = global::System.DBNull.Value;
            }
            if ((Original_Always_Off_Delay.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[179].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[180].Value = ((object)(Original_Always_Off_Delay.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[179].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[180].Value = global::System.DBNull.Value;
            }
            if ((Original_M1_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[181].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[182].Value = ((object)(Original_M1_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[181].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[182].Value = global::System.DBNull.Value;
            }
            if ((Original_M2_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[183].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[184].Value = ((object)(Original_M2_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[183].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[184].Value = global::System.DBNull.Value;
            }
            if ((Original_M3_Offset.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[185].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[186].Value = ((object)(Original_M3_Offset.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[185].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[186].Value = global::System.DBNull.Value;
            }
            this.Adapter.UpdateCommand.Parameters[187].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[188].Value = ((object)(Original_M4_offset));
            this.Adapter.UpdateCommand.Parameters[189].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[190].Value = ((object)(Original_M5_offset));
            this.Adapter.UpdateCommand.Parameters[191].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[192].Value = ((object)(Original_M6_offset));
            this.Adapter.UpdateCommand.Parameters[193].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[194].Value = ((object)(Original_M7_offset));
            this.Adapter.UpdateCommand.Parameters[195].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[196].Value = ((object)(Original_M8_offset));
            this.Adapter.UpdateCommand.Parameters[197].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[198].Value = ((object)(Original_M1PreLoad));
            this.Adapter.UpdateCommand.Parameters[199].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[200].Value = ((object)(Original_M2Preload));
            this.Adapter.UpdateCommand.Parameters[201].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[202].Value = ((object)(Original_M3PreLoad));
            this.Adapter.UpdateCommand.Parameters[203].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[204].Value = ((object)(Original_M4PreLoad));
            this.Adapter.UpdateCommand.Parameters[205].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[206].Value = ((object)(Original_M5PreLoad));
            this.Adapter.UpdateCommand.Parameters[207].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[208].Value = ((object)(Original_M6PreLoad));
            this.Adapter.UpdateCommand.Parameters[209].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[210].Value = ((object)(Original_M7PreLoad));
            this.Adapter.UpdateCommand.Parameters[211].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[212].Value = ((object)(Original_M8PreLoad));
            this.Adapter.UpdateCommand.Parameters[213].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[214].Value = ((object)(Original_M1Load));
            this.Adapter.UpdateCommand.Parameters[215].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[216].Value = ((object)(Original_M2Load));
            this.Adapter.UpdateCommand.Parameters[217].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[218].Value = ((object)(Original_M3Load));
            this.Adapter.UpdateCommand.Parameters[219].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[220].Value = ((object)(Original_M4Load));
            this.Adapter.UpdateCommand.Parameters[221].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[222].Value = ((object)(Original_M5Load));
            this.Adapter.UpdateCommand.Parameters[223].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[224].Value = ((object)(Original_M6Load));
            this.Adapter.UpdateCommand.Parameters[225].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[226].Value = ((object)(Original_M7Load));
            this.Adapter.UpdateCommand.Parameters[227].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[228].Value = ((object)(Original_M8Load));
            this.Adapter.UpdateCommand.Parameters[229].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[230].Value = ((object)(Original_Accessory_1));
            this.Adapter.UpdateCommand.Parameters[231].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[232].Value = ((object)(Original_Accessory_2));
            this.Adapter.UpdateCommand.Parameters[233].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[234].Value = ((object)(Original_Accessory_3));
            this.Adapter.UpdateCommand.Parameters[235].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[236].Value = ((object)(Original_Accessory_4));
            this.Adapter.UpdateCommand.Parameters[237].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[238].Value = ((object)(Original_Accessory_5));
            this.Adapter.UpdateCommand.Parameters[239].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[240].Value = ((object)(Original_Accessory_6));
            this.Adapter.UpdateCommand.Parameters[241].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[242].Value = ((object)(Original_Accessory_7));
            this.Adapter.UpdateCommand.Parameters[243].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[244].Value = ((object)(Original_Accessory_8));
            this.Adapter.UpdateCommand.Parameters[245].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[246].Value = ((object)(Original_Accessory_9));
            this.Adapter.UpdateCommand.Parameters[247].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[248].Value = ((object)(Original_Accessory_10));
            this.Adapter.UpdateCommand.Parameters[249].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[250].Value = ((object)(Original_Accessory_11));
            this.Adapter.UpdateCommand.Parameters[251].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[252].Value = ((object)(Original_Accessory_12));
            this.Adapter.UpdateCommand.Parameters[253].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[254].Value = ((object)(Original_Accessory_13));
            this.Adapter.UpdateCommand.Parameters[255].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[256].Value = ((object)(Original_Accessory_14));
            this.Adapter.UpdateCommand.Parameters[257].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[258].Value = ((object)(Original_Accessory_15));
            this.Adapter.UpdateCommand.Parameters[259].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[260].Value = ((object)(Original_Accessory_16));
            this.Adapter.UpdateCommand.Parameters[261].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[262].Value = ((object)(Original_Accessory_17));
            this.Adapter.UpdateCommand.Parameters[263].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[264].Value = ((object)(Original_Accessory_18));
            this.Adapter.UpdateCommand.Parameters[265].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[266].Value = ((object)(Original_Accessory_19));
            this.Adapter.UpdateCommand.Parameters[267].Value = ((object)(0));
            this.Adapter.UpdateCommand.Parameters[268].Value = ((object)(Original_Accessory_20));
            global::System.Data.ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & global::System.Data.ConnectionState.Open) 
                        != global::System.Data.ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
			try
			{
				returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
			}
			finally
			{
				if ((previousConnectionState == global::System.Data.ConnectionState.Closed)) {
					this.Adapter.UpdateCommand.Connection.Close();
				}
			}
            return returnValue;
        }
    }
}

#pragma warning restore 1591
