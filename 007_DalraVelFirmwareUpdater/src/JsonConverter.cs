/*
 * Converts objects to and from JSON text with DataContractJsonSerializer, using UTF-8 bytes in a
 * memory stream as the bridge. Every failure is swallowed: serializing returns an empty string and
 * deserializing returns the default of TSource, so callers must check for those values instead of
 * catching exceptions.
 */
using System.IO;
using System.Text;
using System.Runtime.Serialization.Json;

namespace DalraVel_FirmwareUpdater
{
    internal static class JsonConverter
    {
        public static string SerializeObject<TSource>(TSource instance)
        {
            string returnValue = string.Empty;
            try
            {
                var json = new DataContractJsonSerializer(typeof(TSource));

                var stream = new MemoryStream();
                json.WriteObject(stream, instance);
                returnValue = Encoding.UTF8.GetString(stream.ToArray());
                stream.Close();
            }
            catch
            {
            }
            return returnValue;
        }

        public static TSource? DeserializeObject<TSource>(string value)
        {
            TSource? returnValue = default(TSource);
            try
            {
                var json = new DataContractJsonSerializer(typeof(TSource));

                var stream = new MemoryStream(Encoding.UTF8.GetBytes(value));
                // JSON whose shape does not fit TSource makes ReadObject or the cast throw, and
                // the catch then returns the default.
                returnValue = (TSource)(json.ReadObject(stream));
                stream.Close();
            }
            catch { return returnValue = default(TSource); }
            return returnValue;
            
        }
    }
}
