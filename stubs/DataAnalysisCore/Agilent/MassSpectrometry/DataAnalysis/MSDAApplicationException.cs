// Stand-in for the data-analysis core libraries (outside code): the application exception that carries user messages.
using System;
using System.Collections.Generic;

namespace Agilent.MassSpectrometry.DataAnalysis
{
    public class MSDAApplicationException : Exception
    {
        sealed class UserMessage : IUserMessage
        {
            public int MessageId { get; set; }
        }

        readonly List<IUserMessage> messages = new List<IUserMessage>();

        public MSDAApplicationException(MfeBaseMessage id, string text) : base(text)
        {
            messages.Add(new UserMessage { MessageId = (int)id });
        }

        public IList<IUserMessage> UserMessages { get { return messages; } }
    }
}
