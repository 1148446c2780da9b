namespace Agilent.MassSpectrometry.LCMSAcquisition.ZalriVik
{
    using System;

    /// <summary>
    /// A class for global constants.
    /// </summary>
    public static class Globals
    {
        #region Constants

        /// <summary>
        /// Config File Key
        /// </summary>
        public const string ColumnSetupConfigKey = "ColumnSetupConfig";

        /// <summary>
        /// Config Layout file path
        /// </summary>
        public const string ColumnSetupLayoutPath = "ColumnSetupLayout.xml";

        /// <summary>
        /// Name of the App store folder name
        /// </summary>
        public const string AppStoreFolderName = "appstore";

        /// <summary>
        /// Tag content key of Batch Number.
        /// </summary>
        public const string Key_Tag_Content_BatchNumber = "Tag_Content_BatchNumber";

        /// <summary>
        /// Tag content key of Comment.
        /// </summary>
        public const string Key_Tag_Content_Comment = "Tag_Content_Comment";

        /// <summary>
        /// Tag content key of description.
        /// </summary>
        public const string Key_Tag_Content_Description = "Tag_Content_Description";

        /// <summary>
        /// Tag content key of column's diameter.
        /// </summary>
        public const string Key_Tag_Content_Diameter = "Tag_Content_Diameter";

        /// <summary>
        /// Tag content key of number of injections.
        /// </summary>
        public const string Key_Tag_Content_Injections = "Tag_Content_Injections";

        /// <summary>
        /// Tag content key of column's length.
        /// </summary>
        public const string Key_Tag_Content_Length = "Tag_Content_Length";

        /// <summary>
        /// Tag content key of maximum allowed PH.
        /// </summary>
        public const string Key_Tag_Content_MaxPH = "Tag_Content_MaxPH";

        /// <summary>
        /// Tag content key of maximum allowed pressure.
        /// </summary>
        public const string Key_Tag_Content_MaxPressure = "Tag_Content_MaxPressure";

        /// <summary>
        /// Tag content key of maximum allowed temperature.
        /// </summary>
        public const string Key_Tag_Content_MaxTemperature = "Tag_Content_MaxTemperature";

        /// <summary>
        /// Tag content key of particle size.
        /// </summary>
        public const string Key_Tag_Content_ParticleSize = "Tag_Content_ParticleSize";

        /// <summary>
        /// Tag content key of product number.
        /// </summary>
        public const string Key_Tag_Content_ProductNumber = "Tag_Content_ProductNumber";

        /// <summary>
        /// Tag content key of serial number.
        /// </summary>
        public const string Key_Tag_Content_SerialNumber = "Tag_Content_SerialNumber";

        /// <summary>
        /// Tag content key of void volume.
        /// </summary>
        public const string Key_Tag_Content_VoidVolume = "Tag_Content_VoidVolume";

        /// <summary>
        /// Tag content key of tag state.
        /// </summary>
        public const string Key_Tag_State = "Tag_State";

        /// <summary>
        /// Tag content key of Column1's Batch Number.
        /// </summary>
        public const string Key_Tag2_Content_BatchNumber = "Tag2_Content_BatchNumber";

        /// <summary>
        /// Tag content key of Column1's Comment.
        /// </summary>
        public const string Key_Tag2_Content_Comment = "Tag2_Content_Comment";

        /// <summary>
        /// Tag content key of Column1's description.
        /// </summary>
        public const string Key_Tag2_Content_Description = "Tag2_Content_Description";

        /// <summary>
        /// Tag content key of Column1's diameter.
        /// </summary>
        public const string Key_Tag2_Content_Diameter = "Tag2_Content_Diameter";

        /// <summary>
        /// Tag content key of Column1's number of injections.
        /// </summary>
        public const string Key_Tag2_Content_Injections = "Tag2_Content_Injections";

        /// <summary>
        /// Tag content key of Column1's length.
        /// </summary>
        public const string Key_Tag2_Content_Length = "Tag2_Content_Length";

        /// <summary>
        /// Tag content key of Column1's maximum allowed PH.
        /// </summary>
        public const string Key_Tag2_Content_MaxPH = "Tag2_Content_MaxPH";

        /// <summary>
        /// Tag content key of Column1's maximum allowed pressure.
        /// </summary>
        public const string Key_Tag2_Content_MaxPressure = "Tag2_Content_MaxPressure";

        /// <summary>
        /// Tag content key of Column1's maximum allowed temperature.
        /// </summary>
        public const string Key_Tag2_Content_MaxTemperature = "Tag2_Content_MaxTemperature";

        /// <summary>
        /// Tag content key of Column1's particle size.
        /// </summary>
        public const string Key_Tag2_Content_ParticleSize = "Tag2_Content_ParticleSize";

        /// <summary>
        /// Tag content key of Column1's product number.
        /// </summary>
        public const string Key_Tag2_Content_ProductNumber = "Tag2_Content_ProductNumber";

        /// <summary>
        /// Tag content key of Column1's serial number.
        /// </summary>
        public const string Key_Tag2_Content_SerialNumber = "Tag2_Content_SerialNumber";

        /// <summary>
        /// Tag content key of Column1's void volume.
        /// </summary>
        public const string Key_Tag2_Content_VoidVolume = "Tag2_Content_VoidVolume";

        /// <summary>
        /// Tag content key of Column1's tag state.
        /// </summary>
        public const string Key_Tag2_State = "Tag2_State";

        /// <summary>
        /// Name of the Key_ResourceName.
        /// </summary>
        public const string Key_ResourceName = "columntags";
        
        /// <summary>
        /// Name of the Batch_Number column.
        /// </summary>
        public const string Column_BatchNumber = "BatchNumber";

        /// <summary>
        /// Name of the Column_ColumnDiameter column.
        /// </summary>
        public const string Column_ColumnDiameter = "ColumnDiameter";

        /// <summary>
        /// Name of the Column_ColumnLength column.
        /// </summary>
        public const string Column_ColumnLength = "ColumnLength";

        /// <summary>
        /// Name of the Column_Comment column.
        /// </summary>
        public const string Column_Comment = "Comment";

        /// <summary>
        /// Name of the Column_Description column.
        /// </summary>
        public const string Column_Description = "Description";

        /// <summary>
        /// Name of the Column_DeviceSerialNumber column.
        /// </summary>
        public const string Column_DeviceSerialNumber = "DeviceSerialNumber";

        /// <summary>
        /// Name of the Column_IncrementCounter column.
        /// </summary>
        public const string Column_IncrementCounter = "IncrementCounter";

        /// <summary>
        /// Name of the Column_IsDirty column.
        /// </summary>
        public const string Column_IsDirty = "IsDirty";

        /// <summary>
        /// Name of the Column_MaxpH column.
        /// </summary>
        public const string Column_MaxpH = "MaxpH";
        
        /// <summary>
        /// Name of the Column_MaxPressure column.
        /// </summary>
        public const string Column_MaxPressure = "MaxPressure";

        /// <summary>
        /// Name of the Column_MaxTemperature column.
        /// </summary>
        public const string Column_MaxTemperature = "MaxTemperature";
        
        /// <summary>
        /// Name of the Column_NoOfInjections column.
        /// </summary>
        public const string Column_NoOfInjections = "NoOfInjections";

        /// <summary>
        /// Name of the Column_ParticleSize column.
        /// </summary>
        public const string Column_ParticleSize = "ParticleSize";

        /// <summary>
        /// Name of the Column_Position column.
        /// </summary>
        public const string Column_Position = "Position";
        
        /// <summary>
        /// Name of the Column_ProductNumber column.
        /// </summary>
        public const string Column_ProductNumber = "ProductNumber";

        /// <summary>
        /// Name of the Column_SerialNumber column.
        /// </summary>
        public const string Column_SerialNumber = "SerialNumber";

        /// <summary>
        /// Name of the Column_Tagged column.
        /// </summary>
        public const string Column_Tagged = "Tagged";

        /// <summary>
        /// Name of the Column_VoidVolume column.
        /// </summary>
        public const string Column_VoidVolume = "VoidVolume";

        /// <summary>
        /// Name of the Column_DeviceName column.
        /// </summary>
        public const string Column_DeviceName = "DeviceName";

        /// <summary>
        /// Name of the Column_DeviceID column.
        /// </summary>
        public const string Column_DeviceID = "DeviceID";

        /// <summary>
        /// Name of the IncrementAlways column
        /// </summary>
        public const string IncrementAlways = "Always";
        
        /// <summary>
        /// Name of the IncrementAsFirmWare column
        /// </summary>
        public const string IncrementAsFirmWare = "AsFirmware";

        /// <summary>
        /// Name of the IncrementMore column
        /// </summary>
        public const string IncrementMore = "More";
        
        /// <summary>
        /// Name of the Application ID column
        /// </summary>
        public const string ApplicationID = "Console";

        /// <summary>
        /// Menu ID.
        /// </summary>
        public const string MenuId = "ColumnSetup";

        /// <summary>
        /// Application Key Module.
        /// </summary>
        public const string ColumnSetupModuleKey = "ColumnSetupUI";

        /// <summary>
        /// Plugin xml file Control node.
        /// </summary>
        public const string ControlNodeXPath = "//Pane/Control";

        /// <summary>
        /// Label for the instrument grid header.
        /// </summary>
        public const string InstrumentGridHeader = "Instrument Assigned Columns";

        /// <summary>
        /// Label for the available grid header.
        /// </summary>
        public const string AvailableGridHeader = "Available Columns";

        /// <summary>
        /// Name of the display member used for adding items into ultra dropdown
        /// </summary>
        public const string ShowHideDisplayMember = "Name";

        /// <summary>
        /// // Value used in case valve position is not present in config
        /// </summary>
        public const string PositionValue0 = "0";
       
        /// <summary>
        /// // Value used in case valve position is 1
        /// </summary>
        public const string PositionValue1 = "1";

        /// <summary>
        /// // Value used in case valve position is 2
        /// </summary>
        public const string PositionValue2 = "2";

        /// <summary>
        /// // Value used in case valve position is 3
        /// </summary>
        public const string PositionValue3 = "3";

        /// <summary>
        /// Display tag Position Left
        /// </summary>
        public const string TagPositionLeft = "Left";

        /// <summary>
        /// Display tag Position Right
        /// </summary>
        public const string TagPositionRight = "Right";

        /// <summary>
        /// the column tag has been added 
        /// </summary>
        public const string TagInserted = "Inserted";
        #endregion
    }
}
