/*
 * XML-mapped error block: ErrorsList reads an Errors element of Error children, and Error reads a
 * single direct Error element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace SelviRo.Core.Models
{
    public class SoapMessageErrors
    {
        [XmlArray("Errors")]
        [XmlArrayItem("Error")]
        public List<string> ErrorsList { get; set; }

        [XmlElement("Error")]
        public string Error { get; set; }
    }
}
