using System;
using System.IO;
using System.Reflection;

namespace GigaTouch
{
    /// <summary>
    /// Copies the files embedded in the GigaTouch assembly (schemas, preparation tools, manuals,
    /// pictures) into PathManager.ResourceFilesPath, where the program reads them.
    /// </summary>
    public static class GigaTouchResourceExtractor
    {
        /// <summary>
        /// Writes the embedded resource resourceName to ResourceFilesPath\relativePath, creating
        /// the folders on the way. A file already there is left as it is. A missing resource ends
        /// in the catch and returns Exception.
        /// </summary>
        public static GigaTouchGlobal.RetCodes ExtractResourceToFile(string resourceName, string relativePath)
        {
            GigaTouchGlobal.RetCodes ret = GigaTouchGlobal.RetCodes.Ok;
            string resourceFilesPath = GTGlobal.PathManager.ResourceFilesPath.TrimEnd('\\');

            try
            {
                //make sure the resource folder exists
                if (!Directory.Exists(resourceFilesPath))
                {
                    SystemUtil.CreateFolder(resourceFilesPath, false);
                }
                //support paths
                if (relativePath.Contains("\\"))
                {
                    if (!Directory.Exists(resourceFilesPath + "\\" + Path.GetDirectoryName(relativePath)))
                    {
                        SystemUtil.CreateFolder(resourceFilesPath + "\\" + Path.GetDirectoryName(relativePath), false);
                    }
                }

                //create file
                if (!File.Exists(resourceFilesPath + "\\" + relativePath))
                {
                    // The resource is read whole before the file is created, so a missing resource
                    // leaves no empty file behind.
                    using (Stream stm = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
                    using (MemoryStream content = new MemoryStream())
                    {
                        stm.CopyTo(content);
                        File.WriteAllBytes(resourceFilesPath + "\\" + relativePath, content.ToArray());
                    }
                }
            }
            catch (Exception e)
            {
                ret = GigaTouchGlobal.WriteException(e);
            }

            return ret;
        }
    }
}
