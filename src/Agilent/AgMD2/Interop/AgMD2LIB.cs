/*
 * Declares managed COM interfaces for driving a waveform-acquisition instrument: identity and
 * options, control I/O lookup, logic-device register and memory access, acquisition setup,
 * per-channel waveform fetches, triggering, calibration and clocks. Each interface is ComImport
 * with an IUnknown-only layout, so the runtime calls native methods by vtable slot in the order
 * members are declared, and TypeIdentifier lets it match each interface by GUID with the same type
 * declared elsewhere. The collection interfaces share one pattern: Count bounds a loop over the
 * Name indexer, which turns a position into a name, and get_Item turns that name into the child
 * interface. Enum-valued settings travel as plain ints, and bulk data comes back in SAFEARRAYs
 * marshaled to .NET arrays. Warning 1591 is suppressed because most public members carry no XML
 * doc comment.
 */
#pragma warning disable 1591

namespace Agilent.AgMD2.Interop
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// <para>Contains methods and properties that return control input/output connections to the driver for the instrument.</para>
    /// </summary>
    [ComImport()]
    [Guid("789288BF-51C3-4371-ADB7-D7C12CC1FAA6")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2ControlIOs
    {
        
        /// <summary>
        /// IndexerName renames this indexer's accessor to get_Name, so the position-to-name lookup
        /// does not take the Item name used by the get_Item method below, while C# callers still
        /// write controlIOs[i].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Name")]
        [DispId(1610678273)]
        string this[[In] int Index] {
            // InternalCall leaves the body to the runtime, which forwards the call through the COM
            // object's vtable and converts the returned BSTR to a .NET string.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Sends the name in as a BSTR and returns the child as an interface pointer wrapped by the
        /// runtime; SpecialName sets the metadata flag used for accessor-style members.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        AgMD2ControlIO get_Item([In(), MarshalAs(UnmanagedType.BStr)] string Name);
    }
    
    /// <summary>
    /// Declares no members, so a returned object can be held, passed on or cast to another COM
    /// interface, but offers no calls through this type.
    /// </summary>
    [ComImport()]
    [Guid("2090510F-7E7F-4558-8E71-D7C3C5C1987B")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface AgMD2ControlIO
    {
    }
    
    [ComImport()]
    [Guid("40B7B94F-C124-4DBD-ABDB-1A09D806E72A")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2InstrumentInfo
    {
        
        /// <summary>
        /// DispId only matters for IDispatch late binding; with the IUnknown layout the call goes
        /// through the vtable slot set by declaration order, so reordering members changes which
        /// native method runs.
        /// </summary>
        [DispId(1610678272)]
        string SerialNumberString {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678276)]
        string Options
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Hands back the monitoring-values object as a runtime-wrapped interface pointer rather
        /// than a string.
        /// </summary>
        [DispId(1610678277)]
        IAgMD2MonitoringValues MonitoringValues
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    [ComImport()]
    [Guid("8F38CF48-9BDD-4C1E-9AD9-D187AAE7D23B")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2MonitoringValues
    {
    }
    
    [ComImport()]
    [Guid("58306D3F-154A-484A-97BD-C8995031B073")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2LogicDevice
    {
        
        /// <summary>
        /// Id, StartAddress and NumElements go in by value; Data is passed in and out as a VT_I4
        /// SAFEARRAY, so the array reference after the call may differ from the one passed, and
        /// ActualElements and FirstValidElement come back through ref, so read the result through
        /// them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ReadIndirectInt32(
            [In] int Id, 
            [In] int StartAddress, 
            [In] long NumElements, 
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] ref int[] Data, 
            [In, Out] ref long ActualElements, 
            [In, Out] ref long FirstValidElement);
        
        /// <summary>
        /// The register value comes back through ref, not as a return value, so C# requires Value
        /// to be assigned before the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void ReadRegisterInt32(
            [In] int Offset, 
            [In, Out] ref int Value);
        
        /// <summary>
        /// Nothing comes back; because the signature hides the HRESULT, a failing native call
        /// surfaces as an exception instead of a status code.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void WriteRegisterInt32(
            [In] int Offset, 
            [In] int Value);

        /// <summary>
        /// Gives the memory-bank collection of this logic device, which follows the same Count,
        /// Name and get_Item pattern.
        /// </summary>
        [DispId(1610678284)]
        IAgMD2LogicDeviceMemoryBanks MemoryBanks
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    [ComImport()]
    [Guid("92D1A0D7-A477-4AF3-A6A2-C7749041BAF3")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2LogicDeviceMemoryBanks
    {
        
        [DispId(1610678272)]
        int Count {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.CompilerServices.IndexerName("Name")]
        [DispId(1610678273)]
        string this[[In] int Index] {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns a memory bank typed as an interface that declares no members here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        AgMD2LogicDeviceMemoryBank get_Item([In(), MarshalAs(UnmanagedType.BStr)] string Name);
    }
    
    [ComImport()]
    [Guid("BF7A7285-573E-4664-BDF2-AE3C04A71992")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface AgMD2LogicDeviceMemoryBank
    {
    }
    
    [ComImport()]
    [Guid("753C00F2-3493-4E2A-885F-C0C750A9A4E7")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2LogicDevices
    {
        
        [DispId(1610678272)]
        int Count {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }
        
        [System.Runtime.CompilerServices.IndexerName("Name")]
        [DispId(1610678273)]
        string this[[In] int Index] {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Returns the logic device with the register and indirect-read calls, completing the chain
        /// from this collection to a device and on to its memory banks.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.CompilerServices.SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAgMD2LogicDevice get_Item([In(), MarshalAs(UnmanagedType.BStr)] string Name);
    }
    
    /// <summary>
    /// Status is an AcquisitionStatusEnum value.
    /// </summary>
    [ComImport()]
    [Guid("842AE51F-E460-4EAA-9F80-CB4C4B176937")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2Acquisition
    {
        
        /// <summary>
        /// Sets record count, record size and sample rate in one call; the first two are also
        /// settable one at a time through the properties below, and long here is a 64-bit integer
        /// on both sides.
        /// </summary>
        void ConfigureAcquisition(long NumRecordsToAcquire, long RecordSize, double SampleRate);
        
        long NumRecordsToAcquire { get; set; }
        
        long RecordSize { get; set; }
        
        long NumAcquiredRecords { get; }
        
        long MaxSamplesPerChannel { get; }
        
        /// <summary>
        /// With no MarshalAs, bool on a COM interface member uses the runtime's default
        /// VARIANT_BOOL marshaling.
        /// </summary>
        bool InterleavingEnabled { get; set; }
        
        int Status { get; }
        
        /// <summary>
        /// Neither call takes arguments or returns data; errors surface as exceptions from the
        /// hidden HRESULT.
        /// </summary>
        void Initiate();
        
        void Abort();
    }
    
    /// <summary>
    /// Enumerate with Count and the Name indexer, then fetch a channel by that name through
    /// get_Item.
    /// </summary>
    [ComImport()]
    [Guid("3B4A477E-5351-4FE5-99B5-A748B3379978")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2Channels
    {
        
        /// <summary>
        /// Bounds the Name indexer when enumerating channels.
        /// </summary>
        int Count { get; }
        
        [System.Runtime.CompilerServices.IndexerName("Name")]
        string this[int Index] {
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [System.Runtime.CompilerServices.SpecialName]
        [return: MarshalAs(UnmanagedType.Interface)]
        IAgMD2Channel get_Item([In(), MarshalAs(UnmanagedType.BStr)] string Name);
    }
    
    /// <summary>
    /// The integer fetches give codes: volts = code * ScaleFactor + ScaleOffset.
    /// </summary>
    [ComImport()]
    [Guid("65BBB052-06B1-4F79-B5E7-FA96E8CC6149")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2Channel
    {
        
        /// <summary>
        /// Sets range, offset and enable together; Enabled can also be changed alone through the
        /// property below.
        /// </summary>
        void Configure(double Range, double Offset, bool Enabled);
        
        bool Enabled { get; set; }
        
        double DownconverterSampleRate { get; set; }
        
        double NCOFrequency { get; set; }
        
        bool SpectralInversion { get; set; }
        
        /// <summary>
        /// FirstRecord, FirstPoint and NumPoints select the span; Data is an in/out VT_R8 SAFEARRAY
        /// that may be replaced, all ref outputs must be assigned before the call, and unlike the
        /// integer fetches there are no ScaleFactor or ScaleOffset outputs.
        /// </summary>
        void FetchWaveformReal64(
            long FirstRecord,
            long FirstPoint,
            long NumPoints,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_R8)] ref double[] Data,
            ref long ActualPoints,
            ref long FirstValidPoint,
            ref double InitialXOffset,
            ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction,
            ref double XIncrement);
        
        /// <summary>
        /// Example of the scaling: a code of 2000 with ScaleFactor 0.0005 and ScaleOffset -0.1
        /// gives 2000 * 0.0005 - 0.1 = 0.9 volts.
        /// </summary>
        void FetchWaveformInt32(
            long FirstRecord,
            long FirstPoint,
            long NumPoints,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I4)] ref int[] Data,
            ref long ActualPoints,
            ref long FirstValidPoint,
            ref double InitialXOffset,
            ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction,
            ref double XIncrement,
            ref double ScaleFactor,
            ref double ScaleOffset);
        
        /// <summary>
        /// Same outputs as the 32-bit fetch, with each code marshaled as a VT_I2 element into a
        /// short array.
        /// </summary>
        void FetchWaveformInt16(
            long FirstRecord,
            long FirstPoint,
            long NumPoints,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_I2)] ref short[] Data,
            ref long ActualPoints,
            ref long FirstValidPoint,
            ref double InitialXOffset,
            ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction,
            ref double XIncrement,
            ref double ScaleFactor,
            ref double ScaleOffset);
        
        /// <summary>
        /// Same outputs again, with elements marshaled as VT_UI1 into a .NET byte array.
        /// </summary>
        void FetchWaveformInt8(
            long FirstRecord,
            long FirstPoint,
            long NumPoints,
            [In, Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType=VarEnum.VT_UI1)] ref byte[] Data,
            ref long ActualPoints,
            ref long FirstValidPoint,
            ref double InitialXOffset,
            ref double InitialXTimeSeconds,
            ref double InitialXTimeFraction,
            ref double XIncrement,
            ref double ScaleFactor,
            ref double ScaleOffset);
    }
    
    /// <summary>
    /// Type, Source and Slope are TriggerSourceTypeEnum, TriggerSourceEnum and TriggerSlopeEnum
    /// values.
    /// </summary>
    [ComImport()]
    [Guid("090E5322-6E1A-4BC7-A04E-0719C09DC519")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2Trigger
    {
        
        /// <summary>
        /// All settings here are plain int or double properties; the enum values named above must
        /// be passed as their integer codes.
        /// </summary>
        int Type { get; set; }
        
        int Source { get; set; }
        
        int Input { get; set; }
        
        int SettledInput { get; set; }
        
        double Level { get; set; }
        
        int Slope { get; set; }
        
        double Delay { get; set; }
    }
    
    [ComImport()]
    [Guid("22AF29F0-172A-452B-922D-74AA04619325")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2Calibration
    {
        
        /// <summary>
        /// Fast crosses as a VARIANT_BOOL by default marshaling; IsRequired can be read beforehand
        /// to decide whether to call this.
        /// </summary>
        void SelfCalibrate(bool Fast);
        
        bool IsRequired { get; }
    }
    
    /// <summary>
    /// The sources are ReferenceSourceEnum and SampleClockSourceEnum values.
    /// </summary>
    [ComImport()]
    [Guid("4CE86A73-3345-4C40-B5C3-AE0E3EFB62BC")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IAgMD2Clocks
    {
        
        int ReferenceOscillatorSource { get; set; }
        
        /// <summary>
        /// Read-only, so it reports lock state and cannot be set.
        /// </summary>
        bool ReferenceOscillatorLocked { get; }
        
        int SampleClockSource { get; set; }
        
        /// <summary>
        /// A double read and written through the vtable like the other clock settings.
        /// </summary>
        double SampleClockExternalFrequency { get; set; }
    }
}
