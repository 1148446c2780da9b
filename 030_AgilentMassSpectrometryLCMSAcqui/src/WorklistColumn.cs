/*
 * Describes one worklist column: a required name and display name, a data type, an optional
 * default value, whether multiple instances are allowed, and an optional validator and input
 * control that callers fetch through GetValueValidator and GetInputControl. Every constructor
 * chains to the full one, which receives String, false and nulls for the arguments a shorter
 * overload omits.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;



namespace Agilent.MassSpectrometry.LCMSAcquisition.Worklist.Extensions
{
    [ComVisible(true)]
    [Guid("D3EDDFCC-C316-416e-AEF6-96B10670490E")]
    public class WorklistColumn : MarshalByRefObject, IWorklistColumn
    {
        #region Fields

        private string _name;
        private string _displayName;
        private ColumnDataType _columnDataType;
        private string _defaultValue;
        private bool _multiInstanceSupported;
        private IColumnValueValidator _valueValidator;
        private IColumnInputControl _inputControl;

        #endregion

        #region Constructors

        public WorklistColumn(string name, string displayName)
            : this(name, displayName, ColumnDataType.String, false, null, null)
        { }
        public WorklistColumn(string name, string displayName, ColumnDataType columnDataType)
            : this(name, displayName, columnDataType, false, null, null)
        { }
        public WorklistColumn(string name, string displayName, ColumnDataType columnDataType,
            bool multiInstanceSupported)
            : this(name, displayName, columnDataType, multiInstanceSupported, null, null)
        { }
        public WorklistColumn(string name, string displayName, ColumnDataType columnDataType,
            bool multiInstanceSupported, IColumnValueValidator valueValidator)
            : this(name, displayName, columnDataType, multiInstanceSupported, valueValidator, null)
        { }
        /// <summary>
        /// Name and display name are checked first, then the input control through its property
        /// setter, so a bad argument throws before any field is assigned.
        /// </summary>
        public WorklistColumn(string name, string displayName, ColumnDataType columnDataType,
            bool multiInstanceSupported, IColumnValueValidator valueValidator, IColumnInputControl inputControl)
        {
            ThrowHelper.ThrowIfNullOrEmpty(name, "name", "Custom column name should not be null or empty.");
            ThrowHelper.ThrowIfNullOrEmpty(displayName, "displayName", "Custom column display name should not be null or empty.");

            InputControl = inputControl;

            _name = name;
            _displayName = displayName;

            _columnDataType = columnDataType;
            _multiInstanceSupported = multiInstanceSupported;
            _valueValidator = valueValidator;
            _inputControl = inputControl;
        }

        #endregion

        #region Properties

        public string Name { get { return _name; } }
        /// <summary>
        /// The display name can be changed later but, as in the constructor, not to null or empty.
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                ThrowHelper.ThrowIfNullOrEmpty(value, "value", "Custom column diusplay name should not be null or empty.");
                _displayName = value;
            }
        }
        public ColumnDataType ColumnType
        {
            get { return _columnDataType; }
            set { _columnDataType = value; }
        }
        /// <summary>
        /// Plain text with no check; it is null until something sets it, as DeviceColumnProvider
        /// does from a key's default value.
        /// </summary>
        public string DefaultDataValue
        {
            get { return _defaultValue; }
            set { _defaultValue = value; }
        }
        /// <summary>
        /// Fixed at construction, since there is no setter.
        /// </summary>
        public bool MultiInstanceSupported { get { return _multiInstanceSupported; } }
        public string SystemName { get; set; }

        #endregion

        #region Interface implementation

        public IColumnInputControl GetInputControl()
        {
            return _inputControl;
        }

        public IColumnValueValidator GetValueValidator()
        {
            return _valueValidator;
        }

        /// <summary>
        /// Falls back to an error marker built from the base ToString when Name is null.
        /// </summary>
        public override string ToString()
        {
            return (this.Name != null ? this.Name : ("<#Error: " + base.ToString() + ">"));
        }

        #endregion

        #region Protected members

        /// <summary>
        /// Unlike GetValueValidator, this lets derived classes and the assembly replace the
        /// validator after construction, as DeviceColumnProvider does.
        /// </summary>
        protected internal IColumnValueValidator ValueValidator
        {
            get { return _valueValidator; }
            set { _valueValidator = value; }
        }

        /// <summary>
        /// Any non-null control must derive from the Windows Forms Control class, otherwise
        /// ThrowHelper is asked to throw; null is accepted and clears the control.
        /// </summary>
        protected internal IColumnInputControl InputControl
        {
            get { return _inputControl; }
            set
            {
                ThrowHelper.ThrowArgumentExceptionIf(value != null && value as Control == null, "value",
                    "ICustomColumnInputControl object must derive from 'System.Windows.Forms.Control' class.");

                _inputControl = value;
            }
        }

        #endregion
    }
}
