// Stand-in for the outside licensing library LomaCons.InstallKey (common part: EnumValidationStatus, Surety,
// ITimeProvider). A surety here is only a property bag written as XML; nothing reads a licence from it: the
// ClientLicense stand-in always refuses.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace LomaCons.InstallKey.Common
{
    public enum EnumValidationStatus
    {
        Invalid = 0,
        Succesfull = 1,
        NotActivated = 2,
        Terminated = 3,
        WrongProduct = 4
    }

    public interface ITimeProvider
    {
        DateTime GetUtcNow();
    }

    internal class SystemTimeProvider : ITimeProvider
    {
        public DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }
    }

    public class Surety
    {
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        private Dictionary<string, object> propertyBag = new Dictionary<string, object>();

        public Dictionary<string, object> PropertyBag
        {
            get { return propertyBag; }
        }

        public static string SerializeSurety(Surety surety, string password)
        {
            using (var writer = new StringWriter())
            {
                using (var xml = XmlWriter.Create(writer))
                {
                    Serializer.WriteObject(xml, surety.propertyBag);
                }
                return writer.ToString();
            }
        }

        public static Surety DeserializeSurety(string text, string password)
        {
            using (var xml = XmlReader.Create(new StringReader(text)))
            {
                return new Surety { propertyBag = (Dictionary<string, object>)Serializer.ReadObject(xml) };
            }
        }
    }
}
