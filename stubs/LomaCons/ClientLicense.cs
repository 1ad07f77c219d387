// Stand-in for the outside licensing library LomaCons.InstallKey (client side: ClientLicense, ISuretyStorage,
// SuretyStorageStream, SuretyStorageFile). There is no licence service here, so this stand-in ALWAYS refuses:
// no licence, no trial, no install key, no key accepted, validation never successful, whatever the settings,
// stored sureties or dates are.
using System;
using System.Collections.Generic;
using System.IO;
using LomaCons.InstallKey.Common;

namespace LomaCons.InstallKey.ClientSide
{
    public class ClientLicense
    {
        private readonly Dictionary<string, object> propertyBag = new Dictionary<string, object>();
        private readonly ITimeProvider timeProvider = new SystemTimeProvider();

        public ClientLicense(string password, string keysetName, string validationCode, string factorCode)
        {
        }

        public string ValidatorUrl { get; set; }

        public ISuretyStorage SuretyStorage { get; set; }

        public bool IsLicensed
        {
            get { return false; }
        }

        public bool IsTrial
        {
            get { return false; }
        }

        public DateTime TrialExpires
        {
            get { return DateTime.MinValue; }
        }

        public string InstallKey
        {
            get { return string.Empty; }
        }

        public string CustomerName
        {
            get { return string.Empty; }
        }

        public Dictionary<string, object> PropertyBag
        {
            get { return propertyBag; }
        }

        public ITimeProvider TimeProvider
        {
            get { return timeProvider; }
        }

        public bool IsTrialExpired()
        {
            return true;
        }

        public bool DoesInstallKeyMatchKeyset(string installKey)
        {
            return false;
        }

        public EnumValidationStatus ValidateAgainstServer(string installKey)
        {
            return EnumValidationStatus.Invalid;
        }
    }

    public interface ISuretyStorage
    {
    }

    public abstract class SuretyStorageStream : ISuretyStorage
    {
        public abstract string RestoreSurety();

        public abstract void PersistSurety(string surety);
    }

    /// <summary>Keeps a serialized surety in a file.</summary>
    public class SuretyStorageFile : SuretyStorageStream
    {
        private readonly string path;

        public SuretyStorageFile(string path)
        {
            this.path = path;
        }

        public override string RestoreSurety()
        {
            return File.ReadAllText(path);
        }

        public override void PersistSurety(string surety)
        {
            File.WriteAllText(path, surety);
        }
    }
}
