namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
{
   using System;
   using Agilent.MassSpectrometry.LCMSAcquisition.BravaTro;
   using AgtVoyException = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyException;
   using AgtVoyUserMessage = Agilent.MassSpectrometry.LCMSAcquisition.BravaTro.TallalorVoyUserMessage;

   /// <summary>
   /// Exception based on the AgtVoyException class
   /// </summary>
   public static class ExceptionHandler
   {      
      /// <summary>
      /// Throws an AgtVoyException with the given error message
      /// </summary>
      /// <param name="errorMessage"></param>
      public static void ThrowAgtVoyException(string errorMessage)
      {
         // The message is always wrapped as an Error-type user message; this method never returns
         // normally.
         throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, errorMessage));
      }

      /// <summary>
      /// Throws an AgtVoyException with the given error message and inner exception
      /// </summary>
      /// <param name="errorMessage"></param>
      /// <param name="innerException"></param>
      public static void ThrowAgtVoyException(string errorMessage, Exception innerException)
      {
         // Same as the single-argument overload, with the original exception kept as the inner
         // exception for tracing.
         throw new AgtVoyException(new AgtVoyUserMessage(UserMessageType.Error, errorMessage),
                                      innerException);
      }
   } // End of Class ExceptionHandler
} // End of namespace Agilent.MassSpectrometry.LCMSAcquisition.DrabeNia
