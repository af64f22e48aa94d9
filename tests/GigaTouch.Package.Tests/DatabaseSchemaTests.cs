using System.Collections.Generic;
using System.IO;
using System.Text;
using GigaTouch.XmlConversion.Planogram;
using GigaTouch.XmlConversion.Products;
using Xunit;

namespace GigaTouch.Package.Tests
{
    /// <summary>
    /// The database files of a package are checked against the schemas the program extracts at
    /// start: a product file against its own schema, every planogram file against the one
    /// planogram schema.
    /// </summary>
    [Collection("Program")]
    public class DatabaseSchemaTests
    {
        private readonly ProgramFixture fixture;

        public DatabaseSchemaTests(ProgramFixture pFixture)
        {
            fixture = pFixture;
        }

        [Fact]
        public void DatabaseFilesAreCheckedAgainstTheExtractedSchemas()
        {
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, fixture.InitResult);
            string folder = Path.Combine(fixture.Work, "Database");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Products.xml"), "<Products/>");
            File.WriteAllText(Path.Combine(folder, "Planogram01.xml"), "<Planogram/>");
            List<string> messages;

            XmlProducts products = new XmlProducts();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, products.Open(folder, "Products.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, products.IsValidSchema(folder, new SchemaChecker((CALoggerMt)null, SchemaChecker.SchemaMsgLanguage.Italiano), out messages));

            XmlPlanogram planogram = new XmlPlanogram();
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, planogram.Open(folder, "Planogram01.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, planogram.IsValidSchema(folder, new SchemaChecker((CALoggerMt)null, SchemaChecker.SchemaMsgLanguage.Italiano), out messages));
        }

        /// <summary>
        /// The syntax check of a planogram file puts a missing space between two attributes into
        /// the file itself and checks it again: on the file's first line too.
        /// </summary>
        [Fact]
        public void SyntaxCheckRepairsAMissingSpaceOnTheFirstLine()
        {
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, fixture.InitResult);
            string folder = Path.Combine(fixture.Work, "SyntaxFirstLine");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Planogram01.xml"), "<Planogram Id=\"1\"Description=\"Snacks\"/>");
            List<string> messages;

            XmlPlanogram planogram = new XmlPlanogram("Planogram01.xml");
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, planogram.IsValidSyntax(folder, new SyntaxChecker((CALoggerMt)null, SyntaxChecker.SyntaxMsgLanguage.Italiano), out messages));
            Assert.Equal("<Planogram Id=\"1\" Description=\"Snacks\"/>", File.ReadAllText(Path.Combine(folder, "Planogram01.xml")).TrimEnd());
        }

        /// <summary>
        /// The repaired file keeps the encoding it declares, so its accented letters load as they
        /// were written.
        /// </summary>
        [Fact]
        public void SyntaxRepairKeepsTheDeclaredEncoding()
        {
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, fixture.InitResult);
            string folder = Path.Combine(fixture.Work, "SyntaxEncoding");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Planogram01.xml"), "<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\n<Planogram Id=\"1\"Description=\"Caff\u00e8\"/>", Encoding.GetEncoding("iso-8859-1"));
            List<string> messages;

            XmlPlanogram planogram = new XmlPlanogram("Planogram01.xml");
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, planogram.IsValidSyntax(folder, new SyntaxChecker((CALoggerMt)null, SyntaxChecker.SyntaxMsgLanguage.Italiano), out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, planogram.Open(folder, "Planogram01.xml", out messages));
            Assert.Equal(GigaTouchGlobal.RetCodes.Ok, planogram.Load(folder));
            Assert.Equal("Caff\u00e8", planogram.Planogram.Description);
        }
    }
}
