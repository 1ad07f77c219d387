using System.CodeDom.Compiler;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Web.Services.Description;
using System.Xml.Serialization;

namespace DorvoLor.Lib.PSDemoService
{
    [GeneratedCodeAttribute("System.Web.Services", "4.6.79.0")]
    public delegate void RequestNewTrialLicenseCompletedEventHandler(object sender, RequestNewTrialLicenseCompletedEventArgs e);
}
