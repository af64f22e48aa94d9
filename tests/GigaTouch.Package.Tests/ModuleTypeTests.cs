using System.IO;
using System.Xml.Serialization;
using GigaTouch.Package;
using VallaNex;
using Xunit;

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// A module's Type is written to the structure XML with ModuleType.ToString() and read back by
    /// name. ModuleType has other names for five of its values, and ToString may print one of
    /// them (on Mono Setup prints "StopUpdate"): the module must still read back as its type.
    /// </summary>
    public class ModuleTypeTests
    {
        private static T RoundTrip<T>(T pModule)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, pModule);
            return (T)serializer.Deserialize(new StringReader(writer.ToString()));
        }

        [Theory]
        [InlineData(ModuleType.Boot)]
        [InlineData(ModuleType.Setup)]
        public void TypeReadsBackAfterWriting(ModuleType pType)
        {
            BinStructure_Module binModule = new BinStructure_Module();
            binModule.Type = pType;
            PackageStructure_Module packageModule = new PackageStructure_Module();
            packageModule.Type = pType;

            Assert.Equal((int)pType, (int)RoundTrip(binModule).Type);
            Assert.Equal((int)pType, (int)RoundTrip(packageModule).Type);
        }

        /// <summary>
        /// A subtype is written by its enum name too, also where the maker's files use another
        /// name (MotherboardModule for CPUModule, FileSystemDataModule for Free1).
        /// </summary>
        [Theory]
        [InlineData(VallaNexEnums.MMIModuleSubtype.CPUModule)]
        [InlineData(VallaNexEnums.MMIModuleSubtype.Free1)]
        public void SubTypeReadsBackAfterWriting(VallaNexEnums.MMIModuleSubtype pSubType)
        {
            BinStructure_Module binModule = new BinStructure_Module();
            binModule.SubType = pSubType;
            PackageStructure_Module packageModule = new PackageStructure_Module();
            packageModule.SubType = pSubType;

            Assert.Equal(pSubType, RoundTrip(binModule).SubType);
            Assert.Equal(pSubType, RoundTrip(packageModule).SubType);
        }

        [Theory]
        [InlineData("GIGA3_SW", ModuleType.Mmi)]
        [InlineData("mmi", ModuleType.Unknown)]
        [InlineData("MTypeFontsArchive", ModuleType.Unknown)]
        public void TypeTextIsReadByName(string pText, ModuleType pExpected)
        {
            BinStructure_Module binModule = new BinStructure_Module();
            binModule.TypeString = pText;
            PackageStructure_Module packageModule = new PackageStructure_Module();
            packageModule.TypeString = pText;

            Assert.Equal((int)pExpected, (int)binModule.Type);
            Assert.Equal((int)pExpected, (int)packageModule.Type);
        }
    }
}
