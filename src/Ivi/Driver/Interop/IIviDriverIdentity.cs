/*
 * Declares the IVI driver-identity COM interface for managed callers: six read-only string
 * properties giving the driver's description, revision and vendor and the instrument's model,
 * firmware revision and identifier, each returned as a BSTR converted to a .NET string. It derives
 * from a component-identity interface that declares no members here, and both use TypeIdentifier
 * so the runtime matches them by GUID with the same types declared in other assemblies.
 */
#pragma warning disable 1591

namespace Ivi.Driver.Interop
{
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because the runtime builds a COM interface's vtable from its own declared members, the empty
    /// base adds no slots, and the six getters follow IUnknown's slots in the order listed.
    /// </summary>
    [ComImport()]
    [Guid("47ED5186-A398-11D4-BA58-000064657374")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IIviDriverIdentity : IIviComponentIdentity
    {
        
        [DispId(1610678272)]
        string Description {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678273)]
        string Revision {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610678274)]
        string Vendor {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743809)]
        string InstrumentModel {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743810)]
        string InstrumentFirmwareRevision {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispId(1610743811)]
        string Identifier {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
    
    [ComImport()]
    [Guid("47ED5185-A398-11D4-BA58-000064657374")]
    [InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    [TypeIdentifierAttribute()]
    public interface IIviComponentIdentity
    {
    }
}
