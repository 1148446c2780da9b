/*
 * Declares the managed view of a COM component and the plumbing that turns its callbacks into .NET
 * events. Calls flow downward: an instrument takes an address string and hands out ZenbeniaModule
 * objects by index or ID. A module hands out ZenbeniaChannel objects by index or name, and a
 * channel opens, closes, writes text or a VARIANT payload, and reads replies with a timeout.
 * Callbacks flow upward: each event provider looks up a connection point on the COM object and
 * advises one sink helper per subscribed handler. Each sink forwards a callback to its delegate.
 * Dispatch IDs, declaration order and marshaling attributes form the contract with the COM side,
 * so they must stay as declared.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace Zenbenia
{
    /// <summary>
    /// ZenbeniaModule.GetChannel and FindChannel return this type, so it is the channel type
    /// callers usually hold.
    /// </summary>
    [TypeLibType((Int16)272)]
    [Guid("C7AAEFCD-4A7B-4BF0-A03D-BD4607F455D1")]
    public interface ZenbeniaChannel : IZenbeniaChannel
    {
        /// <summary>
        /// These members redeclare the base interface members with new and must keep the same
        /// signatures, so that the coclass interface and IZenbeniaChannel stay one contract.
        /// </summary>
        new bool Open();
        new bool Close();
        new bool Write([MarshalAs(UnmanagedType.BStr), In]string Data);
        new bool WriteBinary([MarshalAs(UnmanagedType.Struct), In]object Data);
        /// <summary>
        /// Reply arrives as a VARIANT marshaled to object, so its runtime type depends on what the
        /// COM side stores in it; Timeout is passed through as a plain int.
        /// </summary>
        new bool Read([MarshalAs(UnmanagedType.Struct), Out]out object Reply, [In]int Timeout);
        new bool ReadBinary([MarshalAs(UnmanagedType.Struct), Out]out object Reply, [In]int Timeout);
    }

    /// <summary>
    /// Without an InterfaceType attribute the runtime treats this interface as dual: declaration
    /// order fixes the vtable slots and the DispId values fix late-bound calls, so reordering
    /// members or renumbering them breaks callers on the COM side.
    /// </summary>
    [TypeLibType((Int16)4160)]
    [Guid("0D24534F-AD93-41A3-B86E-7DFA8347F59B")]
    [ComImport()]
    public interface IZenbeniaChannel
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        bool Open();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        bool Close();

        /// <summary>
        /// Text goes out as a BSTR, while WriteBinary below takes a VARIANT, so the two writes
        /// differ in marshaling as well as in name.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        bool Write([MarshalAs(UnmanagedType.BStr), In]string Data);

        /// <summary>
        /// DispId 4 sits below Open's 5 although this member is declared fourth; dispatch IDs are
        /// matched by value, not by position, so the numbers themselves are what must stay fixed.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        bool WriteBinary([MarshalAs(UnmanagedType.Struct), In]object Data);

        /// <summary>
        /// The jump to 16 and 17 for the two reads means the IDs are not a dense range; a new
        /// member must take an unused ID rather than the next number after 7.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        bool Read([MarshalAs(UnmanagedType.Struct), Out]out object Reply, [In]int Timeout);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        bool ReadBinary([MarshalAs(UnmanagedType.Struct), Out]out object Reply, [In]int Timeout);

    }


    /// <summary>
    /// The two values travel as I4 together with a module ID string in FireConfigChange and
    /// OnConfigChange, so they must keep the numbers 0 and 1.
    /// </summary>
    [Guid("92D21500-E808-44EE-8DDB-5AD16779D81D")]
    public enum ConfigChangeReason
    {
        crNewModule = 0,
        crRemovedModule = 1,
    }
    /// <summary>
    /// Comes back through the out parameter of IZenbeniaInstrument2.Connect as an I4. No member is
    /// zero, so default(ConnectError) and any code outside 1 to 8 are legal enum values with no
    /// name, and a switch over this type needs a default branch.
    /// </summary>
    [Guid("A5CA909E-3819-495D-AE74-900112780674")]
    public enum ConnectError
    {
        ceUnspecified = 1,
        ceAddress = 2,
        ceSerial = 3,
        ceLan = 4,
        ceTimeout = 5,
        ceMio = 6,
        ceAccess = 7,
        ceConfig = 8,
    }
    /// <summary>
    /// FireData takes Data by ref as an in/out VARIANT, so a change the callee makes to Data is
    /// seen by the caller after the call; ZenbeniaChannelClass implements this next to the channel
    /// methods.
    /// </summary>
    [ComImport()]
    [InterfaceType((Int16)1)]
    [Guid("5C5A0D2E-F620-4AE7-AD9D-B67655F1A34C")]
    [TypeLibType((Int16)272)]
    public interface IChannelNotify
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireData([MarshalAs(UnmanagedType.Struct), In, Out]ref object Data);
    }

    /// <summary>
    /// Both methods carry the same arguments as OnError and OnConfigChange in
    /// IZenbeniaInstrumentEvents, with the enums marshaled as I4 and the module ID as a BSTR.
    /// </summary>
    [TypeLibType((Int16)272)]
    [Guid("484B46BE-F634-4480-8E9B-41817D0CD31D")]
    [ComImport()]
    [InterfaceType((Int16)1)]
    public interface IInstrumentNotify
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireError([MarshalAs(UnmanagedType.I4), In]ZenbeniaError ErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void FireConfigChange([MarshalAs(UnmanagedType.I4), In]ConfigChangeReason Reason, [MarshalAs(UnmanagedType.BStr), In]string ModuleID);
    }

    /// <summary>
    /// Dispatch IDs 5 to 9 match those in IZenbeniaInstrument2, so a method keeps its ID across both
    /// interfaces.
    /// </summary>
    [TypeLibType((Int16)4160)]
    [Guid("51FED718-938B-4654-81C1-1C297BB2DDEC")]
    [ComImport()]
    public interface IZenbeniaInstrument
    {
        /// <summary>
        /// Only a bool comes back here, with no failure reason; IZenbeniaInstrument2.Connect adds a
        /// ConnectError and an info string.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        bool Connect([MarshalAs(UnmanagedType.BStr), In]string Address);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        bool Disconnect();

        /// <summary>
        /// The returned BSTR has the same type that FindModule takes and that FireConfigChange and
        /// OnConfigChange report as ModuleID.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(7)]
        string GetModuleID([MarshalAs(UnmanagedType.I4), In]int Index);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(8)]
        ZenbeniaModule GetModule([MarshalAs(UnmanagedType.I4), In]int Index);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(9)]
        ZenbeniaModule FindModule([MarshalAs(UnmanagedType.BStr), In]string ModuleID);
    }

    /// <summary>
    /// Codes are not contiguous: 5 and 7 to 99 are skipped and the last two start at 100, so treat
    /// them as fixed identifiers and never compute with them. They arrive as I4 through FireError
    /// and OnError.
    /// </summary>
    [Guid("91077ECD-9901-4C5F-8FC3-9083C0BA68DC")]
    public enum ZenbeniaError
    {
        leUnspecified = 1,
        leEventOverflow = 2,
        leWrongSocket = 3,
        leNoBuffers = 4,
        leSocketFailed = 6,
        leTimeout = 100,
        leOutOfSync = 101,
    }
    /// <summary>
    /// Does not inherit IZenbeniaInstrument, so a reference to one interface cannot be used as the
    /// other without a separate cast, which queries the COM object for this interface.
    /// </summary>
    [TypeLibType((Int16)64)]
    [Guid("927DF166-8978-4709-B6FE-5F45DAB52645")]
    [ComImport()]
    [InterfaceType((Int16)1)]
    public interface IZenbeniaInstrument2
    {
        /// <summary>
        /// NumModules, Connected and Address have getters only; TraceFile, TraceLevel and Timeout
        /// are the three properties that also declare setters.
        /// </summary>
        [DispId(1)]
        int NumModules
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(1)]
            get;
        }
        [DispId(2)]
        bool Connected
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(2)]
            get;
        }
        /// <summary>
        /// Returned as a BSTR, the same marshaled type that Connect takes for its address.
        /// </summary>
        [DispId(4)]
        string Address
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Unlike IZenbeniaInstrument.Connect, this overload also returns a ConnectError code and an
        /// info string alongside the success flag.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        bool Connect([MarshalAs(UnmanagedType.BStr), In]string Address, [MarshalAs(UnmanagedType.I4), Out]out ConnectError ErrorCode, [MarshalAs(UnmanagedType.BStr), Out]out string Info);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        bool Disconnect();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(7)]
        string GetModuleID([MarshalAs(UnmanagedType.I4), In]int Index);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(8)]
        ZenbeniaModule GetModule([MarshalAs(UnmanagedType.I4), In]int Index);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(9)]
        ZenbeniaModule FindModule([MarshalAs(UnmanagedType.BStr), In]string ModuleID);

        /// <summary>
        /// Getter and setter share DispId 10 and differ only in direction; TraceLevel does the same
        /// with 11 and Timeout with 3.
        /// </summary>
        [DispId(10)]
        string TraceFile
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(10)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In, MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(10)]
            set;
        }

        [DispId(11)]
        int TraceLevel
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(11)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(11)]
            set;
        }

        /// <summary>
        /// Declared last but numbered 3, between Connected (2) and Address (4), so in this
        /// interface DispIds follow no declaration order either.
        /// </summary>
        [DispId(3)]
        int Timeout
        {
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            get;
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
            [DispId(3)]
            set;
        }
    }

    /// <summary>
    /// The redeclared members repeat the base dispatch layout, and their return type is
    /// ZenbeniaChannel, so callers get the coclass interface.
    /// </summary>
    [TypeLibType((Int16)272)]
    [Guid("8229D60D-7165-4853-9BA3-2EA06A6BEBBF")]
    public interface ZenbeniaModule : IZenbeniaModule
    {
        [return: MarshalAs(UnmanagedType.BStr)]
        new string GetChannelName([MarshalAs(UnmanagedType.I4), In]int Index);

        [return: MarshalAs(UnmanagedType.Interface)]
        new ZenbeniaChannel GetChannel([MarshalAs(UnmanagedType.I4), In]int Index);

        [return: MarshalAs(UnmanagedType.Interface)]
        new ZenbeniaChannel FindChannel([MarshalAs(UnmanagedType.BStr), In]string Name);
    }

    /// <summary>
    /// Like IZenbeniaChannel it has no InterfaceType attribute and is dual. Its DispIds 4 to 6 only
    /// need to be unique within this interface, so they do not clash with the instrument's.
    /// </summary>
    [TypeLibType((Int16)4160)]
    [Guid("408A2074-B494-425E-AC8D-201007B31F5E")]
    [ComImport()]
    public interface IZenbeniaModule
    {
        /// <summary>
        /// The name comes back as a BSTR, the same marshaled type that FindChannel takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispId(4)]
        string GetChannelName([MarshalAs(UnmanagedType.I4), In]int Index);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(5)]
        ZenbeniaChannel GetChannel([MarshalAs(UnmanagedType.I4), In]int Index);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(6)]
        ZenbeniaChannel FindChannel([MarshalAs(UnmanagedType.BStr), In]string Name);
    }

    /// <summary>
    /// Creating this class with new activates the COM class identified by its Guid. Each extern
    /// method is bound by the runtime to that COM object, with DispIds that repeat
    /// IZenbeniaChannel's. ComSourceInterfaces names IZenbeniaChannelEvents as the outgoing
    /// interface whose OnData calls reach managed handlers.
    /// </summary>
    [TypeLibType((Int16)2)]
    [ComSourceInterfaces("Zenbenia.IZenbeniaChannelEvents\0\0")]
    [ClassInterface((Int16)0)]
    [Guid("58FCAD2C-520A-460B-AC6C-8D8EE5CE7CF3")]
    [ComImport()]
    public class ZenbeniaChannelClass : IZenbeniaChannel, ZenbeniaChannel, IZenbeniaChannelEvents_Event, IChannelNotify
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(5)]
        public extern virtual bool Open();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(6)]
        public extern virtual bool Close();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(7)]
        public extern virtual bool Write([MarshalAs(UnmanagedType.BStr), In]string Data);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(4)]
        public extern virtual bool WriteBinary([MarshalAs(UnmanagedType.Struct), In]object Data);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(16)]
        public extern virtual bool Read([MarshalAs(UnmanagedType.Struct), Out]out object Reply, [In]int Timeout);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(17)]
        public extern virtual bool ReadBinary([MarshalAs(UnmanagedType.Struct), Out]out object Reply, [In]int Timeout);

        /// <summary>
        /// Implements IChannelNotify on the same COM object; Data is passed by ref as an in/out
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public extern virtual void FireData([MarshalAs(UnmanagedType.Struct), In, Out]ref object Data);



    }


    /// <summary>
    /// The COM object calls OnData on each advised sink; IZenbeniaChannelEvents_SinkHelper
    /// implements it and forwards each call to a delegate.
    /// </summary>
    [TypeLibType((Int16)4096)]
    [Guid("8ED4579D-956A-4FCE-A8B1-53828AECC92D")]
    [ComImport()]
    [InterfaceType((Int16)2)]
    public interface IZenbeniaChannelEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnData([MarshalAs(UnmanagedType.Struct), In, Out]ref object Data);
    }

    /// <summary>
    /// Implemented by IZenbeniaInstrumentEvents_SinkHelper; the source picks the method by DispId 1
    /// or 2, so those numbers must stay.
    /// </summary>
    [TypeLibType((Int16)4096)]
    [Guid("52F03354-0B99-4B14-AF05-7DAEA31E676F")]
    [ComImport()]
    [InterfaceType((Int16)2)]
    public interface IZenbeniaInstrumentEvents
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(1)]
        void OnError([MarshalAs(UnmanagedType.I4), In]ZenbeniaError ErrorCode);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [DispId(2)]
        void OnConfigChange([MarshalAs(UnmanagedType.I4), In]ConfigChangeReason Reason, [MarshalAs(UnmanagedType.BStr), In]string ModuleID);
    }

    /// <summary>
    /// These delegates are kept out of COM with ComVisible(false); their parameter lists mirror the
    /// event methods, so a sink can forward arguments unchanged, including OnData's ref Data.
    /// </summary>
    [ComVisible(false)]
    public delegate void IZenbeniaChannelEvents_OnDataEventHandler([MarshalAs(UnmanagedType.Struct), In, Out]ref object Data);

    [ComVisible(false)]
    public delegate void IZenbeniaInstrumentEvents_OnConfigChangeEventHandler([MarshalAs(UnmanagedType.I4), In]ConfigChangeReason Reason, [MarshalAs(UnmanagedType.BStr), In]string ModuleID);

    [ComVisible(false)]
    public delegate void IZenbeniaInstrumentEvents_OnErrorEventHandler([MarshalAs(UnmanagedType.I4), In]ZenbeniaError ErrorCode);

    /// <summary>
    /// One instance is made per subscribed handler and advised on its own. Each instance has both
    /// delegate fields, but each add accessor sets only one, so the other method on that sink finds
    /// null and does nothing.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public sealed class IZenbeniaInstrumentEvents_SinkHelper : IZenbeniaInstrumentEvents
    {
        public IZenbeniaInstrumentEvents_OnErrorEventHandler m_OnErrorDelegate;

        public IZenbeniaInstrumentEvents_OnConfigChangeEventHandler m_OnConfigChangeDelegate;

        /// <summary>
        /// Cookie returned by Advise; the remove accessors pass it to Unadvise to detach exactly
        /// this sink.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only this assembly creates sinks; the providers' add accessors do so.
        /// </summary>
        internal IZenbeniaInstrumentEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnErrorDelegate = null;
            this.m_OnConfigChangeDelegate = null;
        }

        #region IZenbeniaInstrumentEvents Members

        /// <summary>
        /// Because of this null check, a sink created for OnConfigChange ignores error callbacks.
        /// </summary>
        public void OnError(ZenbeniaError errorCode)
        {
            if ((this.m_OnErrorDelegate != null))
            {
                this.m_OnErrorDelegate(errorCode);
            }
        }

        /// <summary>
        /// Ignored on a sink created for OnError, since m_OnConfigChangeDelegate stays null there.
        /// </summary>
        public void OnConfigChange(ConfigChangeReason reason, string moduleId)
        {
            if ((this.m_OnConfigChangeDelegate != null))
            {
                this.m_OnConfigChangeDelegate(reason, moduleId);
            }
        }

        #endregion
    }

    internal sealed partial class IZenbeniaInstrumentEvents_EventProvider : IZenbeniaInstrumentEvents_Event, IDisposable
    {
        /// <summary>
        /// Set once by the constructor; Init asks it for a connection point each time the provider
        /// goes from no handlers to one.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Holds the live sinks of both events; it is null before the first add and again after the
        /// last remove, and the remove accessors treat null as nothing to detach.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;

        /// <summary>
        /// Null doubles as the not-initialized flag that the add accessors check before calling
        /// Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Runs under the provider's lock from an add accessor. A failed lookup throws out of that
        /// accessor, and its finally still releases the lock.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The IID is built from 16 raw bytes in the order that Guid(byte[]) expects; changing
            // any byte points the lookup at a different interface.
            System.Guid tmpIID = new System.Guid(new byte[] { (byte)84, (byte)51, (byte)240, (byte)82, (byte)153, (byte)11, (byte)20, (byte)75, (byte)175, (byte)5, (byte)125, (byte)174, (byte)163, (byte)30, (byte)103, (byte)111 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public event IZenbeniaInstrumentEvents_OnErrorEventHandler OnError
        {
            add
            {
                // Locking the provider itself serializes every add and remove of both events
                // against each other.
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        // Lazy setup runs on the first add, and again after the last remove has
                        // released the connection point.
                        this.Init();
                    }
                    IZenbeniaInstrumentEvents_SinkHelper tmpSink = new IZenbeniaInstrumentEvents_SinkHelper();
                    int tmpCookie;
                    // If Advise throws, the sink is neither given its delegate nor listed, and the
                    // finally still releases the lock.
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                    tmpSink.m_dwCookie = tmpCookie;
                    tmpSink.m_OnErrorDelegate = value;
                    // Each add makes its own sink and cookie, so adding the same handler twice
                    // advises two sinks and raises it twice per error.
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    // Null means no handler was added or the last one was removed; removing is
                    // then a no-op.
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int tmpCount = this.m_aEventSinkHelpers.Count;
                        int tmpIndex = 0;
                        // Finds the first sink whose delegate Equals the handler and detaches only
                        // that sink, so a handler added twice needs two removes; a handler never
                        // added matches nothing.
                        for (
                        ; (tmpIndex < tmpCount); 
                        )
                        {
                            IZenbeniaInstrumentEvents_SinkHelper tmpSink = ((IZenbeniaInstrumentEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if (((tmpSink.m_OnErrorDelegate != null) 
                                        && tmpSink.m_OnErrorDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                // tmpCount is the count before RemoveAt. With two sinks it is 2
                                // and the connection point stays. With one it is 1, the list is
                                // now empty, so the point is released, both fields go null, and
                                // the next add calls Init again.
                                if ((tmpCount <= 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                // Leaving at once also stops the loop from indexing with tmpCount
                                // after RemoveAt has shrunk the list.
                                break;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// Uses the same add and remove logic as OnError and the same connection point and sink
        /// list, but stores and matches m_OnConfigChangeDelegate.
        /// </summary>
        public event IZenbeniaInstrumentEvents_OnConfigChangeEventHandler OnConfigChange
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    IZenbeniaInstrumentEvents_SinkHelper tmpSink = new IZenbeniaInstrumentEvents_SinkHelper();
                    int tmpCookie;
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                    tmpSink.m_dwCookie = tmpCookie;
                    tmpSink.m_OnConfigChangeDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int tmpCount = this.m_aEventSinkHelpers.Count;
                        int tmpIndex = 0;
                        for (
                        ; (tmpIndex < tmpCount); 
                        )
                        {
                            IZenbeniaInstrumentEvents_SinkHelper tmpSink = ((IZenbeniaInstrumentEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if (((tmpSink.m_OnConfigChangeDelegate != null) 
                                        && tmpSink.m_OnConfigChangeDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                // The list also holds OnError sinks, so with one of each, removing
                                // this handler sees tmpCount 2 and keeps the connection point; it
                                // is released only when the removed sink was the last of either
                                // kind.
                                if ((tmpCount <= 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// The cast happens here, so an object without IConnectionPointContainer fails at
        /// construction rather than at the first add; no connection point is looked up until a
        /// handler is added.
        /// </summary>
        public IZenbeniaInstrumentEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        #region IDisposable Members

        /// <summary>
        /// Invokes the Finalize method declared on object through reflection, then suppresses
        /// finalization of this provider.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

    /// <summary>
    /// Channel counterpart of IZenbeniaInstrumentEvents_SinkHelper with a single delegate, which
    /// the OnData add accessor sets on every sink it creates.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IZenbeniaChannelEvents_SinkHelper : IZenbeniaChannelEvents
    {
        public IZenbeniaChannelEvents_OnDataEventHandler m_OnDataDelegate;

        public int m_dwCookie;

        internal IZenbeniaChannelEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_OnDataDelegate = null;
        }

        #region IZenbeniaChannelEvents Members

        /// <summary>
        /// data goes on by ref, so a change the handler makes returns to the COM caller through the
        /// in/out VARIANT.
        /// </summary>
        public void OnData(ref object data)
        {
            if ((this.m_OnDataDelegate != null))
            {
                this.m_OnDataDelegate(ref data);
            }
        }

        #endregion
    }

    internal sealed partial class IZenbeniaChannelEvents_EventProvider : IZenbeniaChannelEvents_Event, IDisposable
    {
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;

        private System.Collections.ArrayList m_aEventSinkHelpers;

        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Same setup as the instrument provider's Init, with its own 16-byte IID.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            System.Guid tmpIID = new System.Guid(new byte[] { (byte)157, (byte)87, (byte)212, (byte)142, (byte)106, (byte)149, (byte)206, (byte)79, (byte)168, (byte)177, (byte)83, (byte)130, (byte)138, (byte)236, (byte)201, (byte)45 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref tmpIID, out tmpConnectionPoint);
            m_ConnectionPoint = ((System.Runtime.InteropServices.ComTypes.IConnectionPoint)(tmpConnectionPoint));
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Mirrors OnError's accessors, but this list holds only OnData sinks, so the connection
        /// point is released exactly when the last OnData handler is removed.
        /// </summary>
        public event IZenbeniaChannelEvents_OnDataEventHandler OnData
        {
            add
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_ConnectionPoint == null))
                    {
                        this.Init();
                    }
                    IZenbeniaChannelEvents_SinkHelper tmpSink = new IZenbeniaChannelEvents_SinkHelper();
                    int tmpCookie;
                    this.m_ConnectionPoint.Advise(tmpSink, out tmpCookie);
                    tmpSink.m_dwCookie = tmpCookie;
                    tmpSink.m_OnDataDelegate = value;
                    this.m_aEventSinkHelpers.Add(tmpSink);
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
            remove
            {
                System.Threading.Monitor.Enter(this);
                try
                {
                    if ((this.m_aEventSinkHelpers != null))
                    {
                        int tmpCount = this.m_aEventSinkHelpers.Count;
                        int tmpIndex = 0;
                        for (
                        ; (tmpIndex < tmpCount); 
                        )
                        {
                            IZenbeniaChannelEvents_SinkHelper tmpSink = ((IZenbeniaChannelEvents_SinkHelper)(this.m_aEventSinkHelpers[tmpIndex]));
                            if (((tmpSink.m_OnDataDelegate != null) 
                                        && tmpSink.m_OnDataDelegate.Equals(value)))
                            {
                                this.m_aEventSinkHelpers.RemoveAt(tmpIndex);
                                this.m_ConnectionPoint.Unadvise(tmpSink.m_dwCookie);
                                if ((tmpCount <= 1))
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                    this.m_ConnectionPoint = null;
                                    this.m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            tmpIndex = (tmpIndex + 1);
                        }
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(this);
                }
            }
        }

        /// <summary>
        /// As in the instrument provider, the container is cast at once and the connection point
        /// waits for the first add.
        /// </summary>
        public IZenbeniaChannelEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = ((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)(container));
        }

        #region IDisposable Members

        /// <summary>
        /// Same reflective Finalize call and SuppressFinalize as the instrument provider's Dispose.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }

        #endregion
    }

}
