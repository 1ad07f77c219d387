// Generated-code shape of the PSDemoService web reference (SOAP client for the trial-licence service).
// Its URL is the LicenseUrl setting.
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;

namespace DorvoLor.Lib.PSDemoService
{
    [GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [WebServiceBindingAttribute(Name = "PsDemoLicServiceSoap", Namespace = "http://tempuri.org/")]
    public partial class PsDemoLicService : SoapHttpClientProtocol
    {
        public PsDemoLicService()
        {
            this.Url = global::DorvoLor.Lib.Properties.Settings.Default.LicenseUrl;
        }

        [SoapDocumentMethodAttribute("http://tempuri.org/RequestNewTrialLicense", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string RequestNewTrialLicense(string machineID, string dateTime, string appName)
        {
            object[] results = this.Invoke("RequestNewTrialLicense", new object[] {
                        machineID,
                        dateTime,
                        appName});
            return ((string)(results[0]));
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public partial class RequestNewTrialLicenseCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RequestNewTrialLicenseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }

    [GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    public partial class RequestTrailLicenseCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object[] results;

        internal RequestTrailLicenseCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState) :
                base(exception, cancelled, userState)
        {
            this.results = results;
        }

        public string Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((string)(this.results[0]));
            }
        }
    }
}
