/*
 * Exception for optimizer failures that can carry a separate reason, which Message appends on a
 * new line after the base message.
 */
using System;

namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    public class OptimizerException : Exception
    {
        private string strReason = "";
        public OptimizerException()
            : base()
        { }

        public OptimizerException(string message)
            : base(message)
        { }

        public OptimizerException(string message, Exception innererException)
            : base(message, innererException)
        { }

        /// <summary>
        /// With the no-argument, one-argument or inner-exception constructors the reason is empty,
        /// so Message ends in a bare newline.
        /// </summary>
        public override string Message
        {
            get
            {
                string strError = base.Message;
                strError += System.Environment.NewLine + strReason;
                return strError;
            }
        }

        public OptimizerException(string message, string reason) : base(message)
        {
            strReason = reason;
        }

    }
}
