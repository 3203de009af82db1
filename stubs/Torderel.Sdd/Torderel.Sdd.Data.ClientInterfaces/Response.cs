// Stand-in for Torderel.Sdd (data service): the XML answer to a request.
using System;
using System.IO;
using System.Xml;

namespace Torderel.Sdd.Data.ClientInterfaces
{
    public class Response : IDisposable
    {
        private readonly string _xml;

        public Response(string xml)
        {
            _xml = xml ?? string.Empty;
        }

        public bool HasData
        {
            get { return _xml.Length > 0; }
        }

        public XmlReader CreateReader()
        {
            return XmlReader.Create(new StringReader(_xml));
        }

        public void Dispose()
        {
        }
    }
}
