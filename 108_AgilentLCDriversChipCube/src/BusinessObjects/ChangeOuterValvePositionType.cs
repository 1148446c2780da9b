namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    using Agilent.DriverBase.DriverBaseBO;
    using Ser = global::Agilent.LCDrivers.ChipCube.Serializer;

    /// <summary>
    /// Time table entry to change the outer valve position.
    /// </summary>
    public sealed class ChangeOuterValvePositionType : ChangeValvePosition, ITTChangeOuterValvePositionType
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeOuterValvePositionType"/> class.
        /// </summary>
        /// <param name="root">The root object.</param>
        /// <param name="type">The type of the data.</param>
        public ChangeOuterValvePositionType(ChipCubeMethod root, MethodPart.DataType type) : base(root, type)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeOuterValvePositionType"/> class.
        /// </summary>
        /// <param name="root">The root object.</param>
        /// <param name="lower">The lower limits of the parameters.</param>
        /// <param name="upper">The upper limits of the parameters.</param>
        /// <param name="fullDefault">The default data of the instrument</param>
        /// <param name="defaultData">The default data.</param>
        public ChangeOuterValvePositionType(ChipCubeMethod root, ChangeOuterValvePositionType lower, ChangeOuterValvePositionType upper, ChangeOuterValvePositionType fullDefault, ChangeOuterValvePositionType defaultData)
            : base(root, lower, upper, fullDefault, defaultData)
        {
        }

        /// <summary>
        /// Called when a property of this object has changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // The base notification goes out before the method's outer valve list is updated.
            base.OnPropertyChanged(propertyName);
            // Only a Position change touches the method; changes to other entry properties do not
            // update the list.
            if (propertyName == "Position")
            {
                ((ChipCubeMethod)Root).UpdateOuterValvePositionValueStringList(this.Position);
            }
        }

        /// <summary>
        /// Gets the Parameter string
        /// </summary>
        protected override string GetParameter()
        {
            // The position is shown by its name from the method, not as the raw number.
            return string.Format(Resources.ChipCubeMethodResources.TT_ChangeOuterValvePositionType_Parameter, ((ChipCubeMethod)Root).GetOuterValvePositionName(Position));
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
            return new Ser.ChangeOuterValvePositionType();
        }

        /// <summary>
        /// Copies the content from the serialization object to this instance.
        /// </summary>
        /// <param name="serObj">The serialization object to copy from.</param>
        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            Ser.ChangeOuterValvePositionType ser = (Ser.ChangeOuterValvePositionType)serObj;
            // Assigning through the setter means deserializing also updates the method's outer
            // valve position list.
            Position = FromSerInt(ser.Position);
        }

        /// <summary>
        /// Copies this into to the serialization object.
        /// </summary>
        /// <param name="serObj">The serialization object to copy to.</param>
        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            Ser.ChangeOuterValvePositionType ser = (Ser.ChangeOuterValvePositionType)serObj;
            // The integer is written unchanged, so a read followed by a write keeps the same
            // position.
            ser.Position = Position;
        }
    }
}
