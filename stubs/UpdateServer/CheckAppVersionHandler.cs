// Stand-in for the maker's REST endpoint POST api/upgrade/checkappversion (not available):
// offers the newest package of the project found in the repository folder.
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Script.Serialization;
using AUpdaterCommon;

namespace UpdateServer
{
    public class CheckAppVersionHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Dictionary<string, object> answer = new Dictionary<string, object>();
            string body;
            using (StreamReader reader = new StreamReader(context.Request.InputStream))
            {
                body = reader.ReadToEnd();
            }
            Dictionary<string, object> request = serializer.Deserialize<Dictionary<string, object>>(body);
            object projectName;
            object currentVersion;

            if (request != null && request.TryGetValue("ProjectName", out projectName) && request.TryGetValue("CurrentAppVersion", out currentVersion)
                && projectName is string && (string)projectName != "")
            {
                RepositoryFile newest = Repository.FindNewest(Repository.PackagesFolder, (string)projectName);
                answer["Status"] = "OK";
                if (newest != null && newest.Version > new FlexibleVersion(currentVersion as string))
                {
                    answer["NewVersion"] = "AVAILABLE";
                    answer["UpgradeAppPathFTP"] = Repository.FtpUrl(Repository.PackagesFolder, newest);
                    answer["SetupPackageSize"] = new FileInfo(newest.FullName).Length;
                    answer["UpgradeAppVersion"] = newest.Version.ToString();
                }
                else
                {
                    answer["NewVersion"] = "NOT_AVAILABLE";
                }
            }
            else
            {
                answer["Status"] = "ERROR";
            }
            Repository.Record("requests.txt", "checkappversion " + body + " -> " + serializer.Serialize(answer));
            context.Response.ContentType = "application/json";
            context.Response.Write(serializer.Serialize(answer));
        }
    }
}
