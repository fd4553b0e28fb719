/*
 * Wraps XmlSerializer to turn objects of a given class into XML text and back, rewrapping
 * serializer failures with a message that names the type.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.Helpers
{
    [ClassInterface(ClassInterfaceType.None), Guid("387FC907-16A9-4BA1-A26A-AC43C198276A")]
    public class SerializationHelper
    {
        /// <summary>
        /// XmlSerializer reports malformed XML, or a root element that doesn't match T, as
        /// InvalidOperationException. That becomes an ArgumentException with the original as inner
        /// exception. Other exceptions, such as the one for a null objectXml, pass through.
        /// </summary>
        public static T Deserialize<T>(string objectXml) where T : class
        {
            try
            {
                using (StringReader stringReader = new StringReader(objectXml))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    T deserializedObject = serializer.Deserialize(stringReader) as T;

                    stringReader.Close();
                    return deserializedObject;
                }
            }
            catch (InvalidOperationException ex)
            {
                throw new ArgumentException(string.Format("XML struktura ne ustreza zahtevanemu tipu {0}.", typeof(T).FullName), ex);
            }
        }

        /// <summary>
        /// Writing through a StringWriter makes the XML declaration state utf-16. Any failure,
        /// including the serializer rejecting type T, is wrapped in an ApplicationException.
        /// </summary>
        public static string Serialize<T>(T objectToSerialize) where T : class
        {
            try
            {
                using (StringWriter stringWriter = new StringWriter())
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    serializer.Serialize(stringWriter, objectToSerialize);

                    string serializedObject = stringWriter.ToString();
                    stringWriter.Close();
                    return serializedObject;
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException(string.Format("Notranja napaka pri serializaciji objekta tipa {0}.", typeof(T).FullName), ex);
            }
        }

    }
}
