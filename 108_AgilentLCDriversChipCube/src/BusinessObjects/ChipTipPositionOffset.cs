/*
 * Holds the X and Y offset of a chip tip as status data under a ChipCubeStatus root, and raises a
 * property-change notification whenever a value actually changes. Each axis has an integer value
 * plus unit, format string and input mask strings. The string setters are private, and within this
 * class only OnCopyFrom assigns them. OnCopyFrom clones all eight values from another instance.
 * The serializer hooks move only the X and Y integers to and from a
 * ChipCubeStatusTipPositionOffset object, so unit, format and mask never pass through
 * serialization.
 */
using Agilent.DriverBase.DriverBaseBO;


namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipTipPositionOffset : StatusPart, IChipTipPositionOffset 
    {
        /* Constructor */
        public ChipTipPositionOffset(ChipCubeStatus root) : base(root)
        {
          
        }


        #region X ////////////////////////////////////////////////////////
        private int m_xDirection;

        public int X
        {
            get { return m_xDirection; }
            set
            {
                // The equality guard keeps repeated writes silent: assigning 5 while X is already
                // 5 raises no "X" notification.
                if (m_xDirection != value)
                {
                    m_xDirection = value;
                    OnPropertyChanged("X");
                }
            }
        }

        /* Unit */
        private string m_xDirection_UnitField;

        public string X_Unit
        {
            get { return m_xDirection_UnitField; }
            // Private, so outside code can only read the unit. Here it is set only when OnCopyFrom
            // copies it from another instance; until then it keeps the field's default of null.
            private set
            {
                // String inequality compares contents, so copying an equal string, or null over
                // null, raises no notification.
                if (value != m_xDirection_UnitField)
                {
                    m_xDirection_UnitField = value;
                    OnPropertyChanged("X_Unit");
                }
            }
        }

        /* format string */
        private string m_xDirection_FormatStringField;

        public string X_FormatString
        {
            get
            {
                return m_xDirection_FormatStringField;
            }
            private set
            {
                if (value != m_xDirection_FormatStringField)
                {
                    m_xDirection_FormatStringField = value;
                    OnPropertyChanged("X_FormatString");
                }
            }
        }


        /* InputMask */
        private string m_xDirection_InputMaskField;

        public string X_InputMask
        {
            get { return m_xDirection_InputMaskField; }
            private set
            {
                if (value != m_xDirection_InputMaskField)
                {
                    m_xDirection_InputMaskField = value;
                    OnPropertyChanged("X_InputMask");
                }
            }
        }

        #endregion X


        #region Y ////////////////////////////////////////////////////////
        private int m_yDirection;

        public int Y
        {
            // The getter returns the stored field directly, with no conversion or unit scaling.
            get { return m_yDirection; }
            set
            {
                if (m_yDirection != value)
                {
                    m_yDirection = value;
                    OnPropertyChanged("Y");
                }
            }
        }

        /* Unit */
        private string m_yDirection_UnitField;

        public string Y_Unit
        {
            get { return m_yDirection_UnitField; }
            private set
            {
                // The same guard as on X_Unit: only a real change to the Y unit triggers "Y_Unit".
                if (value != m_yDirection_UnitField)
                {
                    m_yDirection_UnitField = value;
                    OnPropertyChanged("Y_Unit");
                }
            }
        }

        /* format string */
        private string m_yDirection_FormatStringField;

        public string Y_FormatString
        {
            get
            {
                return m_yDirection_FormatStringField;
            }
            private set
            {
                if (value != m_yDirection_FormatStringField)
                {
                    m_yDirection_FormatStringField = value;
                    OnPropertyChanged("Y_FormatString");
                }
            }
        }


        /* InputMask */
        private string m_yDirection_InputMaskField;

        public string Y_InputMask
        {
            get { return m_yDirection_InputMaskField; }
            private set
            {
                if (value != m_yDirection_InputMaskField)
                {
                    m_yDirection_InputMaskField = value;
                    OnPropertyChanged("Y_InputMask");
                }
            }
        }

        #endregion Y


        /* CreateSerializerObject */
        /* =============================================================== */
        protected override object /* Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset */ CreateSerializerObject()
        {
            // Supplies a new, empty serializer-side object of the matching type for this status
            // part.
            return new Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset();
        }

        /* OnCopyFrom */
        /* =============================================================== */
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The base state is copied first. The cast that follows throws InvalidCastException if
            // src is any other business object type.
            base.OnCopyFrom(src);

            // source type
            ChipTipPositionOffset srcTyped = (ChipTipPositionOffset)src;

           // own variables
            X = srcTyped.X;
            // Each assignment goes through the property setter, so only fields that differ from
            // the source raise their own change notification.
            X_FormatString = srcTyped.X_FormatString;
            X_Unit = srcTyped.X_Unit;
            X_InputMask = srcTyped.X_InputMask;
            Y = srcTyped.Y;
            Y_FormatString = srcTyped.Y_FormatString;
            Y_Unit = srcTyped.Y_Unit;
            Y_InputMask = srcTyped.Y_InputMask;
        }

        /* OnCopyFromSerializer */
        /* =============================================================== */
        protected override void OnCopyFromSerializer(object /* Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset */ serObj)
        {
            // The base class handles its part of the serializer object before this class reads the
            // two offsets.
            base.OnCopyFromSerializer(serObj);

            // This cast throws InvalidCastException if serObj is not a
            // ChipCubeStatusTipPositionOffset.
            Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset srcTyped =
                (Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset)serObj;

            // Only X and Y come from the serializer, each converted by FromSerInt. Unit, format
            // string and input mask keep whatever values they already hold.
            X = FromSerInt(srcTyped.X);
            Y = FromSerInt(srcTyped.Y);
         }

        /* OnCopyToSerializer */
        /* =============================================================== */
        protected override void OnCopyToSerializer(object /* Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset */ serObj)
        {
            base.OnCopyToSerializer(serObj);

            Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset serTyped =
                (Agilent.LCDrivers.ChipCube.Serializer.ChipCubeStatusTipPositionOffset)serObj;

            // The integers are written as they are, without the FromSerInt conversion used when
            // reading, and nothing is written for unit, format or mask.
            serTyped.X = X;
            serTyped.Y = Y;
        }
        /* =============================================================== */

    } /* eof class ChipTipPositionOffset */
}
