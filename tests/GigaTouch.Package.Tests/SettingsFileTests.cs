using System.Collections.Generic;
using System.IO;
using GigaTouch.XmlConversion;
using Xunit;

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// Settings files of a package loaded and saved again, or saved and loaded again, keep what
    /// they hold.
    /// </summary>
    [Collection("Program")]
    public class SettingsFileTests
    {
        private readonly ProgramFixture fixture;

        public SettingsFileTests(ProgramFixture pFixture)
        {
            fixture = pFixture;
        }

        /// <summary>
        /// A read-only languages list (GTReadOnly="True" on the Languages element of the languages
        /// file and of the globals file) keeps its flag through a load and a save: the flag was
        /// not read, so the save dropped it.
        /// </summary>
        [Fact]
        public void ReadOnlyLanguagesKeepTheirFlagThroughLoadAndSave()
        {
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, fixture.InitResult);
            string folder = Path.Combine(fixture.Work, "ReadOnlyLanguages");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Languages.xml"), "<Languages StructureVersion=\"0.3.0\" MachineType=\"FF\" GTReadOnly=\"True\"><Language Id=\"0\" Description=\"English\"/></Languages>");
            File.WriteAllText(Path.Combine(folder, "Global.xml"), "<Body><Languages GTReadOnly=\"True\"><Language Id=\"0\" Description=\"English\"/></Languages></Body>");
            List<string> messages;

            XmlLanguages languages = new XmlLanguages();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, languages.Open(folder, "Languages.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, languages.Load(folder));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, languages.Save(folder, GigaTouchGlobal.SaveMode.Overwrite, true));
            XmlGlobal global = new XmlGlobal();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, global.Open(folder, "Global.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, global.Load(folder));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, global.Save(folder, GigaTouchGlobal.SaveMode.Overwrite, true));

            Assert.Contains("GTReadOnly=\"True\"", File.ReadAllText(Path.Combine(folder, "Languages.xml")));
            Assert.Contains("GTReadOnly=\"True\"", File.ReadAllText(Path.Combine(folder, "Global.xml")));
        }

        /// <summary>
        /// The mail server's settings read back as saved: they were not written, and read back
        /// as the defaults.
        /// </summary>
        [Fact]
        public void MailServerSettingsReadBackAsSaved()
        {
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, fixture.InitResult);
            string folder = Path.Combine(fixture.Work, "MailServer");
            Directory.CreateDirectory(folder);
            XmlSMTPSettings_SMTPSettings server = new XmlSMTPSettings_SMTPSettings("smtp.example.com", 587, "AuthLogin", "TlsConnection", "vending", "secret", 20000);
            List<string> messages;

            XmlSMTPSettings saved = new XmlSMTPSettings(new XmlSMTPSettings_EMailSettings(server, null));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, saved.Save(folder, GigaTouchGlobal.SaveMode.Overwrite, true));
            XmlSMTPSettings read = new XmlSMTPSettings();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, read.Open(folder, "SMTPSettings.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, read.Load(folder));

            Assert.Equal(server.ToString(), read.Settings.SMTPSettings.ToString());
        }
    }
}
