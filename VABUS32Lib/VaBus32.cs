namespace VABUS32Lib
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Coclass interface of the control: the default interface _DVaBus32 (same Guid) together with
    /// its event interface.
    /// </summary>
    [ComImport, Guid("62647F29-FEFD-11D2-AA98-00609760CE89"), CoClass(typeof(VaBus32Class))]
    public interface VaBus32 : _DVaBus32, _DVaBus32Events_Event
    {
    }
}
