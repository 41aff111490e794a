/*
 * Declares the COM interface for an Excel font, called through IDispatch, with a single Bold
 * property; TypeIdentifier lets the runtime treat it as equivalent to any interface with the same
 * Guid.
 */
namespace Microsoft.Office.Interop.Excel
{
	[global::System.Runtime.InteropServices.ComImport]
	[global::System.Runtime.InteropServices.Guid("0002084D-0000-0000-C000-000000000046")]
	[global::System.Runtime.InteropServices.TypeIdentifier]
	[global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
	public interface Font
	{
		/// <summary>
		/// Both accessors use DispId 96 and marshal the value as a VARIANT, so Bold is typed object
		/// rather than bool.
		/// </summary>
		object Bold
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[global::System.Runtime.InteropServices.DispId(96)]
			[return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
			get;
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
			[global::System.Runtime.InteropServices.DispId(96)]
			[param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
			set;
		}

		[global::System.Runtime.CompilerServices.SpecialName]
		void _VtblGap1_5();
	}
}
