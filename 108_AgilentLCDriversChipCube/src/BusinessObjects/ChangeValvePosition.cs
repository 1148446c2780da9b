namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using Agilent.DriverBase.DriverBaseBO;

    /// <summary>
    /// Base class for valve position timetable entries.
    /// </summary>
    public abstract class ChangeValvePosition : TimeTableEntryBaseType
    {
        /// <summary>   
        /// Initializes a new instance of the <see cref="global::Agilent.LCDrivers.ChipCube.BusinessObjects.ChangeValvePosition"/> class.  
        ///     
        /// </summary>  
        /// <param name="root">  
        /// The root of the method containing this time table entry.</param>
        /// <param name="type">The data type of the method part this time table entry belongs to.</param>
        protected ChangeValvePosition(ChipCubeMethod root, MethodPart.DataType type)
            : base(root, type)
        {
        }

        /// <summary>   
        /// Initializes a new instance of the <see cref="ChangeValvePosition"/> class.    
        ///     
        /// </summary>  
        /// <param name="root">  
        /// The root of the method containing this time table entry.</param>
        /// <param name="lower">The object containing the lower limits of the instrument.</param>
        /// <param name="upper">The object containing the upper limits of the instrument.</param>
        /// <param name="fullDefault">The object containing the default data of the instrument.</param>
        /// <param name="defaultData">The default data.</param>
        protected ChangeValvePosition(ChipCubeMethod root, ChangeValvePosition lower, ChangeValvePosition upper, ChangeValvePosition fullDefault, ChangeValvePosition defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        /// <summary>
        /// Gets or sets the valve position.
        /// </summary>
        public int Position
        {
            get
            {
                // The position is a plain integer index; its meaning comes from the method's inner
                // or outer valve position lists.
                return m_position;
            }
            set
            {
                // Only an actual change raises notification, so assigning the same value does not
                // trigger the derived valve list updates.
                if (this.m_position != value)
                {
                    this.m_position = value;
                    this.OnPropertyChanged("Position");
                }
            }
        }

        /// <summary>
        /// Copies source object to current object.   
        /// </summary>
        /// <param name="src">Source object, to be copied</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            // The base copy runs first so the shared entry fields are in place before Position
            // raises its change notification.
            base.OnCopyFrom(src);
            // The copy goes through the setter, so derived classes still update the method's valve
            // list when copying.
            Position = ((ChangeValvePosition)src).Position;
        }
        private int m_position;
    }
}
