/*
 * Builds an acquisition method of the requested type from a template method and transitions given
 * as a DataTable or as XML. The DataTable overload checks the two paths, then constructs the
 * concrete method, whose constructor writes the method to disk. The XML overload reads the
 * transitions into a DataSet and forwards its first table.
 */
using System.Data;

namespace Agilent.MassSpectrometry.Optimator
{
    using System;

    
    using Agilent.MassSpectrometry.LCMSAcquisition;
    using Agilent.MassSpectrometry.Optimator.Optimizer;

    using System.IO;
    using System.Text;

    public class QQQMethodFactory
    {
        private const string TraceKey_QQQMethodFactory = "QQQMethodFactory";

        public QQQMethodFactory()
        {
            TallalorVoyTrace.TraceMe.TR_SET_MODULE(TraceKey_QQQMethodFactory);
        }


        public static QQQMethod CreateQQQMethod(QQQMethodType type, string templateMethod, string outPutMethodPath, DataTable dtTransitions)
        {
            const string traceKey = "QQQMethod.CreateQQQMethod";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            try
            {

                // Check if method is ok (should be .m)
                string extension = templateMethod;
                
                // The check passes if ".m" or ".M" occurs anywhere in the path, not only at the
                // end: "C:\a.mx" passes and "C:\Template" throws. Both operands are evaluated,
                // because & does not short-circuit.
                if( !extension.Contains(".m") &
                    !extension.Contains(".M"))
                {
                    throw new Exception("Invalid method name : invalid argument to CreateMethod()");
                }

                //validating templetemethodpath and outputmethodpath

                if(string.Compare(templateMethod , outPutMethodPath, true) == 0)
                {
                    // The paths are compared as plain strings, ignoring case only, so "C:\A.m" and
                    // "c:\a.M" are caught but "C:\A.m\" and "C:\A.m" are not. Without this guard,
                    // SaveTo would delete the template folder before copying from it.
                    throw new Exception("Path of input template method is same as path of output method. ");
                }
             
                QQQMethod qqqMethod = null;
                
                // Only MRM yields an instance, already saved by its constructor. PISCAN and MS2SIM
                // throw, and any other value returns null.
                switch( type )
                {
                    case QQQMethodType.MRM:
                        qqqMethod = new QQQMRMMethod(templateMethod, outPutMethodPath, dtTransitions);
                        break;

                    case QQQMethodType.PISCAN:
                        throw new Exception("Creating QQQ method of type PIScan is not yet implemented..");

                    case QQQMethodType.MS2SIM:
                        throw new Exception("Creating QQQ method of type MS2Sim is not yet implemented..");
                        
                    default:
                        qqqMethod = null;
                        break;
                }

                return qqqMethod;
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            }
        }

        public static QQQMethod CreateQQQMethod(QQQMethodType type, string templateMethod, string outPutMethodPath, string xmlTransitions)
        {
            const string traceKey = "QQQMethodFactory.CreateQQQMethod";
            TallalorVoyTrace.TraceMe.Entry(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            try
            {
                DataSet ds = new DataSet();
                // ReadXml infers the schema, and the first table becomes the transitions. XML that
                // yields no table makes Tables[0] throw.
                ds.ReadXml(new MemoryStream(Encoding.UTF8.GetBytes(xmlTransitions)));
                DataTable dtTransitions = ds.Tables[0];
                return CreateQQQMethod(type, templateMethod, outPutMethodPath, dtTransitions);
            }
            catch (ApplicationException ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, ex);
                throw;
            }
            catch (System.Exception ex)
            {
                TallalorVoyTrace.TraceMe.TraceException(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey, ex);
                throw;
            }
            finally
            {
                TallalorVoyTrace.TraceMe.Exit(TallalorVoyTrace.TRACE_LVL_INFORMATION, traceKey);
            }
        }
    }
}
