/*
 * Declares the control's dispatch-only interface, where each call is late bound through IDispatch
 * Invoke using the member's DispId. The dispatch IDs, not the declaration order, must therefore
 * match the control. Indexed properties appear as get_/set_ pairs sharing one DispId, with the
 * first parameter as the index.
 */
namespace VABUS32Lib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InterfaceIsIDispatch means no vtable calls are made; FHidden keeps the interface out of type
    /// browsers.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FHidden | TypeLibTypeFlags.FDispatchable), Guid("62647F29-FEFD-11D2-AA98-00609760CE89"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DVaBus32
    {
        [PreserveSig, DispId(0x12), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        short OpenPort();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x13), PreserveSig]
        short ClosePort();
        /// <summary>
        /// VariantBool marshals the result as a 16-bit VARIANT_BOOL, where -1 is true and 0 is
        /// false, rather than a 4-byte Win32 BOOL.
        /// </summary>
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [SpecialName, DispId(0x18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
        bool get_ShowFunctions(short Adr);
        /// <summary>
        /// The In value also crosses as VARIANT_BOOL, so true is sent to the control as -1.
        /// </summary>
        [DispId(0x18), SpecialName, PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_ShowFunctions(short Adr, [In, MarshalAs(UnmanagedType.VariantBool)] bool p1);
        [SpecialName, DispId(0x19), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.VariantBool)]
        bool get_ShowTargets(short Adr);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x19), PreserveSig, SpecialName]
        void set_ShowTargets(short Adr, [MarshalAs(UnmanagedType.VariantBool), In] bool p1);
        [return: MarshalAs(UnmanagedType.VariantBool)]
        [SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1a), PreserveSig]
        bool get_ShowTransmitters(short Adr);
        [PreserveSig, SpecialName, DispId(0x1a), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void set_ShowTransmitters(short Adr, [MarshalAs(UnmanagedType.VariantBool), In] bool p1);
        [DispId(20), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
        void TransmitTele();
        /// <summary>
        /// BytePos is a short, so the index can range only from -32768 to 32767, and each stored
        /// value is a short as well.
        /// </summary>
        [PreserveSig, SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1b)]
        short get_TransmitTeleBytes(short BytePos);
        [DispId(0x1b), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), SpecialName, PreserveSig]
        void set_TransmitTeleBytes(short BytePos, short p1);
        /// <summary>
        /// DurationTicks is a 32-bit int, unlike the short parameters used elsewhere in this
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(0x15)]
        void WaitForReceive(int DurationTicks);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x16), PreserveSig]
        void ChangeFilters(short FilterTyp, short NewValue);
        [PreserveSig, DispId(0x21), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void TransmitAndReceive(int DurationTicks);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(-552), PreserveSig]
        void AboutBox();
    }
}
