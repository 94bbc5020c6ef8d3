/*
 * Defines the outgoing dispatch interface that the control calls on a connected sink.
 */
namespace VABUS32Lib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("62647F2A-FEFD-11D2-AA98-00609760CE89"), TypeLibType(TypeLibTypeFlags.FDispatchable)]
    public interface _DVaBus32Events
    {
        /// <summary>
        /// The control raises this event by invoking DispId 1 on the sink, and it passes no
        /// arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig, DispId(1)]
        void TeleReceived();
    }
}
