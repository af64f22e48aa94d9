using System.Collections.Generic;
using System.IO;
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
    }
}
