/*
 * Stateless extension helpers for building and parsing text messages, formatting values for
 * display, converting loosely typed objects, and setting WinForms and XML details. Two text
 * formats appear: '|'-separated key=value messages read by ToMessageDictionary, and
 * key:value;key:value strings written by EncodeToString and read by DecodeFromString.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace DorvoLor.Core
{
    public static class Extensions
    {
        /// <summary>
        /// A missing key returns the empty string, so callers cannot tell it apart from a key
        /// stored with an empty value.
        /// </summary>
        public static string GetValue(this IDictionary<string, string> dictionary, string key)
        {
            // avoid having to ContainsKey(key), thus minimizing lookups
            string value;
            if (dictionary.TryGetValue(key, out value))
            {
                return value;
            }
            return string.Empty;
        }

        /// <summary>
        /// Value comes before field in the parameters: "".AddValuePair("5", "qty") gives "qty=5 ",
        /// trailing space included.
        /// </summary>
        public static string AddValuePair(this string msg, string value, string field)
        {
            msg += string.Format("{0}={1} ", field, value);
            return msg;
        }

        /// <summary>
        /// The result always ends with the delimiter: "a".AddValueToLine("b", ",") gives "ab,".
        /// </summary>
        public static string AddValueToLine(this string line, string value, string delimiter)
        {
            line += String.Format("{0}{1}", value, delimiter);
            return line;
        }

        public static IDictionary<string, string> ToMessageDictionary(this string message)
        {
            // Each '|' segment is split at its first '=' only, so "a=1|b=x=y" yields a→"1" and
            // b→"x=y". A repeated key makes ToDictionary throw.
            return message.Split('|').ToDictionary(s => s.Split(new[] { '=' }, 2)[0], s => s.Split(new[] { '=' }, 2)[1]);
        }

        public static HashSet<T> ToHashSet<T>()
        {
            return new HashSet<T>();
        }

        public static HashSet<T> ToHashSet<T>(this IEnumerable<T> source)
        {
            return new HashSet<T>(source);
        }

        /// <summary>
        /// Cannot create own DraggableDataGridView control bc it doesn't appear in the designer toolbox- so extended it 
        /// </summary>
        /// <param name="dgv"></param>
        /// <param name="setting"></param>
        public static void DoubleBuffered(this DataGridView dgv, bool setting)
        {
            // DoubleBuffered is a protected Control property, so it is reached by reflection with
            // non-public instance binding flags.
            var dgvType = dgv.GetType();
            var pi = dgvType.GetProperty("DoubleBuffered",
                BindingFlags.Instance | BindingFlags.NonPublic);
            pi.SetValue(dgv, setting, null);
        }

        /// <summary>
        /// Checks if the given string contains an valid number. 
        /// Floatingpoint numbers are only detected, if they use the currents cultures decimal point.
        /// </summary>
        /// <param name="s">The string to check</param>
        /// <param name="floatpoint"> Deterines, if the hestack contains floating point numbers. If this parameter
        /// is false, numbers such as 3.57 are recognized as false.</param>
        /// <returns></returns>
        public static bool IsNumber(this string s, bool floatpoint)
        {
            string needle = s.Trim();

            // The floating-point path accepts any number style under the current UI culture. The
            // integer path uses Int32.TryParse defaults, so "3.57" fails when floatpoint is false.
            if (floatpoint)
            {
                double d;   
                return double.TryParse(needle, NumberStyles.Any, Thread.CurrentThread.CurrentUICulture, out d);
            }
            else
            {
                int i;
                return Int32.TryParse(needle, out i);
            }
        }

        public static string ToViewString(this long value)
        {
            // Zero shows as blank: 5 gives "5" and 0 gives the empty string.
            return value != 0 ? value.ToString() : string.Empty;
        }

        public static string ToViewString(this int value)
        {
            return value != 0 ? value.ToString() : string.Empty;
        }

        public static string ToViewString(this decimal value)
        {
            return value != 0 ? value.ToString() : string.Empty;
        }

        public static string ToViewString(this string value)
        {
            return !string.IsNullOrEmpty(value) ? value: string.Empty;
        }

        public static DateTime ToDateTime(this object value)
        {
            return Convert.ToDateTime(value);
        }

        public static string EncodeMessageValue(this string value)
        {
            // "12:30 PM" becomes "12*30~PM", and DecodeMessageValue turns it back.
            return value.Replace(':', '*').Replace(' ', '~');
        }

        public static string DecodeMessageValue(this string value)
        {
            return value.Replace('*', ':').Replace('~', ' ');
        }

        public static string ToDateTimeValueString(this DateTime value)
        {
            // Only colons are replaced and spaces stay. The text follows the current culture's
            // default date format.
            return value.ToString().Replace(':', '*');
        }

        public static int ToInt(this object value)
        {
            return Convert.ToInt32(value);
        }

        public static decimal ToDecimal(this object value)
        {
            return Convert.ToDecimal(value);
        }

        public static double ToDouble(this object value)
        {
            return Convert.ToDouble(value);
        }

        public static bool ToBool(this object value)
        {
            return Convert.ToBoolean(value);
        }

        public static string EncodeToString(this IDictionary<string, string> value)
        {
            // {a:1, b:2} builds "a:1;b:2;", and Substring drops the trailing ';' to give
            // "a:1;b:2".
            string str = value.Aggregate(string.Empty, (current, pair) => current + String.Format("{0}:{1};", pair.Key, pair.Value));
            return str.Substring(0, str.Length - 1);
        }

        public static IDictionary<string, string> DecodeFromString(this string value)
        {
            var dictionary = new Dictionary<string, string>();
            
            // Each ';' entry is split on every ':', and only the first two parts become key and
            // value. A repeated key makes Add throw.
            var pairs = value.Split(';').Select(pair => pair.Split(':'));

            foreach (var pair in pairs)
            {
                dictionary.Add(pair[0], pair[1]);
            }

            return dictionary;
        }

        public static string GetElementValue(this XElement element, string name)
        {
            var elem = element.Element(name);
            // A missing child element gives the empty string rather than null.
            if (elem != null)
            {
                return elem.Value;
            }
            return "";
        }
    }
}
