#region Using directives


#endregion
namespace Tallavel.SIM.Config.Conn 
{
	/// <description>
	///    SerializedFormatType
	/// </description>
	public enum SerializedFormatType {
         /// <summary>binary format  constant 0 </summary>
         Binary = 0 ,
         /// <summary>Document format, constant 1 </summary>
         Document = 1  ,
   	}
}
