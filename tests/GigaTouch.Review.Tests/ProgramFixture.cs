using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using GigaTouch.ConfigurationFile;
using GigaTouch.GTGlobal;
using Xunit;

namespace GigaTouch.Review.Tests
{
    /// <summary>
    /// The program's own start (Program.InitApplication without the splash, then the list of
    /// started processes Main creates), run once for the collection, and Program.CloseApplication
    /// at the end. The run settings give the tests a user folder (HOME) and a temporary folder
    /// (TMPDIR) of their own; the repository, which sits under the machine-wide folder, is moved
    /// into the test folder too. Program and its configuration classes are internal: they are
    /// reached by reflection.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        private static readonly Type program = typeof(GigaTouchGlobal).Assembly.GetType("GigaTouch.Program");

        public readonly string Root = Path.GetDirectoryName(Path.GetTempPath().TrimEnd('/'));
        public readonly GigaTouchGlobal.RetCodes InitResult;

        public ProgramFixture()
        {
            Directory.CreateDirectory(Path.GetTempPath());
            typeof(PathManager).GetField("repository", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(Root, "GTRepository"));

            program.GetField("showSplash", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            InitResult = (GigaTouchGlobal.RetCodes)program.GetMethod("InitApplication", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            program.GetProperty("StartedProcesses").SetValue(null, new List<int>());
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, InitResult);
        }

        /// <summary>
        /// The connection the program uses for the machine (Program.NetworkConfig.ActualConnection).
        /// </summary>
        public NetworkConnection ActualConnection
        {
            get
            {
                object config = program.GetField("NetworkConfig").GetValue(null);
                return (NetworkConnection)config.GetType().GetProperty("ActualConnection").GetValue(config);
            }
        }

        /// <summary>
        /// Points the selected connection at a machine and saves the network configuration, as the
        /// connection settings popup does.
        /// </summary>
        public void SetMachine(string pIp, int pPort, string pUserId, string pPassword)
        {
            NetworkConnection connection = ActualConnection;
            connection.Ip = pIp;
            connection.Port = pPort;
            connection.UserId = pUserId;
            connection.Password = pPassword;
            object config = program.GetField("NetworkConfig").GetValue(null);
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, config.GetType().GetMethod("Save", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(config, new object[] { GigaTouchGlobal.SaveMode.Overwrite }));
        }

        /// <summary>
        /// Program.CloseApplication: ends the processes the program started.
        /// </summary>
        public void Close()
        {
            program.GetMethod("CloseApplication", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        public void Dispose()
        {
            Close();
            if (Root.EndsWith("GigaTouch.Review.Tests") && Directory.Exists(Root))
            {
                Directory.Delete(Root, true);
            }
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture>
    {
    }
}
