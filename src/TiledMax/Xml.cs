/*
 * Extension methods that read one attribute from an XML node, falling back to a default when the
 * node has no attributes or lacks the named one.
 */
using System.Globalization;
using System.Xml;

namespace TiledMax
{
	public static class Xml
	{
		public static string ReadTag (this XmlNode node, string tag_name, string default_value="")
		{
			if (node.Attributes != null) {
				return (node.Attributes [tag_name] != null) ? node.Attributes [tag_name].Value : default_value;
			} else
				return default_value;
		}
		public static int ReadInt (this XmlNode node, string tag_name, int default_value=0)
		{
			if (node.Attributes != null) {
				// A value that is present but not numeric makes int.Parse throw a FormatException
				// rather than return the default.
				return (node.Attributes [tag_name] != null) ? int.Parse (node.Attributes [tag_name].Value) : default_value;
			} else
				return default_value;
		}
		/// <summary>
		/// Unlike the other readers, the default here is 1.0 rather than zero.
		/// </summary>
		public static double ReadDouble (this XmlNode node, string tag_name, double default_value=1.0)
		{
			if (node.Attributes != null) {
				return (node.Attributes [tag_name] != null) ? double.Parse (node.Attributes [tag_name].Value, CultureInfo.InvariantCulture) : default_value;
			} else
				return default_value;
		}
	}
}
