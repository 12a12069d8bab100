using System;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace PrinoVex.Gadgets.Windows.Forms.StylesSheet
{
    /// <summary>
    /// A named style holding a list of properties.
    /// </summary>
    [Serializable]
    public class Style
    {
        /// <summary>
        /// Creates a style with an empty property list.
        /// </summary>
        public Style()
            : base()
        {
            // Allocated here so a style created by the XML serializer or by code starts with a
            // usable, empty list; the serializer adds deserialized items to this list.
            m_Properties = new List<Property>();
        }

        private string m_Name;
        [XmlAttribute("Name")]
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        private List<Property> m_Properties;
        public List<Property> Properties
        {
            get { return m_Properties; }
            // Assigning null leaves Properties null, so readers must then check for it.
            set { m_Properties = value; }
        }
    };
}
