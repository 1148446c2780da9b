/*
 * Holds one axis of a chip-tip adjustment, a moving mode plus an integer amount, as a nested part
 * of an adjust-chip-tip command, and converts it to and from its serializer counterpart. Two
 * private MapEnum overloads translate the mode enum in each direction, and both serializer paths
 * go through them. The property setters raise a change notification only when the value actually
 * differs, so copying identical values stays silent.
 */
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class AdjustChipDirectionType : DriverBase.DriverBaseBO.CommandPart, IAdjustChipDirection
    {
        /// <summary>
        /// Backing field for MovingMode; holds default(MovingModeEnum) until it is set or copied.
        /// </summary>
        MovingModeEnum m_movingMode;
        private int m_value;

        /// <summary>
        /// Maps serializer modes to business-object modes; only Relative and Stepwise are known,
        /// and any other value throws ArgumentOutOfRangeException instead of falling back silently.
        /// </summary>
        static private MovingModeEnum MapEnum(Serializer.MovingModeEnum movingModeEnum)
        {
            switch (movingModeEnum)
            {
                case Serializer.MovingModeEnum.Relative:
                    return MovingModeEnum.Relative;
                case Serializer.MovingModeEnum.Stepwise:
                    return MovingModeEnum.Stepwise;

                default:
                    throw new System.ArgumentOutOfRangeException(string.Format("Received unknown enum{0}", movingModeEnum));
            }
        }

        /// <summary>
        /// Reverse mapping used when writing to the serializer, with the same two known members and
        /// the same throw for anything else.
        /// </summary>
        static private Serializer.MovingModeEnum MapEnum(MovingModeEnum movingModeEnum)
        {
            switch (movingModeEnum)
            {
                case MovingModeEnum.Relative:
                    return Serializer.MovingModeEnum.Relative;
                case MovingModeEnum.Stepwise:
                    return Serializer.MovingModeEnum.Stepwise;

                default:
                    throw new System.ArgumentOutOfRangeException(string.Format("Received unknown enum{0}", movingModeEnum));
            }
        }

        /// <summary>
        /// Takes the owning adjust-chip-tip command as its root.
        /// </summary>
        public AdjustChipDirectionType(ChipCubeCommand_AdjustChipTipType root)
            : base(root)
        {
        }

        public MovingModeEnum MovingMode
        {
            get { return m_movingMode; }
            set
            {
                if (m_movingMode != value)
                {
                    m_movingMode = value;
                    OnPropertyChanged("MovingMode");
                }
            }
        }

        public int Value
        {
            get { return m_value; }
            set
            {
                if (m_value != value)
                {
                    m_value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.AdjustChipDirectionType();
        }

        protected override void OnCopyFrom(DriverBase.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            AdjustChipDirectionType castSrc = (AdjustChipDirectionType)src;
            MovingMode = castSrc.MovingMode;
            Value = castSrc.Value;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            Serializer.AdjustChipDirectionType castObj = (Serializer.AdjustChipDirectionType)serObj;
            // The serializer mode is translated by MapEnum first, so an unknown serializer value
            // throws here before FromSerEnum ever sees it.
            MovingMode = FromSerEnum<MovingModeEnum>(MapEnum(castObj.MovingMode));
            Value = FromSerInt(castObj.Value);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            Serializer.AdjustChipDirectionType castObj = (Serializer.AdjustChipDirectionType)serObj;
            castObj.MovingMode = MapEnum(MovingMode);
            castObj.Value = Value;
        }
    }
}
