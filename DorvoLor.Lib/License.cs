/*
 * Wraps the licensing client library. It builds a ClientLicense from four stored settings,
 * validates it against the server with retries, and stamps platform and version details into its
 * property bag. CheckLicenseStatus is the main path: it takes a machine ID from the install key or
 * from a newly requested trial, calls ValidateLicenseWithRetries, and then rewrites a surety file
 * in a folder under the user's Personal folder to track the first run and a pro registration
 * expiry stamp. Status codes below 10 are EnumValidationStatus values; this class adds 10, 11 and
 * 12 for an empty machine ID, a key that doesn't match the keyset and an expired trial. Most
 * methods log failures through SimpleLogger and return a neutral value instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

using LomaCons.InstallKey.ClientSide;
using LomaCons.InstallKey.Common;

using DorvoLor.Lib.Properties;
using DorvoLor.Logger.Logging;

namespace DorvoLor.Lib
{
    public class License
    {
        /// <summary>
        /// Used by the instance methods for logging; the static methods have no instance, so they
        /// create their own SimpleLogger when they need one.
        /// </summary>
        private readonly SimpleLogger logger = new SimpleLogger();

        /// <summary>
        /// Guards the expired-trial branch of CheckLicenseStatus so that two calls on the same
        /// instance can't read and rewrite the surety file at the same time.
        /// </summary>
        private readonly object lockObj = new object();

        public License()
        {
        }

        /// <summary>
        /// Holds the last result of CheckLicenseStatus. It is reset to 0 at the start of each call
        /// and set from ValidateLicenseWithRetries only when a machine ID exists.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Set only after a successful validation: true when this run added the first-time-check
        /// stamp, false when the license already carried it.
        /// </summary>
        public bool FirstTimeRun { get; set; }

        /// <summary>
        /// Turns a null setting into an empty string so LoadClientLicense can test it with
        /// Equals(string.Empty); the three getters below do the same. This password is also the key
        /// for every Surety serialize and deserialize call in this class.
        /// </summary>
        private static string GetPassword()
        {
            string value = Settings.Default.Password;
            return value ?? string.Empty;
        }

        private static string GetKeySetName()
        {
            string value = Settings.Default.KeysetName;
            return value ?? string.Empty;
        }

        private static string GetValidationCode()
        {
            string value = Settings.Default.ValidationCode;
            return value ?? string.Empty;
        }

        private static string GetFactorCode()
        {
            string value = Settings.Default.FactorCode;
            return value ?? string.Empty;
        }

        /// <summary>
        /// Builds the client license from the settings and points it at the validator URL and the
        /// surety file. Returns null when any of the four settings is empty or on a thread abort;
        /// any other error is logged and rethrown.
        /// </summary>
        internal ClientLicense LoadClientLicense()
        {
            try
            {
                // The folder must exist before SuretyStorageFile is given a path inside it.
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\PriceSquawk\";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);

                ISuretyStorage oSirety = new SuretyStorageFile(dir + "Pristine.dat");
                // All four values are required; a single empty setting, such as a blank factor
                // code, makes the method return null instead of a half-configured license.
                if (!GetPassword().Equals(string.Empty) && !GetKeySetName().Equals(string.Empty) && !GetValidationCode().Equals(string.Empty) && !GetFactorCode().Equals(string.Empty))
                {
                    ClientLicense ret = new ClientLicense(GetPassword(), GetKeySetName(), GetValidationCode(), GetFactorCode()) { ValidatorUrl = Settings.Default.LicenseUrl, SuretyStorage = oSirety };
                    return ret;
                }
                return null;
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
                return null;
            }
            catch (Exception)
            {
                logger.AddLog(LogEntryType.Error, Resources.Get_License_Instance_Exception_ID);
                throw;
            }
        }

        /// <summary>
        /// Gets a machine ID, validates it, then updates the stored surety according to the
        /// outcome. Returns the status code, or 0 after logging on any failure.
        /// </summary>
        internal int CheckLicenseStatus(ClientLicense oLicense, Form oMainForm, int iPlatform)
        {
            try
            {
                string sMachineID;
                // A licensed install reuses its install key as the machine ID. Otherwise a trial
                // key is requested from the web service, and an empty reply from a failed request
                // skips validation altogether.
                if (oLicense.IsLicensed)
                {
                    sMachineID = oLicense.InstallKey;
                }
                else
                {
                    sMachineID = RequestTrialLicense(iPlatform);
                }

                // Reset first, so an empty machine ID leaves Status at 0 and not at the result of
                // an earlier call.
                Status = 0;
                if (sMachineID != string.Empty)
                {
                    // The platform number is cast to MainForm.Platform, so the bag stores the enum
                    // name. These three properties are written before ValidateLicenseWithRetries
                    // is called.
                    AddOrSetLicensingProperty(oLicense, Resources.Platform_ID, ((MainForm.Platform)iPlatform).ToString());
                    AddOrSetLicensingProperty(oLicense, Resources.PS_Version_ID, MainForm.PsVersion);

                    FileVersionInfo fName = Process.GetCurrentProcess().MainModule.FileVersionInfo;
                    string prodName = Process.GetCurrentProcess().MainModule.FileVersionInfo.ProductName;
                    // A blank product name falls back to the Unknown resource, so the stored value
                    // is that text, a space and the product version.
                    if (string.IsNullOrEmpty(prodName)) prodName = Resources.Unknown_ID;
                    AddOrSetLicensingProperty(oLicense, Resources.Product_Name_ID, prodName + Resources.Space_ID + fName.ProductVersion);

                    Status = ValidateLicenseWithRetries(oLicense, sMachineID);
                }

                // Same folder as in LoadClientLicense; the surety file inside it is read and
                // rewritten below.
                string dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\PriceSquawk\";

                if (Status == (int)EnumValidationStatus.Succesfull)
                {
                    try
                    {
                        #region Is the Pro registration still valid?

                        // A successful validation clears any pro registration expiry stamp, so a
                        // later expiry starts a fresh grace window. The check reads the in-memory
                        // license bag, but the removal is made on a copy deserialized from the
                        // file, which is then persisted back.
                        if (oLicense.PropertyBag.ContainsKey(Resources.Pro_Registration_Expiry_ID))
                        {
                            ISuretyStorage ss = new SuretyStorageFile(dir + "Pristine.dat");
                            // The cast to SuretyStorageStream gives access to RestoreSurety and
                            // PersistSurety and depends on SuretyStorageFile being one. The text
                            // is deserialized and re-serialized with the password setting.
                            Surety surety = Surety.DeserializeSurety(((SuretyStorageStream)ss).RestoreSurety(), GetPassword());

                            surety.PropertyBag.Remove(Resources.Pro_Registration_Expiry_ID);
                            string x = Surety.SerializeSurety(surety, GetPassword());
                            ((SuretyStorageStream)ss).PersistSurety(x);

                            logger.AddLog(LogEntryType.Information, Resources.Get_License_Key_Pro_Registration_Millenium_Cleared_ID);
                        }
                        #endregion

                        #region First time check

                        // The first-time stamp is written only once; on later successful runs its
                        // presence in the license bag sets FirstTimeRun to false.
                        if (oLicense.PropertyBag.ContainsKey(Resources.First_Time_Check_ID))
                        {
                            FirstTimeRun = false;
                        }
                        else
                        {
                            ISuretyStorage ss = new SuretyStorageFile(dir + "Pristine.dat");
                            Surety surety = Surety.DeserializeSurety(((SuretyStorageStream)ss).RestoreSurety(), GetPassword());

                            // Uses the license's time provider rather than DateTime.UtcNow, the
                            // same time source as the expiry stamps in the branch below.
                            DateTime nowUTC = oLicense.TimeProvider.GetUtcNow();
                            surety.PropertyBag.Add(Resources.First_Time_Check_ID, nowUTC);
                            string x = Surety.SerializeSurety(surety, GetPassword());
                            ((SuretyStorageStream)ss).PersistSurety(x);

                            FirstTimeRun = true;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // Errors while editing the surety file are only logged, so a successful
                        // Status is still returned.
                        logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                    }
                }
                else if (Status == 12)
                {
                    // Status 12 means ValidateLicenseWithRetries found an expired trial. Nothing
                    // happens here if the surety file is missing.
                    lock (lockObj)
                    {
                        if (File.Exists(dir + "Pristine.dat"))
                        {
                            ISuretyStorage ss = new SuretyStorageFile(dir + "Pristine.dat");
                            Surety surety = Surety.DeserializeSurety(((SuretyStorageStream)ss).RestoreSurety(), GetPassword());

                            DateTime nowUTC = oLicense.TimeProvider.GetUtcNow();
                            // The order page address is the site base with the machine ID
                            // appended.
                            string url = Resources.Base_DorvoLor_Website_ID + sMachineID;
                            
                            // The stamp's presence is checked in the license bag, but its value is
                            // read from and written to the file copy.
                            if (oLicense.PropertyBag.ContainsKey(Resources.Pro_Registration_Expiry_ID))
                            {
                                DateTime proRegistrationExpiry = (DateTime)surety.PropertyBag[Resources.Pro_Registration_Expiry_ID];
                                // Example: a stamp made on day 1 gives a limit of day 11. On day 5
                                // the limit is still later, so only the grace message is logged.
                                // On day 12 it isn't, so the stamp is reset to now and the user is
                                // prompted, which opens a new 10-day window.
                                if (proRegistrationExpiry.AddDays(10).CompareTo(nowUTC) > 0)
                                {
                                    logger.AddLog(LogEntryType.Terminating, string.Format(Resources.Get_License_Key_Pro_Registration_In_Grace_Period_ID, nowUTC, proRegistrationExpiry));
                                }
                                else
                                {
                                    surety.PropertyBag[Resources.Pro_Registration_Expiry_ID] = nowUTC;
                                    string x = Surety.SerializeSurety(surety, GetPassword());
                                    ((SuretyStorageStream)ss).PersistSurety(x);
                                    logger.AddLog(LogEntryType.Terminating, string.Format(Resources.Get_License_Key_First_Time_Pro_Registration_ID, nowUTC, proRegistrationExpiry));
                                    // Invoke runs the dialog on the UI thread and blocks this
                                    // thread, still holding lockObj, until the user answers.
                                    oMainForm.Invoke(new MethodInvoker(
                                        () =>
                                            {
                                                // Yes opens the order page with Process.Start. If
                                                // that throws, the machine ID is copied to the
                                                // clipboard and shown in an error box with a note to
                                                // contact support.
                                                if (MessageBox.Show(
                                                    Resources.You_have_been_converted_back_to_a_trial_user_ID + Environment.NewLine + Environment.NewLine
                                                    + Resources.Do_you_wish_to_re_register_ID,
                                                    Resources.Your_license_has_expired_ID, MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0)
                                                    == DialogResult.Yes)
                                                {
                                                    try
                                                    {
                                                        Process process = Process.Start(url);
                                                        if (process != null) return;
                                                    }
                                                    catch (Exception)
                                                    {
                                                        Clipboard.SetText(sMachineID);
                                                        MessageBox.Show(Resources.Unable_to_open_the_order_page_ID + Environment.NewLine + Environment.NewLine + Resources.Your_machine_ID + Environment.NewLine + sMachineID + Environment.NewLine + Resources.Please_contact_support_for_assistance, Resources.ERROR_ID, MessageBoxButtons.OK);
                                                    }
                                                }
                                            }));
                                }
                            }
                            else
                            {
                                // First time an expired trial is seen: stamp the current time,
                                // persist it, log, and prompt exactly as in the branch above.
                                surety.PropertyBag.Add(Resources.Pro_Registration_Expiry_ID, nowUTC);
                                string x = Surety.SerializeSurety(surety, GetPassword());
                                ((SuretyStorageStream)ss).PersistSurety(x);
                                logger.AddLog(LogEntryType.Information, string.Format(Resources.Get_License_Key_First_Time_Pro_Registration_Successful_ID, nowUTC));
                                oMainForm.Invoke(new MethodInvoker(
                                    () =>
                                        {
                                            if (MessageBox.Show(
                                                Resources.You_have_been_converted_back_to_a_trial_user_ID + Environment.NewLine + Environment.NewLine
                                                + Resources.Do_you_wish_to_re_register_ID,
                                                Resources.Your_license_has_expired_ID, MessageBoxButtons.YesNo,
                                                MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, 0)
                                                == DialogResult.Yes)
                                            {
                                                try
                                                {
                                                    Process process = Process.Start(url);
                                                    if (process != null) return;
                                                }
                                                catch (Exception)
                                                {
                                                    Clipboard.SetText(sMachineID);
                                                    MessageBox.Show(Resources.Unable_to_open_the_order_page_ID + Environment.NewLine + Environment.NewLine + Resources.Your_machine_ID + Environment.NewLine + sMachineID + Environment.NewLine + Resources.Please_contact_support_for_assistance, Resources.ERROR_ID, MessageBoxButtons.OK);
                                                }
                                            }
                                        }));
                            }
                        }
                    }
                }

                return Status;
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
                return 0;
            }
            catch (WebException)
            {
                // A WebException from the trial request or the server validation is logged and
                // yields 0, the same value an empty machine ID leaves in Status.
                logger.AddLog(LogEntryType.Error, Resources.Get_License_Key_Web_Exception_ID);
                return 0;
            }
            catch (Exception ex)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), ex);
                return 0;
            }
        }

        /// <summary>
        /// Overwrites the value when the key exists and adds it otherwise. Failures are logged and
        /// swallowed so that CheckLicenseStatus carries on.
        /// </summary>
        private void AddOrSetLicensingProperty(ClientLicense oLicense, string key, string value)
        {
            try
            {
                if (oLicense.PropertyBag.ContainsKey(key))
                {
                    oLicense.PropertyBag[key] = value;
                }
                else
                {
                    oLicense.PropertyBag.Add(key, value);
                }
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Opens the license form on the UI thread. From another thread, BeginInvoke queues it
        /// without waiting; on the UI thread it is shown directly. Returns an empty string on every
        /// path.
        /// </summary>
        private string CheckForNewLicenseKey(ClientLicense oLicense, MainForm oMainForm)
        {
            try
            {
                if (oMainForm.InvokeRequired)
                {
                    oMainForm.BeginInvoke(new MethodInvoker(oMainForm.ShowLicenseForm));
                }
                else
                {
                    oMainForm.ShowLicenseForm();
                }

                return string.Empty;
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
                return string.Empty;
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Routes ShowLicenseForm to the UI thread the same way as CheckForNewLicenseKey, with no
        /// return value.
        /// </summary>
        private void CheckForLicense(ClientLicense oLicense, int iStatus, MainForm oMainForm)
        {
            try
            {
                if (oMainForm.InvokeRequired)
                {
                    oMainForm.BeginInvoke(new MethodInvoker(oMainForm.ShowLicenseForm));
                }
                else
                {
                    oMainForm.ShowLicenseForm();
                }
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Returns true for a licensed install unless it is a trial that has expired. Returns false
        /// when unlicensed or on a thread abort.
        /// </summary>
        internal bool IsLicenseValid(ClientLicense oLicense)
        {
            try
            {
                bool ret = false;
                if (!oLicense.IsLicensed)
                    return ret;

                if (oLicense.IsTrial && oLicense.IsTrialExpired())
                {
                    return false;
                }

                return true;
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
                return false;
            }
            catch (WebException)
            {
                //Can't connect to the website so let's just continue so the user can work offline
                return true;
            }
            catch (Exception)
            {
                // Other errors reach the caller without being logged.
                throw;
            }
        }

        /// <summary>
        /// Returns true only for a licensed trial whose trial has expired. A full license, an
        /// unlicensed install and any caught error all give false.
        /// </summary>
        internal static bool IsLicenseExpired(ClientLicense oLicense)
        {
            try
            {
                if (oLicense.IsLicensed)
                {
                    if (!oLicense.IsTrial)
                    {
                        return false;
                    }
                    if (oLicense.IsTrialExpired())
                    {
                        return true;
                    }
                }
            }
            catch (ThreadAbortException)
            {
                SimpleLogger logger = new SimpleLogger();
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                SimpleLogger logger = new SimpleLogger();
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// Asks the demo license web service for a trial, sending the machine ID, a UTC timestamp
        /// and a platform label. Returns the service's reply, or an empty string after logging any
        /// failure.
        /// </summary>
        internal string RequestTrialLicense(int iPlatform)
        {
            try
            {
                PSDemoService.PsDemoLicService psService = new PSDemoService.PsDemoLicService();
                string machineId = GetMachineID();
                // The timestamp is the current UTC time in its default string form, preceded by a
                // "::::" prefix.
                string dateTime = "::::" + DateTime.UtcNow;

                string platform;
                // Maps platform numbers to labels: 0 and 1 to the x64 and x86 resources, 10, 11
                // and 12 to the IIS app, API and WCF resources, and anything else to Unknown. The
                // label is then put into the app-name format string.
                switch (iPlatform)
                {
                    case 0:
                        platform = Resources.X64_Platofrm_ID;
                        break;
                    case 1:
                        platform = Resources.X86_Platofrm_ID;
                        break;
                    case 10:
                        platform = Resources.IIS_APP_Platofrm_ID;
                        break;
                    case 11:
                        platform = Resources.IIS_API_Platofrm_ID;
                        break;
                    case 12:
                        platform = Resources.IIS_WCF_Platofrm_ID;
                        break;
                    default:
                        platform = Resources.Unknown_ID;
                        break;
                }

                return psService.RequestNewTrialLicense(machineId, dateTime, string.Format(Resources.AppName_Platform_Format_ID, platform));
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
                return string.Empty;
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the FingerPrint value that RequestTrialLicense sends as the machine ID, or an
        /// empty string after logging if it fails.
        /// </summary>
        public static string GetMachineID()
        {
            try
            {
                string ret = FingerPrint.Value();
                return ret;
            }
            catch (ThreadAbortException)
            {
                SimpleLogger logger = new SimpleLogger();
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                SimpleLogger logger = new SimpleLogger();
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return string.Empty;
        }

        /// <summary>
        /// Reads the Professional entry of the license bag as a boolean. Unlicensed installs, and
        /// any failure to read or convert the entry, give false.
        /// </summary>
        public bool IsProfessional(ClientLicense cl)
        {
            try
            {
                if (!cl.IsLicensed)
                    return false;

                // Convert.ToBoolean accepts a bool or the text "True" or "False" in any case;
                // other text throws and lands in the catch below.
                bool pro = Convert.ToBoolean(cl.PropertyBag[Resources.Professional_ID]);
                return pro;
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return false;
        }

        /// <summary>
        /// Runs the local checks and the server validation, retrying only when an IOException
        /// occurs. Returns the resulting code, or 0 after logging when every attempt fails or
        /// another error occurs.
        /// </summary>
        internal int ValidateLicenseWithRetries(ClientLicense oLicense, string sMachineID)
        {
            int attempts = 0;
            int validationStatus = 0;
            try
            {
                // attempts is incremented inside the test, so the body runs with attempts equal to
                // 1, 2 and 3. Every path that doesn't throw breaks out after a single pass.
                while (attempts++ < 3)
                {
                    try
                    {
                        if (oLicense == null)
                        {
                            // A null license is rebuilt from the settings before the checks below.
                            oLicense = LoadClientLicense();
                        }

                        // The checks run in this order: 10 for an empty machine ID, 11 when the
                        // key doesn't fit the keyset, then the server call.
                        if (sMachineID.Length == 0)
                        {
                            validationStatus = 10;
                            break;
                        }

                        if (!oLicense.DoesInstallKeyMatchKeyset(sMachineID))
                        {
                            validationStatus = 11;
                            break;
                        }

                        EnumValidationStatus thisStatus = oLicense.ValidateAgainstServer(sMachineID);
                        // The expiry test runs after ValidateAgainstServer, so an expired trial
                        // reports 12 whatever status the server returned.
                        if (IsLicenseExpired(oLicense))
                        {
                            validationStatus = 12;
                            break;
                        }
                        else
                        {
                            validationStatus = (int)thisStatus;
                            break;
                        }
                    }
                    catch (IOException)
                    {
                        // Example: an IOException on attempt 1 is logged and followed by a 500 ms
                        // wait, and attempt 2 does the same. On attempt 3 the exception is
                        // rethrown to the outer catch, which logs it and returns 0.
                        if (attempts < 3)
                        {
                            logger.AddLog(LogEntryType.Terminating, string.Format(Resources.Validation_Failed_Retry_ID, attempts));
                            Thread.Sleep(500);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }

                return validationStatus;
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }

            return 0;
        }

        /// <summary>
        /// Shows a dialog for a status code. Succesfull gets an information dialog; every other
        /// code, including 10 to 12, gets an error dialog with the resource text chosen below.
        /// </summary>
        internal void ShowValidationResult(int iResult, Form form)
        {
            EnumValidationStatus status;
            try
            {
                // Codes below 10 are treated as EnumValidationStatus values. Negative numbers also
                // take this branch and end at the unknown-error message.
                if (iResult < 10)
                {
                    switch (status = (EnumValidationStatus)iResult)
                    {
                        case EnumValidationStatus.Succesfull:
                            DisplayMessage(Resources.Successful_ID, Resources.Validation_Status_ID, form, true);
                            break;
                        case EnumValidationStatus.Terminated:
                            DisplayErrorMessage(Resources.License_Expired_ID, Resources.Validation_Status_ID, form);
                            break;
                        case EnumValidationStatus.WrongProduct:
                            DisplayErrorMessage(Resources.Wrong_Product_ID, Resources.Validation_Status_ID, form);
                            break;
                        case EnumValidationStatus.NotActivated:
                            DisplayErrorMessage(Resources.Not_Activated_ID, Resources.Validation_Status_ID, form);
                            break;
                        case EnumValidationStatus.Invalid:
                            DisplayErrorMessage(Resources.Invalid_ID, Resources.Validation_Status_ID, form);
                            break;
                        default:
                            DisplayErrorMessage(Resources.Unknown_Error_ID, Resources.Validation_Status_ID, form);
                            break;
                    }

                    return;
                }

                // 10, 11 and 12 each show a fixed text and caption pair; any other value of 10 or
                // more shows the unknown-error message.
                switch (iResult)
                {
                    case 10:
                        DisplayErrorMessage(Resources.PS_License_Update_Successful_ID, Resources.PS_License_Authentication_ID, form);
                        break;
                    case 11:
                        DisplayErrorMessage(Resources.License_information_already_up_to_date_ID, Resources.Already_Current_ID, form);
                        break;
                    case 12:
                        DisplayErrorMessage(Resources.PS_License_Update_Failed_ID, Resources.PS_License_Authentication_ID, form);
                        break;
                    default:
                        DisplayErrorMessage(Resources.Unknown_Error_ID, Resources.Validation_Status_ID, form);
                        break;
                }
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Shows an OK dialog with the Hand icon. From a non-UI thread, BeginInvoke queues it and
        /// returns without waiting for the user.
        /// </summary>
        private void DisplayErrorMessage(string strText, string strCaption, Form oMainForm)
        {
            try
            {
                if (oMainForm.InvokeRequired)
                {
                    oMainForm.BeginInvoke(new MethodInvoker(() => MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand)));
                }
                else
                {
                    MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }

        /// <summary>
        /// Informational counterpart of DisplayErrorMessage. Asterisk and Information are the same
        /// MessageBoxIcon value, so both branches show the same icon.
        /// </summary>
        private void DisplayMessage(string strText, string strCaption, Form oMainForm, bool bSuccessful)
        {
            try
            {
                if (oMainForm.InvokeRequired)
                {
                    oMainForm.BeginInvoke(new MethodInvoker(() => MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Asterisk)));
                }
                else
                {
                    MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (ThreadAbortException)
            {
                logger.AddLog(LogEntryType.Terminating, Resources.Thread_Abort_Exception_ID);
            }
            catch (Exception e)
            {
                logger.AddLog(LogEntryType.Error, MethodBase.GetCurrentMethod(), e);
            }
        }
    }
}
