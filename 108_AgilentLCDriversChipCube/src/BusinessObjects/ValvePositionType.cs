namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using Agilent.DriverBase.DriverBaseBO;
    using Ser = global::Agilent.LCDrivers.ChipCube.Serializer;

    /// <summary>
    /// Defines a valve position type.
    /// </summary>
    public sealed class ValvePositionType : BusinessObject, IValvePositionType
    {
        private int m_position;
        private string m_name;

        /// <summary>
        /// Gets or sets the valve position.
        /// </summary>
        public int Position
        {
            get
            {
                return this.m_position;
            }

            set
            {
                // Only an actual change raises notification, so assigning the same value raises no
                // event.
                if (value != this.m_position)
                {
                    this.m_position = value;
                    this.OnPropertyChanged("Position");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the valve position.
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_name;
            }

            set
            {
                // The comparison is ordinal string equality; going between null and an empty
                // string counts as a change.
                if (value != this.m_name)
                {
                    this.m_name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Called when the serialization object have to be created.
        /// </summary>
        /// <returns>
        /// The serialization object.
        /// </returns>
        /// <example>
        /// <code> return new Ser.MyClass(); </code>
        /// </example>
        protected override object CreateSerializerObject()
        {
            return new Ser.ValvePositionType();
        }

        /// <summary>
        /// Copies source object to current object.
        /// </summary>
        /// <param name="src">Source object, to be copied</param>
        protected override void OnCopyFrom(IBusinessObject src)
        {
            base.OnCopyFrom(src);
            ValvePositionType source = (ValvePositionType)src;
            // The name is copied before the position, so listeners see the events in that order.
            this.Name = source.Name;
            this.Position = source.Position;
        }

        /// <summary>
        /// Copies the content from the serialization object to this instance.
        /// </summary>
        /// <param name="serObj">The serialization object to copy from.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            Ser.ValvePositionType ser = (Ser.ValvePositionType)serObj;
            // Both fields go through the setters, so deserializing raises the same change events
            // as a user edit.
            this.Name = FromSerString(ser.Name);
            this.Position = FromSerInt(ser.Position);
        }

        /// <summary>
        /// Copies this into to the serialization object.
        /// </summary>
        /// <param name="serObj">The serialization object to copy to.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            Ser.ValvePositionType ser = (Ser.ValvePositionType)serObj;
            ser.Name = this.Name;
            // Both values are written unchanged, so a read followed by a write keeps the same
            // pair.
            ser.Position = this.Position;
        }
    }
}
