namespace Agilent.MSAcquisition.MethodComparator.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resource
    {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resource()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Agilent.MSAcquisition.MethodComparator.Properties.Resource", typeof(Resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string Add_Column_Format_String
        {
            get
            {
                return ResourceManager.GetString("Add_Column_Format_String", resourceCulture);
            }
        }

        internal static string Add_Format_String
        {
            get
            {
                return ResourceManager.GetString("Add_Format_String", resourceCulture);
            }
        }

        internal static string Add_Format_String_For_Nested_Node
        {
            get
            {
                return ResourceManager.GetString("Add_Format_String_For_Nested_Node", resourceCulture);
            }
        }

        internal static string Add_Single_Setpoint
        {
            get
            {
                return ResourceManager.GetString("Add_Single_Setpoint", resourceCulture);
            }
        }

        internal static string Change_Column_Format_String
        {
            get
            {
                return ResourceManager.GetString("Change_Column_Format_String", resourceCulture);
            }
        }

        internal static string Change_Format_String
        {
            get
            {
                return ResourceManager.GetString("Change_Format_String", resourceCulture);
            }
        }

        internal static string Change_Format_String_For_Nested_Node
        {
            get
            {
                return ResourceManager.GetString("Change_Format_String_For_Nested_Node", resourceCulture);
            }
        }

        internal static string Delete_Column_Format_String
        {
            get
            {
                return ResourceManager.GetString("Delete_Column_Format_String", resourceCulture);
            }
        }

        internal static string Delete_Format_String
        {
            get
            {
                return ResourceManager.GetString("Delete_Format_String", resourceCulture);
            }
        }

        internal static string Delete_Format_String_For_Nested_Node
        {
            get
            {
                return ResourceManager.GetString("Delete_Format_String_For_Nested_Node", resourceCulture);
            }
        }

        internal static string Delete_Single_Setpoint
        {
            get
            {
                return ResourceManager.GetString("Delete_Single_Setpoint", resourceCulture);
            }
        }

        internal static string MS_Option_APCI
        {
            get
            {
                return ResourceManager.GetString("MS_Option_APCI", resourceCulture);
            }
        }

        internal static string MS_Option_APCIHeater
        {
            get
            {
                return ResourceManager.GetString("MS_Option_APCIHeater", resourceCulture);
            }
        }

        internal static string MS_Option_APCINeedle
        {
            get
            {
                return ResourceManager.GetString("MS_Option_APCINeedle", resourceCulture);
            }
        }

        internal static string MS_Option_APCINeedleNeg
        {
            get
            {
                return ResourceManager.GetString("MS_Option_APCINeedleNeg", resourceCulture);
            }
        }

        internal static string MS_Option_APCINeedlePos
        {
            get
            {
                return ResourceManager.GetString("MS_Option_APCINeedlePos", resourceCulture);
            }
        }

        internal static string MS_Option_APPI
        {
            get
            {
                return ResourceManager.GetString("MS_Option_APPI", resourceCulture);
            }
        }

        internal static string MS_Option_CapillaryCurrent
        {
            get
            {
                return ResourceManager.GetString("MS_Option_CapillaryCurrent", resourceCulture);
            }
        }

        internal static string MS_Option_ChamberCurrent
        {
            get
            {
                return ResourceManager.GetString("MS_Option_ChamberCurrent", resourceCulture);
            }
        }

        internal static string MS_Option_DGasFlow
        {
            get
            {
                return ResourceManager.GetString("MS_Option_DGasFlow", resourceCulture);
            }
        }

        internal static string MS_Option_DGasHeater
        {
            get
            {
                return ResourceManager.GetString("MS_Option_DGasHeater", resourceCulture);
            }
        }

        internal static string MS_Option_DynamicMRM
        {
            get
            {
                return ResourceManager.GetString("MS_Option_DynamicMRM", resourceCulture);
            }
        }

        internal static string MS_Option_DynRamped
        {
            get
            {
                return ResourceManager.GetString("MS_Option_DynRamped", resourceCulture);
            }
        }

        internal static string MS_Option_ESI
        {
            get
            {
                return ResourceManager.GetString("MS_Option_ESI", resourceCulture);
            }
        }

        internal static string MS_Option_ESIandAPCI
        {
            get
            {
                return ResourceManager.GetString("MS_Option_ESIandAPCI", resourceCulture);
            }
        }

        internal static string MS_Option_Fixed
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Fixed", resourceCulture);
            }
        }

        internal static string MS_Option_LowerRes
        {
            get
            {
                return ResourceManager.GetString("MS_Option_LowerRes", resourceCulture);
            }
        }

        internal static string MS_Option_LowRes
        {
            get
            {
                return ResourceManager.GetString("MS_Option_LowRes", resourceCulture);
            }
        }

        internal static string MS_Option_MRM
        {
            get
            {
                return ResourceManager.GetString("MS_Option_MRM", resourceCulture);
            }
        }

        internal static string MS_Option_MS1Heater
        {
            get
            {
                return ResourceManager.GetString("MS_Option_MS1Heater", resourceCulture);
            }
        }

        internal static string MS_Option_MS2Heater
        {
            get
            {
                return ResourceManager.GetString("MS_Option_MS2Heater", resourceCulture);
            }
        }

        internal static string MS_Option_MS2Scan
        {
            get
            {
                return ResourceManager.GetString("MS_Option_MS2Scan", resourceCulture);
            }
        }

        internal static string MS_Option_MS2SIM
        {
            get
            {
                return ResourceManager.GetString("MS_Option_MS2SIM", resourceCulture);
            }
        }

        internal static string MS_Option_NanoESI
        {
            get
            {
                return ResourceManager.GetString("MS_Option_NanoESI", resourceCulture);
            }
        }

        internal static string MS_Option_NebulizerPressure
        {
            get
            {
                return ResourceManager.GetString("MS_Option_NebulizerPressure", resourceCulture);
            }
        }

        internal static string MS_Option_Negative
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Negative", resourceCulture);
            }
        }

        internal static string MS_Option_NeutralGain
        {
            get
            {
                return ResourceManager.GetString("MS_Option_NeutralGain", resourceCulture);
            }
        }

        internal static string MS_Option_NeutralLoss
        {
            get
            {
                return ResourceManager.GetString("MS_Option_NeutralLoss", resourceCulture);
            }
        }

        internal static string MS_Option_PeakDetected
        {
            get
            {
                return ResourceManager.GetString("MS_Option_PeakDetected", resourceCulture);
            }
        }

        internal static string MS_Option_Positive
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Positive", resourceCulture);
            }
        }

        internal static string MS_Option_PrecursorIon
        {
            get
            {
                return ResourceManager.GetString("MS_Option_PrecursorIon", resourceCulture);
            }
        }

        internal static string MS_Option_ProductIon
        {
            get
            {
                return ResourceManager.GetString("MS_Option_ProductIon", resourceCulture);
            }
        }

        internal static string MS_Option_Profile
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Profile", resourceCulture);
            }
        }

        internal static string MS_Option_Pump1Current
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Pump1Current", resourceCulture);
            }
        }

        internal static string MS_Option_Pump2Current
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Pump2Current", resourceCulture);
            }
        }

        internal static string MS_Option_SheathGasFlow
        {
            get
            {
                return ResourceManager.GetString("MS_Option_SheathGasFlow", resourceCulture);
            }
        }

        internal static string MS_Option_SheathGasHeater
        {
            get
            {
                return ResourceManager.GetString("MS_Option_SheathGasHeater", resourceCulture);
            }
        }

        internal static string MS_Option_SheathGasTemp
        {
            get
            {
                return ResourceManager.GetString("MS_Option_SheathGasTemp", resourceCulture);
            }
        }

        internal static string MS_Option_ToMS
        {
            get
            {
                return ResourceManager.GetString("MS_Option_ToMS", resourceCulture);
            }
        }

        internal static string MS_Option_ToWaste
        {
            get
            {
                return ResourceManager.GetString("MS_Option_ToWaste", resourceCulture);
            }
        }

        internal static string MS_Option_TurboSpeed1
        {
            get
            {
                return ResourceManager.GetString("MS_Option_TurboSpeed1", resourceCulture);
            }
        }

        internal static string MS_Option_TurboSpeed2
        {
            get
            {
                return ResourceManager.GetString("MS_Option_TurboSpeed2", resourceCulture);
            }
        }

        internal static string MS_Option_Unit
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Unit", resourceCulture);
            }
        }

        internal static string MS_Option_VacuumPressure1
        {
            get
            {
                return ResourceManager.GetString("MS_Option_VacuumPressure1", resourceCulture);
            }
        }

        internal static string MS_Option_VacuumPressure2
        {
            get
            {
                return ResourceManager.GetString("MS_Option_VacuumPressure2", resourceCulture);
            }
        }

        internal static string MS_Option_Vaporizer
        {
            get
            {
                return ResourceManager.GetString("MS_Option_Vaporizer", resourceCulture);
            }
        }

        internal static string MS_Option_VCap
        {
            get
            {
                return ResourceManager.GetString("MS_Option_VCap", resourceCulture);
            }
        }

        internal static string MS_Option_VCharge
        {
            get
            {
                return ResourceManager.GetString("MS_Option_VCharge", resourceCulture);
            }
        }

        internal static string MS_Option_VCharging
        {
            get
            {
                return ResourceManager.GetString("MS_Option_VCharging", resourceCulture);
            }
        }

        internal static string MS_Option_XESI
        {
            get
            {
                return ResourceManager.GetString("MS_Option_XESI", resourceCulture);
            }
        }

        internal static string NullorEmpty_MethodPath
        {
            get
            {
                return ResourceManager.GetString("NullorEmpty_MethodPath", resourceCulture);
            }
        }

        internal static string Of_String
        {
            get
            {
                return ResourceManager.GetString("Of_String", resourceCulture);
            }
        }
    }
}
