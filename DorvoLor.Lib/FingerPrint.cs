using System;
using System.Linq;
using System.Management;
using System.Security.Cryptography;
using System.Text;

namespace DorvoLor.Lib
{
    /// <summary>
    /// Machine identifier sent with a trial licence request (License.GetMachineID):
    /// a hash of the processor, BIOS and board serial numbers read through WMI.
    /// </summary>
    internal static class FingerPrint
    {
        internal static string Value()
        {
            string ids = Identifier("Win32_Processor", "ProcessorId") + Identifier("Win32_BIOS", "SerialNumber") + Identifier("Win32_BaseBoard", "SerialNumber");
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.ASCII.GetBytes(ids));
                return string.Join("-", Enumerable.Range(0, 4).Select(i => BitConverter.ToString(hash, i * 4, 4).Replace("-", string.Empty)));
            }
        }

        private static string Identifier(string wmiClass, string property)
        {
            using (var searcher = new ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass))
            {
                foreach (ManagementBaseObject item in searcher.Get())
                {
                    if (item[property] != null)
                    {
                        return item[property].ToString();
                    }
                }
            }
            return string.Empty;
        }
    }
}
