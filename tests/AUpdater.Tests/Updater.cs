/*
 * Test helpers that put the updater into the state it is in before a job and play the calling
 * application's side of the named pipe. Updater writes the configuration file, resets
 * AUpdaterGlobal's static fields and starts a single shared Communication. Because those fields
 * and the Communication belong to the whole process, Start must come before each job, and the
 * latest Start decides what every caller sees. PipeHolder accepts one client at a time and queues
 * each line it receives in Messages.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using AUpdaterCommon;
using Xunit;

namespace AUpdater.Tests
{
    /// <summary>
    /// Sets the updater up the way AUpdater's Program does before a job: the encrypted
    /// configuration is saved with a key and loaded back, the server and FTP account come from
    /// the global configuration, the temporary folder exists, and one Communication is started
    /// (its transfer worker is process-wide, so it is started once).
    /// </summary>
    internal static class Updater
    {
        /// <summary>
        /// Used both to save and to load the encrypted configuration; AppConfigurationTests uses it
        /// as the correct key.
        /// </summary>
        public const string Key = "k3y!T3st";
        /// <summary>
        /// Created on the first Start and kept for every later test.
        /// </summary>
        private static Communication communication;

        /// <summary>
        /// The activation code is always ACT-0001. The upload file travels as the first text of the
        /// third FormMessages and is empty for jobs that upload nothing.
        /// </summary>
        public static AppConfigurationXml Config(string pName, string pVersion, string pFakeAppName, AUpdaterGlobal.AUpdaterFunctionality pFunctionality, string pUploadFile = "")
        {
            return new AppConfigurationXml(new AppInfo(pName, new FlexibleVersion(pVersion), false, false, false, "ACT-0001"),
                                           new FormMessages("Download {0} {1}?", "Check at startup", "Don't check", "Yes", "No"),
                                           new FormMessages("Downloading {0}", "Hide", "Cancel"),
                                           new FormMessages(pUploadFile, "", ""),
                                           pFakeAppName, pFunctionality);
        }

        public static string SaveConfig(AppConfigurationXml pConfig, string pFolder)
        {
            // A new file name for every save, so repeated Starts in one run folder never overwrite
            // each other's configuration.
            string file = Path.Combine(pFolder, "UpdaterConfig_" + Guid.NewGuid().ToString("N") + ".xml");
            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, new AppConfiguration(file, Key) { Config = pConfig }.Save(true));
            return file;
        }

        public static Communication Start(UpdateServerFixture pServer, AppConfigurationXml pConfig)
        {
            return Start(pServer, pConfig, pServer.RedirectionaryUrl);
        }

        public static Communication Start(UpdateServerFixture pServer, AppConfigurationXml pConfig, string pRedirectionary)
        {
            AUpdaterGlobal.AUpdaterAppName = "AUpdater";
            AUpdaterGlobal.AUpdaterAppVersion = new FlexibleVersion(1, 0, "0");
            AUpdaterGlobal.RemoteRedirectionaryFile = pRedirectionary;
            AUpdaterGlobal.FtpUser = UpdateServerFixture.FtpUser;
            AUpdaterGlobal.FtpPassword = UpdateServerFixture.FtpPassword;
            // Resets the values an earlier job filled in, so nothing carries over; the upload test
            // sets LocalUpgradePackageFile again after Start.
            AUpdaterGlobal.OperationId = "";
            AUpdaterGlobal.RemoteUpgradePackageFile = "";
            AUpdaterGlobal.LocalUpgradePackageFile = "";
            // The configuration is saved into the fixture's run folder, which the fixture deletes
            // at the end.
            Assert.Equal(AUpdaterGlobal.RetCodes.Ok, AUpdaterGlobal.LoadAppConfig(SaveConfig(pConfig, pServer.RunDir), Key));
            SystemUtil.CreateFolder(TemporaryFilesManager.TempPath, false);
            if (communication == null)
            {
                communication = new Communication();
                // Init runs only once. Later Starts with another redirectionary still take effect,
                // because the redirectionary Test shows the shared object picks up the new global
                // fields.
                Assert.Equal(AUpdaterGlobal.RetCodes.Ok, communication.Init(600));
            }
            return communication;
        }
    }

    /// <summary>
    /// The calling application's side of the pipe, as GigaTouch's PipeManager runs it: one server
    /// instance per message, until a message contains EXIT.
    /// </summary>
    internal sealed class PipeHolder
    {
        public readonly BlockingCollection<string> Messages = new BlockingCollection<string>();

        public PipeHolder(string pPipeName)
        {
            // The first instance is created before the thread starts, so a client can connect as
            // soon as the constructor returns. With at most one instance, the next is created only
            // after the previous one is disposed.
            NamedPipeServerStream first = new NamedPipeServerStream(pPipeName, PipeDirection.InOut, 1);
            Thread thread = new Thread(() =>
            {
                NamedPipeServerStream server = first;
                string message = "";
                while (!message.ToUpper().Contains("EXIT"))
                {
                    server.WaitForConnection();
                    using (StreamReader reader = new StreamReader(server))
                    {
                        // One line is read per connection; a client that closes without writing
                        // yields an empty string.
                        message = reader.ReadLine() ?? "";
                    }
                    Messages.Add(message);
                    server.Dispose();
                    if (!message.ToUpper().Contains("EXIT"))
                    {
                        server = new NamedPipeServerStream(pPipeName, PipeDirection.InOut, 1);
                    }
                }
                // Ends the collection after the EXIT message, so a consumer enumerating Messages
                // stops instead of waiting.
                Messages.CompleteAdding();
            });
            // A background thread, so a pipe that never receives EXIT does not keep the test
            // process alive.
            thread.IsBackground = true;
            thread.Start();
        }
    }
}
