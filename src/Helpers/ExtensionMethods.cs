/*
 * Extension helpers shared across the project: enum conversions, data format conversions,
 * signature computation with retries, exception logging, and two small checks. Most enum helpers
 * walk the enum's public static fields, which are its members, and read the Description, XmlValue
 * or XmlEnum attribute on the member whose value matches. That lets values be mapped to and from
 * their XML text in both directions. The exception helpers walk the InnerException chain and add
 * SOAP fault detail text; Execution uses GetExceptionDetailsList and LogExceptionDetails when
 * building error responses. Every member is static, and no state is kept apart from the logger.
 */
using Bravinex.eHealthPlatform.IK.Model;
using Bravinex.eHealthPlatform.IK.Model.Attributes;
using Bravinex.eHealthPlatform.IK.Model.Izjeme;
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace Bravinex.eHealthPlatform.IK.Helpers
{
    [ComVisible(false)]
    public static class ExtensionMethods
    {
        #region Log metode

        /// <summary>
        /// Logger used by the overloads that take no ILog and by TryComputeSignature.
        /// </summary>
        private static readonly ILog Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Enum metode 

        /// <summary>
        /// Parses a decimal integer string and returns the member with that value, e.g. "2" gives
        /// the member whose value is 2 if one is defined. Null, non-numeric or undefined numbers
        /// such as "99" give enumDefaultValue. T must be an enum whose underlying type is Int32,
        /// otherwise Enum.IsDefined throws for the int argument.
        /// </summary>
        public static T EnumTryParseByIntegerStringValue<T>(this String intStrEnumValue, T enumDefaultValue)
        {
            T result = enumDefaultValue;

            Int32 intValue;
            if (Int32.TryParse(intStrEnumValue, out intValue))
            {
                if (Enum.IsDefined(typeof(T), intValue))
                {
                    // The int is boxed and unboxed as T, which works because T's underlying type
                    // is Int32.
                    result = (T)((Object)intValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Matches member names exactly and case-sensitively. Numeric strings such as "2" are not
        /// names, so they give the default.
        /// </summary>
        public static T EnumTryParseByStringValue<T>(this String strEnumValue, T enumDefaultValue)
        {
            T result = enumDefaultValue;

            if (!string.IsNullOrEmpty(strEnumValue))
            {
                if (Enum.IsDefined(typeof(T), strEnumValue))
                {
                    result = (T)Enum.Parse(typeof(T), strEnumValue);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the DescriptionAttribute text of the member equal to this value, or ToString()
        /// when it has none. Every field is checked, so if several members share the value, the
        /// last attribute found wins. A combined flag value that matches no member keeps
        /// ToString().
        /// </summary>
        public static string GetDescription(this Enum instance)
        {
            string result = instance.ToString();

            FieldInfo[] fields = instance.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fi in fields)
            {
                if (fi.GetValue(null).Equals(instance))
                {
                    // pregledajmo še vse custom atribute za to vrednost
                    foreach (object atr in fi.GetCustomAttributes(true))
                    {
                        // če je atribut DescriptionAttribute
                        if (atr is DescriptionAttribute)
                        {
                            result = (atr as DescriptionAttribute).Description;
                        }
                    }
                }
            }

            return result;
        }

        public static string GetValue(this Enum instance)
        {
            string result = instance.ToString();

            // A member named exactly "Null" maps to null; every other value gives its ToString()
            // name.
            if (result != "Null")
            {
                return result;
            }

            return null;
        }

        public static string GetXmlValue(this Enum instance)
        {
            return GetXmlValue(instance, instance.ToString());
        }

        /// <summary>
        /// Looks up the XmlValue attribute of the matching member, falling back to defaultValue.
        /// The result, fallback included, is XML-escaped, e.g. "A&amp;B" becomes "A&amp;amp;B".
        /// </summary>
        public static string GetXmlValue(this Enum instance, string defaultValue)
        {
            string result = defaultValue;
            FieldInfo[] fields = instance.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fi in fields)
            {
                if (fi.GetValue(null).Equals(instance))
                {
                    // pregledajmo še vse custom atribute za to vrednost
                    foreach (object atr in fi.GetCustomAttributes(true))
                    {
                        // če je atribut XmlValue
                        if (atr is XmlValue)
                        {
                            result = (atr as XmlValue).Value;
                        }
                    }
                }
            }

            return SecurityElement.Escape(result);
        }

        public static string GetXmlEnumAttribute(this Enum instance)
        {
            return GetXmlEnumAttribute(instance, instance.ToString());
        }

        /// <summary>
        /// Same lookup as GetXmlValue, but reads XmlEnumAttribute.Name, the text XmlSerializer
        /// writes for the member. The result is escaped the same way.
        /// </summary>
        public static string GetXmlEnumAttribute(this Enum instance, string defaultValue)
        {
            string result = defaultValue;
            FieldInfo[] fields = instance.GetType().GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fi in fields)
            {
                if (fi.GetValue(null).Equals(instance))
                {
                    // pregledajmo še vse custom atribute za to vrednost
                    foreach (object atr in fi.GetCustomAttributes(true))
                    {
                        // če je atribut XmlEnumAttribute
                        if (atr is XmlEnumAttribute)
                        {
                            result = (atr as XmlEnumAttribute).Name;
                        }
                    }
                }
            }

            return SecurityElement.Escape(result);
        }

        public static T GetXmlValue<T>(this string xmlData)
        {
            return GetXmlValue<T>(xmlData, default(T));
        }

        /// <summary>
        /// Reverse of GetXmlValue(Enum): finds the member whose XmlValue equals xmlData, or returns
        /// defaultValue if none does.
        /// </summary>
        public static T GetXmlValue<T>(this string xmlData, T defaultValue)
        {
            T result;
            if (!TryGetXmlValue(xmlData, out result))
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Compares ordinally and exactly against the unescaped attribute text, and the first
        /// matching member in reflection order wins. outValue stays default(T) when the method
        /// returns false.
        /// </summary>
        public static bool TryGetXmlValue<T>(this string xmlData, out T outValue)
        {
            outValue = default(T);
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fi in fields)
            {
                object enumValue = fi.GetValue(null);

                // pregledajmo še vse custom atribute za to vrednost
                foreach (object atr in fi.GetCustomAttributes(true))
                {
                    // če je atribut XmlValue
                    if ((atr is XmlValue) && (((XmlValue)atr).Value == xmlData))
                    {
                        outValue = (T)enumValue;
                        return true;
                    }
                }
            }

            return false;
        }

        public static T GetXmlEnumAttribute<T>(this string xmlData)
        {
            return GetXmlEnumAttribute<T>(xmlData, default(T));
        }

        public static T GetXmlEnumAttribute<T>(this string xmlData, T defaultValue)
        {
            T result;
            if (!TryGetXmlEnumAttribute(xmlData, out result))
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// Reverse lookup on XmlEnumAttribute.Name, following the same rules as TryGetXmlValue.
        /// </summary>
        public static bool TryGetXmlEnumAttribute<T>(this string xmlData, out T outValue)
        {
            outValue = default(T);
            FieldInfo[] fields = typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fi in fields)
            {
                object enumValue = fi.GetValue(null);

                // pregledajmo še vse custom atribute za to vrednost
                foreach (object atr in fi.GetCustomAttributes(true))
                {
                    // če je atribut XmlEnumAttribute
                    if ((atr is XmlEnumAttribute) && (((XmlEnumAttribute)atr).Name == xmlData))
                    {
                        outValue = (T)enumValue;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gives the same result as GetXmlEnumAttribute&lt;T&gt;(xmlData): the matching member, or
        /// default(T). The exit flag carries the inner break out to the outer loop so the first
        /// match is kept.
        /// </summary>
        public static T GetXmlEnumAttributeValue<T>(this string xmlData)
        {
            T result = default(T);
            Type type = typeof(T);

            bool exit = false;
            FieldInfo[] fields = type.GetFields(BindingFlags.Public | BindingFlags.Static | BindingFlags.GetField);
            foreach (FieldInfo fi in fields)
            {
                object enumValue = fi.GetValue(null);

                // pregledajmo še vse custom atribute za to vrednost
                foreach (object atr in fi.GetCustomAttributes(true))
                {
                    // če je atribut XmlEnumAttribute
                    if ((atr is XmlEnumAttribute) && (((XmlEnumAttribute)atr).Name == xmlData))
                    {
                        result = (T)enumValue;
                        exit = true;
                        break;
                    }
                }

                if (exit)
                {
                    break;
                }
            }

            return result;
        }

        #endregion

        #region Podatkovne pretvorbe

        /// <summary>
        /// Returns the string as UTF-8 bytes in a new MemoryStream rewound to position 0, so
        /// readers start at the beginning. No byte order mark is written, and the caller owns the
        /// stream. Null data throws from GetBytes.
        /// </summary>
        public static Stream GetStream(this String data)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(data);
            MemoryStream stream = new MemoryStream();
            stream.Write(bytes, 0, bytes.Length);
            stream.Seek(0, SeekOrigin.Begin);

            return stream;
        }

        /// <summary>
        /// Formats with '.' as the decimal separator regardless of the current culture, and keeps
        /// the decimal's scale, e.g. 1.50m gives "1.50".
        /// </summary>
        public static string ToHL7String(this decimal decValue)
        {
            System.Globalization.NumberFormatInfo nf = new System.Globalization.NumberFormatInfo();
            nf.NumberDecimalSeparator = ".";

            return decValue.ToString(nf);
        }

        public static decimal ToDecimalFromHL7(this string stringValue)
        {
            System.Globalization.NumberFormatInfo nf = new System.Globalization.NumberFormatInfo();
            nf.NumberDecimalSeparator = ".";

            // Null is read as "0". NumberStyles.Float accepts a sign, surrounding whitespace, '.'
            // and an exponent, but no thousands separator: "1.5E2" gives 150, while "1,5" and an
            // empty string throw FormatException.
            return decimal.Parse(stringValue ?? "0", System.Globalization.NumberStyles.Float, nf);
        }

        /// <summary>
        /// Decodes Base64 and reads the bytes as text with StreamReader's default UTF-8 decoding; a
        /// byte order mark, if present, picks the encoding instead. Any failure, such as invalid
        /// Base64, becomes SplosnaIzjema. Null and empty input are returned unchanged.
        /// </summary>
        public static string FromBase64String(this String base64String)
        {
            if (!string.IsNullOrEmpty(base64String))
            {
                try
                {
                    MemoryStream ms = new MemoryStream(Convert.FromBase64String(base64String));
                    StreamReader sr = new StreamReader(ms);
                    var result = sr.ReadToEnd();
                    sr.Close();

                    return result;
                }
                catch (Exception)
                {
                    throw new SplosnaIzjema("Napaka pri pretvorbi podpisa iz oblike Base64.");
                }
            }

            return base64String;
        }

        public static string ToXmlBool(this bool value)
        {
            // bool.ToString gives "True" or "False"; lowering yields the "true"/"false" form that
            // XML Schema booleans use.
            return value.ToString().ToLower();
        }

        public static string ToXmlBool(this bool? value)
        {
            // A null value gives null; otherwise the result is the same lower-case text as above.
            if (!value.HasValue)
            {
                return null;
            }

            return value.Value.ToString().ToLower();
        }

        #endregion

        #region SignedXml metode

        public static void TryComputeSignature(this SignedXml xml)
        {
            // Signs with retries enabled.
            TryComputeSignature(xml, true);
        }

        /// <summary>
        /// Retries ComputeSignature on failure. With retries on, at most five attempts are made,
        /// waiting i*200 ms after failed attempt i: 200, 400, 600 and 800 ms, 2 s in all, before
        /// the fifth failure is rethrown. With computeSignatureRetry false, maxRetries is 0, so the
        /// first failure is rethrown.
        /// </summary>
        public static void TryComputeSignature(this SignedXml xml, bool computeSignatureRetry)
        {
            const int c_maxRetries = 5;

            int i = 1;
            int maxRetries = computeSignatureRetry ? c_maxRetries : 0;

            while (true)
            {
                try
                {
                    Log.Debug("TryComputeSignature()...poskus " + i);
                    xml.ComputeSignature();
                    break;
                }
                catch (Exception exc)
                {
                    uint hResult = (uint)exc.HResult;
                    Log.Error("TryComputeSignature()...poskus " + i + ": " + exc.GetType().Name + " (" + exc.Message + ", 0x" + hResult.ToString("X") + ") - OS: " + Marshal.GetLastWin32Error());

                    // A user cancel is rethrown at once without further attempts. HResult is cast
                    // to uint so it compares with these hex constants, which exceed
                    // Int32.MaxValue.
                    if ((i >= maxRetries) || (hResult == 0x8010006E /* SCARD_W_CANCELLED_BY_USER */) || (hResult == 0x800704C7 /* ERROR_CANCELLED */))
                    {
                        throw exc;
                    }

                    Thread.Sleep(i * 200);
                    i++;
                }
            }
        }

        #endregion

        #region Exception metode

        /// <summary>
        /// Collects, from the outermost exception inward, each non-empty message. For SOAP
        /// exceptions, the non-empty fault detail text follows right after its message. Execution
        /// puts this list in SeznamPodrobnostiNapake.
        /// </summary>
        public static List<string> GetExceptionDetailsList(this Exception ex)
        {
            List<string> result = new List<string>();

            for (Exception current = ex; current != null; current = current.InnerException)
            {
                if (!string.IsNullOrEmpty(current.Message))
                {
                    result.Add(current.Message);
                }

                if ((current is SoapException) && ((SoapException)current).Detail != null && !string.IsNullOrEmpty(((SoapException)current).Detail.InnerText))
                {
                    result.Add(((SoapException)current).Detail.InnerText);
                }
            }

            return result;
        }

        // izpis podrobnosti napake v log file 
        public static void LogExceptionDetails(this Exception ex)
        {
            // Defaults: this class's logger, error level, stack trace included.
            LogExceptionDetails(ex, Log, false, true);
        }

        // izpis podrobnosti napake v log file 
        public static void LogExceptionDetails(this Exception ex, bool isWarn)
        {
            // Uses this class's logger; the stack trace is included.
            LogExceptionDetails(ex, Log, isWarn);
        }

        // izpis podrobnosti napake v log file 
        public static void LogExceptionDetails(this Exception ex, ILog log)
        {
            // Error level, with the stack trace.
            LogExceptionDetails(ex, log, false, true);
        }

        // izpis podrobnosti napake v log file 
        public static void LogExceptionDetails(this Exception ex, ILog log, bool isWarn)
        {
            LogExceptionDetails(ex, log, isWarn, true);
        }

        // izpis podrobnosti napake v log file 
        public static void LogExceptionDetails(this Exception ex, ILog log, bool isWarn, bool stackTrace)
        {
            // A null exception logs nothing.
            if (ex == null)
            {
                return;
            }

            // The outer exception's message is prefixed by its kind. SOAP exceptions also log
            // their fault detail when it has text.
            if (ex is SoapException)
            {
                if (isWarn)
                {
                    log.Warn("SOAP Exception message: " + ex.Message);
                }
                else
                {
                    log.Error("SOAP Exception message: " + ex.Message);
                }

                if (((SoapException)ex).Detail != null && !string.IsNullOrEmpty(((SoapException)ex).Detail.InnerText))
                {
                    if (isWarn)
                    {
                        log.Warn("SOAP Exception details: " + ((SoapException)ex).Detail.InnerText);
                    }
                    else
                    {
                        log.Error("SOAP Exception details: " + ((SoapException)ex).Detail.InnerText);
                    }
                }
            }
            else
            {
                if (isWarn)
                {
                    log.Warn("Exception message: " + ex.Message);
                }
                else
                {
                    log.Error("Exception message: " + ex.Message);
                }
            }

            // Inner exceptions log their bare message and any SOAP detail, outermost first, at the
            // same level as the outer one.
            for (Exception inner = ex.InnerException; inner != null; inner = inner.InnerException)
            {
                if (isWarn)
                {
                    log.Warn(inner.Message);
                }
                else
                {
                    log.Error(inner.Message);
                }

                if (inner is SoapException && ((SoapException)inner).Detail != null && !string.IsNullOrEmpty(((SoapException)inner).Detail.InnerText))
                {
                    if (isWarn)
                    {
                        log.Warn(((SoapException)inner).Detail.InnerText);
                    }
                    else
                    {
                        log.Error(((SoapException)inner).Detail.InnerText);
                    }
                }
            }

            // Only the outer exception's stack trace is written; inner stack traces are not.
            if (stackTrace)
            {
                if (ex is SoapException)
                {
                    if (isWarn)
                    {
                        log.Warn("SOAP Exception stacktrace: " + ex.StackTrace);
                    }
                    else
                    {
                        log.Error("SOAP Exception stacktrace: " + ex.StackTrace);
                    }
                }
                else
                {
                    if (isWarn)
                    {
                        log.Warn("Exception stacktrace: " + ex.StackTrace);
                    }
                    else
                    {
                        log.Error("Exception stacktrace: " + ex.StackTrace);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// True only for a non-empty string of ASCII '0' to '9', such as "0123". Null, "", "+1",
        /// "1.5" and non-ASCII Unicode digits give false.
        /// </summary>
        public static bool isDigits(this string input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            foreach (char c in input)
            {
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Two nulls count as equal; one null does not. After a length check, neither array may
        /// hold an element missing from the other, using default equality. Order is ignored, and
        /// since Except compares distinct values, {1,1,2} and {1,2,2} also count as equal.
        /// </summary>
        public static bool ItemsEqual<T>(this T[] arr1, T[] arr2)
        {
            if (arr1 == null && arr2 == null)
            {
                return true;
            }
            if ((arr1 == null) || (arr2 == null) || (arr1.Count() != arr2.Count()))
            {
                return false;
            }
            return arr1.Except(arr2).Any() == false && arr2.Except(arr1).Any() == false;
        }
    }
}
