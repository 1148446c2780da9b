/*
 * Template base for column providers: the public GetColumns passes its settings string straight to
 * the subclass's GetCustomColumnsCore and returns that array unchanged.
 */
using System;
using System.Runtime.InteropServices;


namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    [ComVisible(false)]
    public abstract class ColumnProvider : MarshalByRefObject, IColumnProvider
    {
        protected abstract IWorklistColumn[] GetCustomColumnsCore(string settings);

        public IWorklistColumn[] GetColumns(string settings)
        {
            return GetCustomColumnsCore(settings);
        }        
    }
}
