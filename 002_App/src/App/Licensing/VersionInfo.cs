/*
 * VersionInfo holds three unsigned version parts; XmlSerializer writes a LinkEntry's Name and Url
 * as XML attributes.
 */
using System;
using System.Xml.Serialization;

namespace App.Licensing
{
    public struct VersionInfo
    {
        public UInt32 Major;
        public UInt32 Minor;
        public UInt32 Build;
    }

	public struct LinkEntry
    {
        [XmlAttribute("Name")]
        public string Name;
        [XmlAttribute("Url")]
        public string Url;
    }
}
