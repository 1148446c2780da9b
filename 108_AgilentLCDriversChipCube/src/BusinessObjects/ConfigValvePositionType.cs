/*
 * Stores one named valve position, an integer position plus a display name, as a configuration
 * part and moves it to and from the serializer's ValvePositionType. The setters notify only on an
 * actual change.
 */
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ConfigValvePositionType : DriverBase.DriverBaseBO.ConfigPart, IValvePositionType
    {
        private int m_position;
        private string m_name;

        public ConfigValvePositionType(bool isInfrastructure, ChipCubeConfig root, ConfigChipTypeDefinition defaultData)
            : base(isInfrastructure, root, defaultData)
        { }

        /// <summary>
        /// No range is enforced here; any integer is stored.
        /// </summary>
        public int Position
        {
            get { return m_position; }
            set
            {
                if (value != m_position)
                {
                    m_position = value;
                    OnPropertyChanged("Position");
                }
            }
        }

        public string Name
        {
            get { return m_name; }
            set
            {
                if (value != m_name)
                {
                    m_name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.ValvePositionType();
        }
        protected override void OnCopyFrom(DriverBase.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);
            // Casts to the interface rather than to this class, so any business object
            // implementing IValvePositionType can be the source; anything else throws
            // InvalidCastException.
            var castSrc = (IValvePositionType)src;
            
            // Name is set before Position, so change notifications arrive in that order.
            Name = castSrc.Name;
            Position = castSrc.Position;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);
            var castObj = (Serializer.ValvePositionType)serObj;
           
            Name = FromSerString(castObj.Name);
            Position = FromSerInt(castObj.Position);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);
            var castObj = (Serializer.ValvePositionType)serObj;

            // Name is written as it stands, which is null if it was never set.
            castObj.Name = Name;
            castObj.Position = Position;
        }
    }
}
