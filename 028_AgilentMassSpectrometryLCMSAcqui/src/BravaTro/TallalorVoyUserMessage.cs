using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;


namespace Agilent.MassSpectrometry.LCMSAcquisition.BravaTro
{
    /// <summary>
    /// Values are fixed by order: Error is 0, Warning 1, Information 2; COM clients and serialized
    /// data rely on these numbers, so new members belong at the end.
    /// </summary>
    [ComVisible(true)]
    [Guid("32CB6470-5209-442b-80FF-58B9D32F6911")]
    public enum UserMessageType
    {
        Error = 0,
        Warning,
        
        Information,
        // The names the engine core (006) gives these types.
        ERROR = Error,
        USER_ERROR = Error,
        UMT_ERROR = Error,
        UmtError = Error,
        AGT_MT_OK = Error,
        ThrowException = Error,
        ThrowSchnippOnlyException = Error,
        NORMAL = Information
    }

    /// <summary>
    /// Interface ITallalorVoyUserMessage
    /// </summary>
    [Guid("67BC5B33-45A0-4c46-9440-47E5A412615A")]
    [ComVisible(true)]
    public interface ITallalorVoyUserMessage : ISerializable
    {        
        /// <summary>
        /// The interface inherits ISerializable so every message can travel inside a serialized
        /// TallalorVoyException.
        /// </summary>
        UserMessageType UserMessageType 
        {
            get;
            set;
        }
        
        string Message 
        {
            get;
            set;
        }
        
        string Details 
        { 
            get; 
            set; 
        }
    }

    /// <summary>
    /// Class TallalorVoyUserMessage
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("5ECDD3B1-EBE1-429a-BDA4-74D6A8EBE739")]
    public class TallalorVoyUserMessage : MarshalByRefObject,ITallalorVoyUserMessage, ISerializable
    {
        
        private string          m_message;
        
        private UserMessageType m_messageType;

        private string		    m_details;

        /// <summary>
        /// Details stay null until SetDetails or the Details setter assigns them.
        /// </summary>
        public TallalorVoyUserMessage(
            UserMessageType messageType,
            string          message)
        {
            m_messageType = messageType;
            
            m_message = message;
        }

        public void SetDetails(
            string      details)
        {
            m_details = details;
        }

        #region Implementation of ITallalorVoyUserMessage

        /// <summary>
        /// Members are implemented explicitly, so callers holding the class type must cast to
        /// ITallalorVoyUserMessage to read or change them.
        /// </summary>
        UserMessageType ITallalorVoyUserMessage.UserMessageType
        {
            get  { return m_messageType; }
            set  { m_messageType = value; }
        }

        string ITallalorVoyUserMessage.Message
        {
            get  { return m_message; }
            set  { m_message = value; }
        }

        string ITallalorVoyUserMessage.Details
        {
            get  { return m_details; }
            set  { m_details = value; }
        }

        #endregion

        #region Overrides of ISerializable

        /// <summary>
        /// Key names here must match those read in the deserialization constructor; a rename on one
        /// side only breaks round-tripping.
        /// </summary>
        void ISerializable.GetObjectData(
            SerializationInfo   info,
            StreamingContext    context)
        {
            // Save message state into the SerializationInfo.
            info.AddValue("m_message", m_message);
            
            info.AddValue("m_messageType", m_messageType);
            
            info.AddValue("m_details", m_details);
        }

        // This constructor is called during deserialization
        // to reconstitute the message object transmitted
        //over a stream.
        protected TallalorVoyUserMessage(
            SerializationInfo info,
            StreamingContext context)
            : base()
        {
            // Restore message state, from the SerializationInfo.
            m_message = info.GetString("m_message");
            
            // The enum is stored as a boxed value, so it is read back with GetValue and cast
            // rather than with GetString.
            m_messageType = (UserMessageType)
                info.GetValue("m_messageType", typeof(UserMessageType));
            
            m_details = info.GetString("m_details");
        }

        #endregion

    }
}
