/*
 * Maps an integer ion-source code to display text for WPF bindings, in one direction only.
 */
using System;
using System.Windows.Data;

namespace Agilent.MassSpectrometry.LCMSAcquisition.StatusConverters
{
    public class IonSourceToText : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,System.Globalization.CultureInfo culture)
        {
            String retVal = string.Empty;
            // The value must be a boxed int: null or any other type throws during this unboxing
            // cast.
            int val = (int)value;
            // Codes 0 through 6 and 10 have names; 7, 8, 9 and any other number fall to the
            // default, e.g. 10 gives "AJS ESI" while 8 gives "Unknown".
            switch (val)
            {
                case 0:
                    {
                        retVal = "ESI";
                        break;
                    }
                case 1:
                    {
                        retVal = "APCI";
                        break;
                    }
                case 2:
                    {
                        retVal = "APPI";
                        break;
                    }
                case 3:
                    {
                        retVal = "Multimode";
                        break; 
                    }
                case 4:
                    {
                        retVal = "Nano ESI";
                        break;
                    }
                case 5:
                    {
                        retVal = "HPLC Chip";
                        break;
                    }
                case 6:
                    {
                        retVal = "MALDI";
                        break;
                    }
                case 10:
                    {
                        retVal = "AJS ESI";
                        break;
                    }

                default:
                    {
                        retVal = "Unknown";
                        break;
                    }
            }

            return retVal;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting text back to a code is not supported, so bindings using this converter
            // must not write back to the source.
            throw new NotSupportedException();
        }
    }
}
