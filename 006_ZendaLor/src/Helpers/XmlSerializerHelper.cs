/*
 * Reads and writes one object of type T as an XML file (the settings.xml of the logger).
 */
using System.IO;
using System.Xml.Serialization;

namespace ZendaLor.Helpers
{
    public class XmlSerializerHelper<T>
    {
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(T));

        public T Read(string path)
        {
            using (var stream = File.OpenRead(path))
                return (T)_serializer.Deserialize(stream);
        }

        public void Save(string path, T value)
        {
            using (var stream = File.Create(path))
                _serializer.Serialize(stream, value);
        }
    }
}
