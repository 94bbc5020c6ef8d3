/*
 * Exposes a COM control to .NET as a class whose members are all extern stubs that the runtime
 * forwards to the underlying COM object, so none of its behaviour lives in managed code. Members
 * reach the control by dispatch ID. The event accessors link managed handlers to the control's
 * TeleReceived calls.
 */
namespace VABUS32Lib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport with this GUID makes creating the class create the registered COM object.
    /// ClassInterface None exposes only the listed interfaces, and ComSourceInterfaces names
    /// _DVaBus32Events as the event source in a double-null-terminated list.
    /// </summary>
    [ComSourceInterfaces("VABUS32Lib._DVaBus32Events\0\0"), ComImport, Guid("2CC20AA3-F3DA-11D2-AA98-00609760CE89"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FControl)]
    public class VaBus32Class : _DVaBus32, VaBus32, _DVaBus32Events_Event
    {
        /// <summary>
        /// Decimal 18 here is the same dispatch ID as 0x12 in _DVaBus32, so both reach the same
        /// control member.
        /// </summary>
        [DispId(18), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig]
        public virtual extern short OpenPort();
        [DispId(19), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern short ClosePort();
        /// <summary>
        /// ShowFunctions is an indexed property: this getter and the setter below share DispId 0x18
        /// and take Adr as the index, and SpecialName marks them as accessors.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, SpecialName, DispId(0x18)]
        public virtual extern bool get_ShowFunctions(short Adr);
        [PreserveSig, SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x18)]
        public virtual extern void set_ShowFunctions(short Adr, bool p1);
        [DispId(0x19), SpecialName, PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool get_ShowTargets(short Adr);
        [PreserveSig, DispId(0x19), MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), SpecialName]
        public virtual extern void set_ShowTargets(short Adr, bool p1);
        [PreserveSig, DispId(0x1a), SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern bool get_ShowTransmitters(short Adr);
        [DispId(0x1a), PreserveSig, SpecialName, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void set_ShowTransmitters(short Adr, bool p1);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(20)]
        public virtual extern void TransmitTele();
        /// <summary>
        /// Reads or writes a short at position BytePos through DispId 0x1b, which is separate from
        /// TransmitTele's DispId 20.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), SpecialName, DispId(0x1b), PreserveSig]
        public virtual extern short get_TransmitTeleBytes(short BytePos);
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1b), SpecialName]
        public virtual extern void set_TransmitTeleBytes(short BytePos, short p1);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(0x15)]
        public virtual extern void WaitForReceive(int DurationTicks);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(0x16)]
        public virtual extern void ChangeFilters(short FilterTyp, short NewValue);
        [DispId(0x21), PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void TransmitAndReceive(int DurationTicks);
        /// <summary>
        /// -552 is the standard ActiveX dispatch ID for showing a control's about box.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), PreserveSig, DispId(-552)]
        public virtual extern void AboutBox();
        /// <summary>
        /// These accessors carry no DispId; the runtime hooks the handler to the _DVaBus32Events
        /// source named in the class attributes.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void add_TeleReceived(_DVaBus32Events_TeleReceivedEventHandler handler);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        public virtual extern void remove_TeleReceived(_DVaBus32Events_TeleReceivedEventHandler handler);
    }
}
