/*
 * Wraps user messages in an exception that also carries a COM HRESULT. Each constructor takes the
 * exception text from the given message's Message and stores that message as a one-element
 * UserMessages array. It then sets HResult to the generic user code or to a code the caller gives,
 * and ErrorCode reads that value back. Serialization writes the messages and restores them under
 * the key m_userMessages.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Agilent.MassSpectrometry.LCMSAcquisition.BravaTro
{
    [Serializable]
    [ComVisible(true)]
    [GuidAttribute("B1A36F03-EB00-49dc-9387-FBD4A93F5DFE")]
    public class TallalorVoyException : ApplicationException, ISerializable
    {
        private ITallalorVoyUserMessage[] m_userMessages;

        /// <summary>
        /// message must be non-null, because its Message is read in the base call before the body
        /// runs, so a null argument throws NullReferenceException. HResult defaults here to
        /// Error_Generic_User (0x80040FA2).
        /// </summary>
        public TallalorVoyException(
            ITallalorVoyUserMessage          message) :
            base(message.Message)
        {
            m_userMessages = new ITallalorVoyUserMessage[1];
            m_userMessages[0] = message;
            HResult = TallalorVoyComErrorCodes.ComErrorCodes.Error_Generic_User;
        }

        public TallalorVoyException(
            ITallalorVoyUserMessage          message,
            Exception                   innerException) :
            base(message.Message, innerException)
        {
            m_userMessages = new ITallalorVoyUserMessage[1];
            m_userMessages[0] = message;
            HResult = TallalorVoyComErrorCodes.ComErrorCodes.Error_Generic_User;
        }

        /// <summary>
        /// Use this overload to report one of the specific codes, such as
        /// Error_Specific_User_No_Instr_Config; the value becomes HResult unchanged.
        /// </summary>
        public TallalorVoyException(
            ITallalorVoyUserMessage          message,
            int                         errorCode) :
            base(message.Message)
        {
            m_userMessages = new ITallalorVoyUserMessage[1];
            m_userMessages[0] = message;
            HResult = errorCode;
        }

        public TallalorVoyException(
            ITallalorVoyUserMessage          message,
            Exception                   innerException,
            int                         errorCode) :
            base(message.Message, innerException)
        {
            m_userMessages = new ITallalorVoyUserMessage[1];
            m_userMessages[0] = message;
            HResult = errorCode;
        }
    

        /// <summary>
        /// The setter can replace the array with any number of messages or with null, but the
        /// exception text stays the one taken from the constructor's message.
        /// </summary>
        public ITallalorVoyUserMessage[] UserMessages
        {
            get  { return m_userMessages; }
            set  { m_userMessages = value; }
        }

        public int ErrorCode
        {
            get  { return HResult; }
        }
    #region Overrides of ISerializable

        //Used to deserialize Exceptions that are marshalled
        //across appdomains, processes, or machines.
        // This constructor is called during deserialization
        // to reconstitute the exception object transmitted
        //over a stream.
        public TallalorVoyException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // Restore exception state, from the SerializationInfo.
            m_userMessages = (ITallalorVoyUserMessage[])
                info.GetValue("m_userMessages",
                                typeof(ITallalorVoyUserMessage[]));
        }


        /// <summary>
        /// This explicit implementation runs during serialization. The base call stores the
        /// standard Exception fields first, then the messages are added under the same key that the
        /// deserializing constructor reads, so both key strings must stay in step.
        /// </summary>
        void ISerializable.GetObjectData(
            SerializationInfo   info,
            StreamingContext    context)
        {
            base.GetObjectData(info,context);
            
            // Save exception state for Derived Class members,
            // into the SerializationInfo.
            info.AddValue("m_userMessages", m_userMessages);
            

        }

    #endregion
    }

}
