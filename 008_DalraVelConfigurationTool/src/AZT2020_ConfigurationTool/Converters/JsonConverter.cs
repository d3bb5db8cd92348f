/*
 * Converts objects to and from JSON text using DataContractJsonSerializer with UTF-8 encoding, and
 * returns a fallback result whenever serialization fails.
 */
using System;
using System.Data;
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace AZT2020_ConfigurationTool.Converters
{
    static class JsonConverter
    {
        /// <summary>
        /// Returns the UTF-8 JSON for instance; any exception is swallowed and the empty string is
        /// returned instead.
        /// </summary>
        public static string SerializeObject<TSource>(TSource instance)
        {
            var result = string.Empty;

            try
            {
                var serializer = new DataContractJsonSerializer(typeof(TSource));

                var stream = new MemoryStream();

                serializer.WriteObject(stream, instance);

                result = Encoding.UTF8.GetString(stream.ToArray());

                stream.Close();
            }
            catch (Exception)
            {

            }

            return result;
        }

        /// <summary>
        /// Parses UTF-8 JSON text into TSource; a null value, malformed text or type mismatch
        /// yields default(TSource) rather than an exception.
        /// </summary>
        public static TSource DeserializeObject<TSource>(string value)
        {
            var result = default(TSource);

            try
            {

                var serializer = new DataContractJsonSerializer(typeof(TSource));

                var stream = new MemoryStream(Encoding.UTF8.GetBytes(value));

                result = (TSource)serializer.ReadObject(stream);

                stream.Close();
            }
            catch
            {
               return default(TSource);
            }

            return result;
        }
    }
}
