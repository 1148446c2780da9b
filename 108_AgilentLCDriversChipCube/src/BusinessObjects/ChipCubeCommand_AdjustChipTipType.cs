/*
 * Models a command that adjusts the chip tip along X and Y, each axis an optional
 * AdjustChipDirectionType part paired with a Specified flag. The constructor creates both parts
 * with this command as their root and registers them as nested objects. When reading from the
 * serializer, each flag is derived from whether that axis object is present, and when writing, the
 * flag is handed to ToSerObject together with the part. The part instances are fixed for the
 * command's lifetime; copying moves their contents and never replaces them.
 */
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipCubeCommand_AdjustChipTipType : DriverBase.DriverBaseBO.CommandBaseType, ICommand_AdjustChipTip
    {
        /// <summary>
        /// Readonly, so X and Y always return the same instances and callers may keep references to
        /// them.
        /// </summary>
        private readonly AdjustChipDirectionType m_xDirection;
        private readonly AdjustChipDirectionType m_yDirection;
        private bool m_xSpecified;
        private bool m_ySpecified;

        public ChipCubeCommand_AdjustChipTipType(ChipCubeConfig configuration)
            : base(configuration)
        {
            m_xDirection = new AdjustChipDirectionType(this);
            m_yDirection = new AdjustChipDirectionType(this);

            RegisterNestedObject(m_xDirection);
            RegisterNestedObject(m_yDirection);
        }

        /// <summary>
        /// Explicit interface member returning the same part as the public X, typed as
        /// IAdjustChipDirection.
        /// </summary>
        IAdjustChipDirection ICommand_AdjustChipTip.X
        {
            get { return X; }
        }

        public AdjustChipDirectionType X
        {
            get { return m_xDirection; }
        }

        /// <summary>
        /// Marks whether X carries data; the X part itself exists regardless of this flag.
        /// </summary>
        public bool XSpecified
        {
            get { return m_xSpecified; }
            set 
            {
                if (m_xSpecified != value)
                {
                    m_xSpecified = value;
                    OnPropertyChanged("XSpecified");
                }
            }
        }

        IAdjustChipDirection ICommand_AdjustChipTip.Y
        {
            get { return Y; }
        }

        public AdjustChipDirectionType Y
        {
            get { return m_yDirection; }
        }

        public bool YSpecified
        {
            get { return m_ySpecified; }
            set 
            {
                if (m_ySpecified != value)
                {
                    m_ySpecified = value;
                    OnPropertyChanged("YSpecified");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.ChipCubeCommand_AdjustChipTipType();
        }

        protected override void OnCopyFrom(DriverBase.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            ChipCubeCommand_AdjustChipTipType castSrc = (ChipCubeCommand_AdjustChipTipType)src;
            X.CopyFrom(castSrc.X);
            XSpecified = castSrc.XSpecified;
            Y.CopyFrom(castSrc.Y);
            YSpecified = castSrc.YSpecified;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            Serializer.ChipCubeCommand_AdjustChipTipType castObj = (Serializer.ChipCubeCommand_AdjustChipTipType)serObj;
            // A missing X in the serializer object clears XSpecified and leaves the X part's
            // current values untouched, e.g. a command read with only Y present keeps whatever X
            // held before.
            XSpecified = castObj.X != null;
            if (XSpecified)
            {
                FromSerObject(X, castObj.X);
            }

            YSpecified = castObj.Y != null;
            if (YSpecified)
            {
                FromSerObject(Y, castObj.Y);
            }

        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            Serializer.ChipCubeCommand_AdjustChipTipType castObj = (Serializer.ChipCubeCommand_AdjustChipTipType)serObj;
            castObj.X = ToSerObject<Serializer.AdjustChipDirectionType>(X, XSpecified);
            castObj.Y = ToSerObject<Serializer.AdjustChipDirectionType>(Y, YSpecified);
        }
    }
}
