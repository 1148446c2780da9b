/*
 * A command business object that carries one requested chip load state and converts it to and from
 * the serializer type ChipCubeCommand_ChangeChipStateType. The state is stored as a status enum.
 * Whenever the base class copies to or from the serializer object, the two MapEnum overloads
 * translate between the status enum and the command enum. Any value outside Unload, Standby and
 * Operate throws ArgumentOutOfRangeException in either direction.
 */
using System;
using Agilent.LCDrivers.ChipCube.Serializer;
using Agilent.DriverBase.DriverBaseBO;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    /// <summary>
    /// Command for changing the chip load state
    /// </summary>
    public sealed class ChipCubeCommand_ChangeChipLoadStateType : CommandBaseType, ICommand_ChangeChipLoadState
    {
        #region Field

        /// <summary>
        /// Holds the requested state as a status enum, so the command and status sides share one
        /// type. Until something assigns it, it holds the enum's zero value.
        /// </summary>
        private StatusChipLoadStateEnum m_chipStateEnum;

        #endregion

        #region Helper Functions

        /// <summary>
        /// Maps members one to one by name, from the serializer's command enum to the status enum
        /// used by this business object.
        /// </summary>
        private static StatusChipLoadStateEnum MapEnum(ChipLoadStateCommandEnum chipStateEnum)
        {
            switch (chipStateEnum)
            {
                case ChipLoadStateCommandEnum.Unload: return StatusChipLoadStateEnum.Unload;
                case ChipLoadStateCommandEnum.Standby: return StatusChipLoadStateEnum.Standby;
                case ChipLoadStateCommandEnum.Operate: return StatusChipLoadStateEnum.Operate;
                default: throw new ArgumentOutOfRangeException(String.Format("Received unknown enum{0}", chipStateEnum));
            }
        }

        /// <summary>
        /// This is the reverse mapping, used when writing to the serializer. Both overloads must be
        /// extended together if a load state is added.
        /// </summary>
        private static ChipLoadStateCommandEnum MapEnum(StatusChipLoadStateEnum chipStateEnum)
        {
            switch (chipStateEnum)
            {
                case StatusChipLoadStateEnum.Unload: return ChipLoadStateCommandEnum.Unload;
                case StatusChipLoadStateEnum.Standby: return ChipLoadStateCommandEnum.Standby;
                case StatusChipLoadStateEnum.Operate: return ChipLoadStateCommandEnum.Operate;
                default: throw new ArgumentOutOfRangeException(String.Format("Received unknown enum{0}", chipStateEnum));
            }
        }

        #endregion

        public ChipCubeCommand_ChangeChipLoadStateType(ChipCubeConfig configuration)
            : base(configuration)
        {
        }

        #region ICommand_ChangeChipLoadState Members

        /// <summary>
        /// The setter raises PropertyChanged only when the value actually changes, so assigning the
        /// current state again notifies no one.
        /// </summary>
        public StatusChipLoadStateEnum NewChipState
        {
            get { return m_chipStateEnum; }
            set
            {
                if (m_chipStateEnum != value)
                {
                    m_chipStateEnum = value;
                    OnPropertyChanged("NewChipState");
                }
            }
        }
        #endregion

        #region Callback interface implementation
        protected override object CreateSerializerObject()
        {
            return new ChipCubeCommand_ChangeChipStateType();
        }

        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // The cast assumes the source is this same command type. Any other business object
            // throws InvalidCastException after the base copy has already run.
            this.NewChipState = ((ChipCubeCommand_ChangeChipLoadStateType)src).NewChipState;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            // The base fields are copied first. If the serializer holds an unmapped enum value,
            // the mapping throws, and the base-copied fields stay as they were set.
            this.NewChipState = MapEnum(((ChipCubeCommand_ChangeChipStateType)serObj).NewChipState);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            ((ChipCubeCommand_ChangeChipStateType)serObj).NewChipState = MapEnum(this.NewChipState);
        }
        #endregion
    }
}
