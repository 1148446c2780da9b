/*
 * Holds three boolean settings behind the IRCInitializeDeviceFlags interface, each stored in its
 * own private field and returned or overwritten directly, with no validation or side effects.
 */
using Agilent.RapidControl.DataInterfaces;

internal class IRCInitializeDeviceFlagsDataObject : IRCInitializeDeviceFlags
{
    /// <summary>
    /// Each flag starts false, so a new instance has none set until a caller assigns it.
    /// </summary>
    private bool m_BaselineCheck = false;
    private bool m_Preview = false;
    private bool m_Shutdown = false;

    #region IRCInitializeDeviceFlags Members

    public bool BaselineCheck
    {
        get
        {
            return m_BaselineCheck;
        }
        set
        {
            m_BaselineCheck = value;
        }
    }

    public bool Preview
    {
        get
        {
            return m_Preview;
        }
        set
        {
            m_Preview = value;
        }
    }

    public bool Shutdown
    {
        get
        {
            return m_Shutdown;
        }
        set
        {
            m_Shutdown = value;
        }
    }
    #endregion
}
