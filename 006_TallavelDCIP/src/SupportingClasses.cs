using System.Xml.Serialization;

namespace Tallavel.DCIP
{
    #region Enumerations
    /// <summary>
    /// XmlSerializer writes enum members by name, so renaming a member makes existing configuration
    /// files unreadable. The explicit numbers only matter for casts.
    /// </summary>
    public enum DeviceType
    {
		CAMERA = 0,
		DOOR = 1,
        HT_STATION = 2,
        PC_STATION = 3,
	}

    public enum CommunicationType
    {
        FullDuplex = 0,
        HalfDuplex = 1,
    }

    public enum SystemAccessType
    {
        FUNCTION = 0,
        MESSAGE = 1,
    }

    public enum SerializedFormats
    {
        Binary = 0,
        Document = 1,
    }
    #endregion

    #region IGateway
    public interface IGateway
    {
        #region Properties
        Gateway Gateway {get; set;}
        #endregion
    }
    #endregion
}
