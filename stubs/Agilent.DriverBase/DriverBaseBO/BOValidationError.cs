// Stand-in for the LC driver framework's validation error record (outside code).
using System;

namespace Agilent.DriverBase.DriverBaseBO
{
    public class BOValidationError
    {
        public BOValidationError(string propertyName, string message, object businessObject, object root)
            : this(propertyName, propertyName, null, message, businessObject, root)
        {
        }

        public BOValidationError(string propertyName, string propertyPath, double[] values, string message, object businessObject, object root)
        {
            PropertyName = propertyName;
            PropertyPath = propertyPath;
            Values = values ?? new double[0];
            Message = message;
            BusinessObject = businessObject;
            Root = root;
        }

        public string PropertyName { get; private set; }
        public string PropertyPath { get; private set; }
        public Array Values { get; private set; }
        public string Message { get; set; }
        public string Unit { get; set; }
        public object BusinessObject { get; private set; }
        public object Root { get; private set; }

        public override string ToString()
        {
            return PropertyPath + ": " + Message;
        }
    }
}
