namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    using Agilent.MassSpectrometry.LCMSAcquisition.AgtVoyTrace;
    using Agilent.RapidControl.KeyValueIdentificationInterfaces;
    using Agilent.RapidControl.KeyValueInterfaces;

    using System;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Column helper.
    /// </summary>
    internal static class Helper
    {
        /// <summary>
        /// Small serializable carriers for typed values, passed to the instrument's validation
        /// interface.
        /// </summary>
        [Serializable]
        private class BoolValue : IRCKeyValueBool
        {
            public string ID { get; set; }

            public bool Value { get; set; }

            public override string ToString()
            {
                return string.Format("BoolValue: ID-{0}, Value-{1}", this.ID, this.Value.ToString());
            }
        }

        [Serializable]
        private class IntValue : IRCKeyValueInt
        {
            public string ID { get; set; }

            public int Value { get; set; }

            public override string ToString()
            {
                return string.Format("IntValue: ID-{0}, Value-{1}", this.ID, this.Value.ToString());
            }
        }

        [Serializable]
        private class DoubleValue : IRCKeyValueDouble
        {
            public string ID { get; set; }

            public double Value { get; set; }

            public override string ToString()
            {
                return string.Format("DoubleValue: ID-{0}, Value-{1}", this.ID, this.Value.ToString());
            }
        }

        [Serializable]
        private class StringValue : IRCKeyValueString
        {
            public string ID { get; set; }

            public string Value { get; set; }

            public override string ToString()
            {
                return string.Format("StringValue: ID-{0}, Value-{1}", this.ID, this.Value);
            }
        }

        /// <summary>
        /// Tries to convert the column value call result string (string value from UI) to an IRCKeyValue instance.
        /// </summary>
        /// <param name="keyInfo">RC column provider object containing information about column value type.</param>
        /// <param name="stringValue">String value from RC column provider.</param>
        /// <param name="value">An IRCKeyValue instance representing a specific RC column value type.</param>
        /// <param name="errorMessage">A detailed error message.</param>
        /// <returns>
        ///   <c>true</c> if RCKeyValue column value created successfully; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>RC clumns are of typed-values, however UI returns the custom columns as strings. 
        /// This methods identify the RCKeyValue and sets value to matching IRCKeyValue implementation.</remarks>
        public static bool TryCreateValue(IRCKeyIdentification keyInfo, string stringValue, out IRCKeyValue value, out string errorMessage)
        {
            value = null;
            errorMessage = string.Empty;

            // If string is empty, it is an valid and expected input. Just return as valid value (nothing to do).
            if (string.IsNullOrEmpty(stringValue))
            {
                return true;
            }

            bool isValidValue = false;

            // UI can send values in any culture format. Integer and double values may contain culture specific decimal and sperator seperators. 
            CultureInfo invariantCultureInfo = CultureInfo.InvariantCulture;
            // Parsing tries invariant culture first, then the UI culture. With a comma as the
            // decimal separator, "1,5" fails the double parse in invariant culture and then parses
            // as 1.5 in that culture.
            CultureInfo uiCulture = (System.Globalization.CultureInfo.CurrentUICulture ?? CultureInfo.CurrentCulture) ?? new CultureInfo("en-US");
            CultureInfo[] cultures = new[] { invariantCultureInfo, uiCulture };

            if (keyInfo is IRCKeyIdentificationInt)
            {
                int intValue;
                // The invariant culture takes a plain integer only. NumberStyles.Number then lets
                // through the UI culture's thousands separators and decimal point, but int.TryParse
                // still rejects a non-zero fraction, so "1,000" gives 1000 and "1.5" fails with a
                // dot decimal, and "1.000" gives 1000 and "1,5" fails with a comma decimal.
                NumberStyles intStyle = NumberStyles.Integer;
                foreach (var info in cultures)
                {
                    if (int.TryParse(stringValue, intStyle, info, out intValue))
                    {
                        value = new IntValue() { ID = keyInfo.ID, Value = intValue }; 
                        isValidValue = true;
                        break;
                    }
                    intStyle = NumberStyles.Number;
                }

                if (!isValidValue)
                {
                    errorMessage = string.Format(Properties.Resources.UserMsg_Validation_Invalid_IntegerValue, stringValue);
                }
            }
            else if (keyInfo is IRCKeyIdentificationDouble)
            {
                double doubleValue;
                foreach (var info in cultures)
                {
                    if (double.TryParse(stringValue, NumberStyles.Float, info, out doubleValue))
                    {
                        value = new DoubleValue() { ID = keyInfo.ID, Value = doubleValue };
                        isValidValue = true;
                        break;
                    }
                }

                if (!isValidValue)
                {
                    errorMessage = string.Format(Properties.Resources.UserMsg_Validation_Invalid_DoubleValue, stringValue);
                }
            }
            else if (keyInfo is IRCKeyIdentificationBool)
            {
                bool boolValue;
                // bool.TryParse takes only "True" or "False" in any case, with surrounding
                // whitespace. It ignores culture and rejects "1" and "0".
                if (bool.TryParse(stringValue, out boolValue))
                {
                    value = new BoolValue() { ID = keyInfo.ID, Value = boolValue };
                    isValidValue = true;
                }
                
                if (!isValidValue)
                {
                    errorMessage = string.Format(Properties.Resources.UserMsg_Validation_Invalid_BooleanValue, stringValue);
                }
            }
            else if (keyInfo is IRCKeyIdentificationString)
            {
                // Any string is accepted as it is.
                value = new StringValue() { ID = keyInfo.ID, Value = stringValue };
                isValidValue = true;
            }
            else
            {
                // Falls back to the ID when the key has no name.
                TraceMe.TraceError(TraceMe.TR_MEDIUM, "Helper.TryCreateValue", "Validation for column '{0}' is not supported by value validator.", keyInfo.Name ?? keyInfo.ID);
                isValidValue = false;
                errorMessage = string.Format(Properties.Resources.Error_Validation_Not_Supported, keyInfo.Name ?? keyInfo.ID);
            }

            return isValidValue;
        }
    }
}
