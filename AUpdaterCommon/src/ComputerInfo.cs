using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace AUpdaterCommon
{
    /// <summary>
    /// Identifies this computer to the update service.
    /// </summary>
    public static class ComputerInfo
    {
        /// <summary>
        /// The signature is a SHA-1 hex digest of the machine name and the hardware addresses of
        /// its network interfaces, so it stays the same between runs.
        /// </summary>
        public static bool GetSignature(ref string pSignature)
        {
            bool ret = false;
            try
            {
                string source = Environment.MachineName + "|" + string.Join("|", NetworkInterface.GetAllNetworkInterfaces()
                                                                                    .Select(n => n.GetPhysicalAddress().ToString())
                                                                                    .Where(a => a != "")
                                                                                    .OrderBy(a => a));
                using (SHA1 sha = SHA1.Create())
                {
                    pSignature = string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(source)).Select(b => b.ToString("X2")));
                }
                ret = true;
            }
            catch (Exception ex)
            {
                AUpdaterGlobal.WriteException(ex);
            }
            return ret;
        }
    }
}
