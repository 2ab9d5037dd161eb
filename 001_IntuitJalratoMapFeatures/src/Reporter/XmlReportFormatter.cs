/*
 * Writes a report as indented XML into memory: a Report element carrying the report name, then one
 * Info element for each info, holding an Item for each pair followed by its own nested infos,
 * written by recursion.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace Intuit.Jalrato.Map.Features.Reporter
{
	/// <summary>
	/// Packages a report as UTF-8 XML: the report's name, then each info in order with its display
	/// name, its pairs and its nested infos.
	/// </summary>
	public class XmlReportFormatter : IReportFormatter
	{
		public byte[] GetPackagedContent( Report report )
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			// UTF8Encoding(false) leaves out the byte-order mark, so Encoding.UTF8.GetString on
			// the result gives no leading U+FEFF before the XML declaration.
			settings.Encoding = new UTF8Encoding( false );
			MemoryStream stream = new MemoryStream();
			using ( XmlWriter writer = XmlWriter.Create( stream, settings ) )
			{
				writer.WriteStartElement( "Report" );
				writer.WriteAttributeString( "Name", report.Name );
				WriteInfos( writer, report.GetReportInfos() );
				writer.WriteEndElement();
			}
			// ToArray runs after the using block, so the writer has flushed and closed every
			// element into the stream.
			return stream.ToArray();
		}

		private static void WriteInfos( XmlWriter writer, ReportInfoEnumerator infos )
		{
			while ( infos.MoveNext() )
			{
				writer.WriteStartElement( "Info" );
				writer.WriteAttributeString( "Name", infos.Current.InfoDisplayName );
				NameValuePairEnumerator pairs = infos.Current.GetNameValuePairs();
				while ( pairs.MoveNext() )
				{
					writer.WriteStartElement( "Item" );
					writer.WriteAttributeString( "Name", pairs.Current.Name );
					writer.WriteString( pairs.Current.Value );
					writer.WriteEndElement();
				}
				WriteInfos( writer, infos.Current.GetReportInfos() );
				writer.WriteEndElement();
			}
		}
	}
}
