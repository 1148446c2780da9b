/*
 * Carries the outcome of a report operation to event handlers: the options used, the report name
 * read from them, a success or error notification and any exception.
 */
using System;

namespace Agilent.MassSpectrometry.Reporting
{
   internal class ReportEventArgs : EventArgs
   {
      internal ReportEventArgs(IReportOptions reportOptions)
         : this(reportOptions, null, ReportNotification.Success)
      {
      }
      /// <summary>
      /// The notification follows the error: null gives Success, any exception gives Error.
      /// </summary>
      internal ReportEventArgs(IReportOptions reportOptions, Exception error)
         : this(reportOptions, error, error == null ? ReportNotification.Success : ReportNotification.Error)
      {
      }
      internal ReportEventArgs(IReportOptions reportOptions, Exception error, ReportNotification notificationType)
      {
         ReportOptions = reportOptions;
         // ReportName stays null when there are no options or no associated report.
         if (reportOptions != null && reportOptions.AssociatedReport != null)
         {
            ReportName = reportOptions.AssociatedReport.Name;
         }
         NotificationType = notificationType;
         ErrorException = error;
      }
      public IReportOptions ReportOptions {get; private set;}
      public string ReportName {get; internal set;}
      public ReportNotification NotificationType {get; private set;}
      public Exception ErrorException {get; private set;}
   }
}
