/*
 * Maps a QQQMethodType to the matching QQQMethod subclass and constructs it. Each construction
 * copies the template method folder to disk, so every successful call has that side effect. An
 * unknown type returns null instead of throwing.
 */
using System;
namespace Agilent.MassSpectrometry.Optimator.Optimizer
{
    class QQQMethodFactory
    {
        public QQQMethod CreateMethod(QQQMethodType type, OptimatorRunData pRunData, string templateMethod, string outDirPath)
        {
            try
            {
                if(pRunData == null)
                    throw new ArgumentNullException();
                // The name only has to contain .m or .M somewhere, not end with it. A null
                // templateMethod throws NullReferenceException here.
                if ((!templateMethod.Contains(".m") & !templateMethod.Contains(".M")))
                    throw new OptimizerException("Invalid method name : invalid argument to CreateMethod()");

                QQQMethod methodToReturn = null;
			
                QQQMethodType mType = type;
                switch(mType)
                {
                    case QQQMethodType.MRM:
                        methodToReturn = new QQQMRMMethod(pRunData, templateMethod, outDirPath);
                        break;
                    case QQQMethodType.DYNAMICMRM:
                        methodToReturn = new QQQDynamicMRMMethod(pRunData, templateMethod, outDirPath);
                        break;
                    case QQQMethodType.PISCAN:
                        methodToReturn = new QQQPIScanMethod(pRunData, templateMethod, outDirPath);
                        break;
                    case QQQMethodType.MS2SIM:
                        methodToReturn = new QQQMS2SIMMethod(pRunData, templateMethod, outDirPath);
                        break;
                    case QQQMethodType.PISCAN_NARROW:
                        methodToReturn = new QQQPIScanNarrowMethod(pRunData, templateMethod, outDirPath);
                        break;
                    default:
                        {
                            // Callers must check for null, since no exception signals an
                            // unsupported type.
                            methodToReturn = null;
                            break;
                        }
                }
                return methodToReturn;
            }// try
            catch(Exception)
            {
                throw;
            }
        }// CreateMethod()
    }// QQQMethodFactory
}// namespace Agilent.MassSpectrometry.Optimator.Optimizer
