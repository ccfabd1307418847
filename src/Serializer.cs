/*
 * Turns an XML file into an object of type T with XmlSerializer, or an object into such a file.
 * Each call builds a serializer for T and opens the file only for that call, so callers just check
 * the bool result.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace cybero.generic
{
    /// <summary>
    /// Reads and writes objects as XML files. Every failure gives false instead of an exception.
    /// </summary>
    public static class Serializer
    {
        public static bool Load<T>(string filename, out T value)
        {
            // Set first, so the out value is default(T) whenever false comes back.
            value = default(T);

            try
            {
                using (FileStream stream = File.OpenRead(filename))
                {
                    value = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }

                return value != null;
            }
            catch
            {
                return false;
            }
        }

        public static bool Save<T>(string filename, T value)
        {
            try
            {
                using (FileStream stream = File.Create(filename))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, value);
                }

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
