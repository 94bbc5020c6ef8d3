using System;
using System.IO;
using System.Xml.Serialization;

namespace Tallavel.DCIP
{
	/// <summary>
	/// Speichert Objekte als XML-Datei und lädt sie wieder.
	/// </summary>
	public class ObjectXMLSerializer
	{
		/// <summary>
		/// Lädt ein Objekt vom Typ der Vorlage aus der Datei; wirft, wenn die Datei fehlt oder
		/// nicht lesbar ist.
		/// </summary>
		public static object Load(object template, string path)
		{
			XmlSerializer serializer = new XmlSerializer(template.GetType());
			using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				return serializer.Deserialize(stream);
			}
		}

		/// <summary>
		/// Speichert das Objekt als XML in die Datei.
		/// </summary>
		public static void Save(object obj, string path)
		{
			XmlSerializer serializer = new XmlSerializer(obj.GetType());
			using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				serializer.Serialize(stream, obj);
			}
		}
	}
}
