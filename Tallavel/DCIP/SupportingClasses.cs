using System.Xml.Serialization;

namespace Tallavel.DCIP
{
    #region Enumerations
    /// <summary>
    /// XmlSerializer writes enum members by name, so renaming a member makes existing configuration
    /// files unreadable. The explicit numbers only matter for casts.
    /// DeviceType, CommunicationType and SystemAccessType stand beside their classes.
    /// </summary>
    public enum SerializedFormats
    {
        Binary = 0,
        Document = 1,
    }
    #endregion
}
