/*
 * Converts a sequence of actual data items into a DSActuals data set, adding one Actuals row per
 * item in input order.
 */
using System.Collections.Generic;
using Agilent.MassSpectrometry.LCMSAcquisition.Actual;

namespace Agilent.MassSpectrometry.LCMSAcquisition.SelriTra
{
    /// <summary>
    /// Utility methods required while implementing ActualsPane.
    /// </summary>
    internal static class Utility
    {
        public static DSActuals ConvertToDataSet(IEnumerable<IActualData> actualData)
        {
            DSActuals ds = new DSActuals();

            // A null sequence gives an empty data set rather than an exception.
            if (actualData == null)
            {
                return ds;
            }
            else
            {
                DSActuals.ActualsDataTable dt = ds.Actuals;

                //now load all actual data to data table.

                foreach (IActualData data in actualData)
                {
                    DSActuals.ActualsRow row = dt.NewActualsRow();
                    row.ActualId = data.ActualId;
                    row.DeviceId = data.DeviceId;
                    row.Parameter = data.Title;
                    // A null value gives an empty string and drops the unit; otherwise the unit
                    // follows after a space, so 5 with unit "bar" becomes "5 bar", and an empty
                    // unit leaves just "5".
                    row.Value = data.Value == null ? string.Empty : data.Value.ToString() + (string.IsNullOrEmpty(data.Unit) ? string.Empty : " " + data.Unit);
                    row.UniqueId = data.Id;
                    dt.AddActualsRow(row);
                }
                return ds;
            }
        }
    }
}
