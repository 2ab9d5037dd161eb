using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Intuit.Application.ProSeries.FirmInfo
{
    /// <summary>
    /// Class to handle firm info.
    /// </summary>
    [XmlInclude(typeof(AdditionalFirm))]
    [XmlInclude(typeof(PrimaryFirm))]
    public sealed class FirmCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public FirmCollection() {}

        /// <summary>
        /// Gets the firm at the index location.
        /// </summary>
        new public Firm this[int index]
        {
            get { return (Firm)List[index];}
        }

        /// <summary>
        /// Adds a firm to this collection.
        /// </summary>
        /// <param name="firm">The firm to add.</param>
        /// <exception cref="System.ArgumentNullException">Thrown when firm is null.</exception>
        /// <exception cref="System.ArgumentException">Thrown when firm is a primary firm and a primary firm already exists.</exception>
        public int Add(Firm firm)
        {
            if (firm == null)
            {
                throw new System.ArgumentNullException();
            }
            // At most one primary firm may be added; any number of additional firms may be.
            if (firm is PrimaryFirm && this.GetPrimaryFirm() != null)
            {
                throw new System.ArgumentException("primary firm already exists");
            }
            return (List.Add(firm));
        }

        /// <summary>
        /// Gets the primary firm.
        /// </summary>
        public PrimaryFirm GetPrimaryFirm()
        {
            PrimaryFirm firm = null;
            IEnumerator enumerator = List.GetEnumerator();
            // Stops at the first primary firm found; returns null when there is none.
            while (firm == null && enumerator.MoveNext())
            {
                if (enumerator.Current is PrimaryFirm)
                {
                    firm = (PrimaryFirm)enumerator.Current;
                }
            }
            return firm;
        }

        /// <summary>
        /// Gets the additional firms.
        /// </summary>
        public IList GetAdditionalFirms()
        {
            // Returns a new list, so changing it does not change this collection.
            ArrayList list = new ArrayList(1);
            IEnumerator enumerator = List.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if (enumerator.Current is AdditionalFirm)
                {
                    list.Add(enumerator.Current);
                }
            }
            return list;
        }

        /// <summary>
        ///  Serializes the firm info.
        /// </summary>
        public void Serialize(TextWriter writer)
        {
            if (writer == null)
            {
                throw new System.ArgumentNullException();
            }
            // The XmlInclude attributes on this class let the serializer write and read both firm
            // subclasses through the Firm type.
            XmlSerializer serializer = new XmlSerializer(typeof(FirmCollection));
            serializer.Serialize(writer, this);
        }

        /// <summary>
        ///  Serializes the firm info.
        /// </summary>
        public string Serialize()
        {
            string xml;
            using (TextWriter writer = new StringWriter())
            {
                Serialize(writer);
                xml = writer.ToString();
                writer.Close();
            }
            return xml;
        }

        /// <summary>
        /// Deserializes the firm.
        /// </summary>
        public static FirmCollection Deserialize(TextReader reader)
        {
            if (reader == null) throw new System.ArgumentNullException();
            FirmCollection collection;
            XmlSerializer serializer = new XmlSerializer(typeof(FirmCollection));
            XmlReaderSettings settings = new XmlReaderSettings();
            // Refusing DTDs and giving no resolver keeps loaded XML from pulling in external
            // entities or files.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            // Deserialize fills each firm through its parameterless constructor and property
            // setters, so the null and empty checks in the other constructors are not applied to
            // loaded data; Add also is not called, so the one primary firm rule is not checked.
            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                collection = (FirmCollection)serializer.Deserialize(xmlReader);
            }
            return collection;
        }

        /// <summary>
        /// Deserializes the firm.
        /// </summary>
        public static FirmCollection Deserialize(string xml)
        {
            if (xml == null) throw new System.ArgumentNullException();
            // An empty string is refused here instead of failing in the XML reader.
            if (xml.Length == 0) throw new System.ArgumentException();
            FirmCollection collection;
            using (TextReader reader = new StringReader(xml))
            {
                collection = Deserialize(reader);
                reader.Close();
            }
            return collection;
        }

    }
}
