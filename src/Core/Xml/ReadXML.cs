using System.Xml;
using UnityEngine;

namespace Core.Xml
{
    /// <summary>
    /// An XML file from Resources, searched by attribute value.
    /// </summary>
    public class ReadXML
    {
        XmlDocument doc = new XmlDocument();

        public ReadXML(string resourcesPath, int n)
        {
            doc.LoadXml(Resources.Load<TextAsset>(resourcesPath).text);
        }

        /// <summary>
        /// The first element whose attribute attr equals value, or null.
        /// </summary>
        public XmlNode getDataByValue(string attr, string value)
        {
            return doc.SelectSingleNode("//*[@" + attr + "='" + value + "']");
        }
    }
}
