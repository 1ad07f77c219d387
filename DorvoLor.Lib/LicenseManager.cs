/*
 * Queries a license through the licensing library's License object and caches the outcome in
 * static fields, so every LicenseManager instance reads and writes the same state. Check is the
 * entry point: it asks the library for a status, records the check time, and on success calls
 * UpdateLicenseInfo, which goes through SetLicenseDetails to copy key, expiry, customer name,
 * trial flag, platform and registration from the stored client license. When the server can't be
 * reached, Check decides from the stored license alone. The public static getters expose the
 * cached values to the rest of the program.
 */
using System;
using DorvoLor.Logger.Logging;
using LomaCons.InstallKey.ClientSide;
using System.Collections.Generic;
using System.Threading;

namespace DorvoLor.Lib
{
    sealed class LicenseManager
    {
        /// <summary>
        /// Instance logger; unlike the license fields below it is not shared between instances.
        /// </summary>
        readonly SimpleLogger _logger = new SimpleLogger();
        /// <summary>
        /// Stays at year 1 until Check completes a status check with the library; the offline path
        /// never sets it.
        /// </summary>
        private static DateTime _lastChecked = new DateTime(1, 1, 1);
        private static string _key = "UNLICENSED";
        private static string _expires = "UNLICENSED";
        private static string _licenseName = "UNCLICENSED";
        private static string _trialActive = "UNLICENSED";
        private static string _platform = "";
        /// <summary>
        /// Holds -1 until Check stores the library's status.
        /// </summary>
        private static int _status = -1;
        public static bool IsFirstTime { get; set; }
        public static bool IsRegistered { get; set; }
        static bool _isLicensed;
        public static bool Licensed { get { return _isLicensed; } }
        static bool _isProfessional;
        public static bool Professional { get { return _isProfessional; } }
        public static string Platform { get { return _platform; } }
        public static int Status { get { return _status; } }
        public static string Key { get { return _key; } }
        public static string Expires { get { return _expires; } }
        public static string LicenseName { get { return _licenseName; } }
        public static string TrialActive { get { return _trialActive; } }
        public static DateTime LastChecked { get { return _lastChecked; } }
        public static string ContactEmail { get { return "help@vendor.example"; } }

        /// <summary>
        /// Loads details with a fresh License object, for callers that don't already hold one.
        /// </summary>
        internal void UpdateLicenseInfo() 
        {
            try
            {
                License license = new License();
                SetLicenseDetails(license);
            }
            catch (ThreadAbortException)
            {
                _logger.AddLog(LogEntryType.Message, "License check aborted");
            }
        }

        /// <summary>
        /// Returns the library's status when the status check completes, or 15 in the platform case
        /// below; otherwise returns 1 if the cached licensed flag is set and -1 if not. An aborted
        /// thread also gives -1.
        /// </summary>
        public int Check(MainForm mainForm, int platform, string version)
        {
            try
            {
                var license = new License();
                var clientLicense = license.LoadClientLicense();

                _status = license.CheckLicenseStatus(clientLicense, mainForm, platform);
                // Only status 1 counts as licensed; any other code leaves the detail fields as
                // they were, apart from the trial text.
                _isLicensed = _status == 1;

                _lastChecked = clientLicense.TimeProvider.GetUtcNow();

                if (_isLicensed)
                {
                    // SetLicenseDetails may recompute _isLicensed from the stored license, while
                    // _status keeps the library's value.
                    UpdateLicenseInfo(license);
                }
                else
                {
                    _trialActive = "UNLICENSED";
                }
                // Reads the Platform value just loaded by UpdateLicenseInfo; when the caller
                // passes 11 and the license's platform is anything but "Desktop", the returned
                // status becomes 15 while _isLicensed stays true.
                if (_isLicensed && platform == 11 && !(Platform.Equals("Desktop")))
                {
                    _status = 15;
                }
                IsFirstTime = license.FirstTimeRun;
                return _status;
            }
            catch (ThreadAbortException)
            {
                _logger.AddLog(LogEntryType.Message, "License check aborted");
                return -1;
            }
            catch (System.Net.WebException)
            {
                // Unavailable - cannot reach license server - calculate locally

                License license = new License();
                var clientLicense = license.LoadClientLicense();
                // Starts unlicensed so only the stored license's own flags can turn it on.
                _isLicensed = false;

                if (clientLicense.IsLicensed)
                {
                    if (clientLicense.IsTrial)
                    {
                        // Positive remaining time means expiry is still ahead, e.g. expiring in 2
                        // hours gives +2h and counts as licensed; zero or negative does not.
                        if ((clientLicense.TrialExpires.Subtract(DateTime.UtcNow) > new TimeSpan(0, 0, 0)))
                        {
                            _isLicensed = true;
                        }
                    }
                    else
                    {
                        _isLicensed = true;
                    }
                }

                if (_isLicensed)
                {
                    _logger.AddLog(LogEntryType.Warning, "License check passed without validation.");
                    // Detail loading reruns the trial check through IsTrialExpired and may reset
                    // _isLicensed.
                    UpdateLicenseInfo(license);
                }
                else
                {
                    _logger.AddLog(LogEntryType.Error, "License check failed as could not validate new license.");
                }
            }
            catch (Exception ex)
            {
                // A general failure leaves _isLicensed as it was, so the result below can still
                // reflect an earlier check.
                _logger.AddLog(LogEntryType.Error, System.Reflection.MethodInfo.GetCurrentMethod(), ex);
                _logger.AddLog(LogEntryType.Message, string.Format("Exception type: {0}  base: {1}", ex.GetType(), ex.GetBaseException()));
            }

            // Reached only after the network-failure and general-failure paths.
            if (!_isLicensed)
            {
                return -1;
            }
            return 1;
        }

        private void SetLicenseDetails(License licenseManager)
        {
            try
            {
                // Reloads the client license rather than taking one from the caller.
                var clicense = licenseManager.LoadClientLicense();

                if (clicense != null)
                {
                    _isProfessional = licenseManager.IsProfessional(clicense);
                    _key = clicense.InstallKey;
                    _expires = (clicense.TrialExpires.ToString());
                    _licenseName = (clicense.CustomerName);
                    _trialActive = clicense.IsTrial ? "Trial" : "Licensed";
                    Dictionary<string, object> clicensePropertyBag = clicense.PropertyBag;
                    // The indexer throws if the bag has no Platform entry; the general catch then
                    // fills in the error placeholders.
                    _platform = clicensePropertyBag["Platform"] as String;
                    object platform;
                    // A missing IsRegistered entry defaults to "0", which is treated as not
                    // registered.
                    if (!clicensePropertyBag.TryGetValue("IsRegistered", out platform))
                    {
                        platform = "0";
                    }
                    _logger.AddLog(LogEntryType.Message, "Is Registered: " + platform.ToString());
                    // Empty text or "0" means unregistered; any other value, such as "1", means
                    // registered.
                    if (string.IsNullOrEmpty(platform.ToString()) || platform.ToString() == "0")
                    {
                        IsRegistered = false;
                    }
                    else
                    {
                        IsRegistered = true;
                    }
                    if (clicense.IsLicensed)
                    {
                        if (clicense.IsTrial)
                        {
                            // An expired trial is unlicensed even though the stored license is
                            // marked licensed.
                            if (clicense.IsTrialExpired())
                            {
                                _isLicensed = false;
                            }
                            else
                            {
                                _isLicensed = true;
                            }
                        }
                        else
                        {
                            _isLicensed = true;
                        }
                    }
                    else
                    {
                        _isLicensed = false;
                    }
                }
                else
                {
                    // No stored license: placeholder text is exposed through the getters and
                    // everything reports unlicensed.
                    _isProfessional = false;
                    _key = "Contact Support";
                    _expires = "";
                    _licenseName = "Licensing Error";
                    _trialActive = "";
                    _platform = "";
                    _isLicensed = false;
                }
            }
            catch (ThreadAbortException)
            {
                _logger.AddLog(LogEntryType.Message, "License check aborted");
            }
            catch (Exception ex)
            {
                // Same placeholders as the null case, so a read failure reports unlicensed instead
                // of keeping stale details.
                _isProfessional = false;
                _key = "Contact Support";
                _expires = "";
                _licenseName = "Licensing Error";
                _trialActive = "";
                _platform = "";
                _isLicensed = false;
                _logger.AddLog(LogEntryType.Error, string.Format("License check error: {0}", ex));
            }
        }

        /// <summary>
        /// Overload used by Check to reuse the License object it already created.
        /// </summary>
        internal void UpdateLicenseInfo(License licenseManager)
        {
            try
            {
                SetLicenseDetails(licenseManager);
            }
            catch (ThreadAbortException)
            {
                _logger.AddLog(LogEntryType.Message, "License check aborted");
            }
        }
    }
}
