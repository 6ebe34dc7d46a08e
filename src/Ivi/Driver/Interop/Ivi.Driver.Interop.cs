/*
 * Declares two COM interfaces that are imported by GUID and called through IUnknown vtables, so
 * member order, not names, decides which native slot each call reaches. Strings cross as BSTRs.
 */
namespace Ivi.Driver.Interop
{
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("47ED5189-A398-11D4-BA58-000064657374")]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IIviDriverUtility
	{
		/// <summary>
		/// Reordering or inserting members shifts the vtable slots, so calls would reach the wrong
		/// native method.
		/// </summary>
		void Reset();
		
		/// <summary>
		/// Both ref arguments carry values in and return results out. A failing HRESULT surfaces as
		/// an exception.
		/// </summary>
		void SelfTest(ref int TestResult, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string  TestMessage);
		
		void ErrorQuery(ref int ErrorCode, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] ref string  ErrorMessage);
	}
	
	[System.Runtime.InteropServices.ComImportAttribute()]
	[System.Runtime.InteropServices.GuidAttribute("47ED5184-A398-11D4-BA58-000064657374")]
	[System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
	public interface IIviDriver
	{
		void Initialize([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string ResourceName, bool IdQuery, bool Reset, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string OptionString);
		
		bool Initialized { get; }
		
		void Close();
	}
}
