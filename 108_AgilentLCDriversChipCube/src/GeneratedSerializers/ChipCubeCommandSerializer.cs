namespace GeneratedSerializers {
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Serializer of the chip module's direct commands: a command element of the common command
    /// base type whose xsi:type names the chip module command.
    /// </summary>
    public static class ChipCubeCommandSerializer {

        private static readonly Type[] CommandTypes = new Type[] {
            typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCommand_ChangeChipStateType),
            typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCommand_AdjustChipTipType),
            typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCommand_EditChipCommentType),
            typeof(global::Agilent.LCDrivers.ChipCube.Serializer.ChipCubeCommand_ResetChipCube),
        };

        public static XmlSerializer Create() {
            return new XmlSerializer(typeof(global::Agilent.DriverBase.DriverBaseBO.Serializer.CommandBaseType), CommandTypes);
        }
    }
}
