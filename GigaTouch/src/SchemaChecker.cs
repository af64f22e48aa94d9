/*
 * Validates an XML file against an XSD schema and gathers readable error messages. A constructor
 * stores the folder and base name of the XML file. CheckXmlOnSchema then builds the schema and XML
 * paths by appending ".xsd" and ".xml" and reads the whole XML file through a validating
 * XmlReader. ValidationCallBack appends each schema problem to staticErrorMessages, which is
 * handed back to the caller. That list is rebuilt at the start of every check, so one instance
 * should not run two checks at once.
 */
namespace GigaTouch
{
    using GigaTouch.Localization;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Xml.Schema;

    public class SchemaChecker
    {
        /// <summary>
        /// Logger used only in the exception path of CheckXmlOnSchema, and only when it is not
        /// null.
        /// </summary>
        private CALoggerMt log;
        private SchemaChecker.SchemaMsgLanguage language;
        /// <summary>
        /// Messages of the current check; replaced by a new list at the start of each
        /// CheckXmlOnSchema and filled both there and by ValidationCallBack.
        /// </summary>
        private List<string> staticErrorMessages;
        /// <summary>
        /// Folder of the XML file; when empty, the bare file name is used as a relative path.
        /// </summary>
        private String xmlPath = "";
        /// <summary>
        /// Base name of the XML file without extension; ".xml" is appended when checking.
        /// </summary>
        private String xmlFile = "";
        private bool noLog = true;

        public SchemaChecker(String pXmlFile)
        {
            Init_XsdChecker("", pXmlFile, null, SchemaMsgLanguage.Italiano);
        }

        public SchemaChecker(String pXmlPath, String pXmlFile)
        {
            Init_XsdChecker(pXmlPath, pXmlFile, null, SchemaMsgLanguage.Italiano);
        }

        public SchemaChecker(String pXmlFile, CALoggerMt pLog)
        {
            Init_XsdChecker("", pXmlFile, pLog, SchemaMsgLanguage.Italiano);
        }

        public SchemaChecker(String pXmlPath, String pXmlFile, CALoggerMt pLog)
        {
            Init_XsdChecker(pXmlPath, pXmlFile, pLog, SchemaMsgLanguage.Italiano);
        }

        public SchemaChecker(CALoggerMt pLog, SchemaMsgLanguage pLanguage)
        {
            Init_XsdChecker("", "", pLog, pLanguage);
        }

        public SchemaChecker(String pXmlFile, CALoggerMt pLog, SchemaMsgLanguage pLanguage)
        {
            Init_XsdChecker("", pXmlFile, pLog, pLanguage);
        }

        public SchemaChecker(String pXmlPath, String pXmlFile, CALoggerMt pLog, SchemaMsgLanguage pLanguage)
        {
            Init_XsdChecker(pXmlPath, pXmlFile, pLog, pLanguage);
        }

        /// <summary>
        /// Shared by all constructors, which default to no path, no logger and Italiano. The file
        /// name goes through SystemUtil.GetFileName_noExt, and if Path.HasExtension still finds an
        /// extension on the result, it goes through it once more.
        /// </summary>
        private void Init_XsdChecker(String pXmlPath, String pXmlFile, CALoggerMt pLog, SchemaMsgLanguage pLanguage)
        {
            xmlPath = pXmlPath;
            xmlFile = SystemUtil.GetFileName_noExt(pXmlFile);
            if (Path.HasExtension(xmlFile))
            {
                xmlFile = SystemUtil.GetFileName_noExt(xmlFile);
            }
            if (pLog != null)
            {
                noLog = false;
                log = pLog;
            }
            noLog = false;
            language = pLanguage;
        }

        /// <summary>
        /// Uses the XML file's own base name and folder for the schema, so for xmlFile "orders" it
        /// validates orders.xml against orders.xsd in the same folder.
        /// </summary>
        internal SchemaRetCodes CheckXmlOnSchema(out List<string> errorMessages)
        {
            return CheckXmlOnSchema(xmlFile, xmlPath, out errorMessages);
        }

        /// <summary>
        /// Schema with a different base name, looked up in the XML file's folder.
        /// </summary>
        internal SchemaRetCodes CheckXmlOnSchema(String xsdFile, out List<string> errorMessages)
        {
            return CheckXmlOnSchema(xsdFile, xmlPath, out errorMessages);
        }

        internal SchemaRetCodes CheckXmlOnSchema(String xsdFile, String xsdPath, out List<string> errorMessages)
        {
            SchemaRetCodes schemaCheck = SchemaRetCodes.Ok;
            errorMessages = new List<string>();
            this.staticErrorMessages = new List<string>();

            // Here xmlAbsoluteFileName holds the schema path and xsdAbsoluteFileName the XML path.
            // A backslash joins folder and name, e.g. xsdPath "C:\data" and xsdFile "orders" give
            // C:\data\orders.xsd.
            String xmlAbsoluteFileName = xsdFile + ".xsd";
            String xsdAbsoluteFileName = xmlFile + ".xml";

            if (xsdPath != "")
            {
                xmlAbsoluteFileName = xsdPath + @"\" + xmlAbsoluteFileName;
            }

            if (xmlPath != "")
            {
                xsdAbsoluteFileName = xmlPath + @"\" + xsdAbsoluteFileName;
            }

            try
            {
                // PathExists is true for a file or a directory of that name.
                if (PathExists(xmlAbsoluteFileName))
                {
                    XmlReaderSettings myXmlSetting = new XmlReaderSettings();
                    // The schema is registered for the empty target namespace. Inline schemas and
                    // schemaLocation hints in the XML are processed too, and warnings are reported
                    // through the same callback as errors.
                    myXmlSetting.Schemas.Add("", xmlAbsoluteFileName);
                    myXmlSetting.ValidationFlags = myXmlSetting.ValidationFlags | XmlSchemaValidationFlags.ProcessInlineSchema;
                    myXmlSetting.ValidationFlags = myXmlSetting.ValidationFlags | XmlSchemaValidationFlags.ProcessSchemaLocation;
                    myXmlSetting.ValidationFlags = myXmlSetting.ValidationFlags | XmlSchemaValidationFlags.ReportValidationWarnings;
                    myXmlSetting.ValidationEventHandler += new ValidationEventHandler(this.ValidationCallBack);
                    myXmlSetting.ValidationType = ValidationType.Schema;

                    XmlReader myXmlReader = XmlReader.Create(xsdAbsoluteFileName, myXmlSetting);
                    XmlDocument myXmlDoc = new XmlDocument();

                    // Reading every node to the end is what drives validation. Because a handler
                    // is attached, each schema problem goes to ValidationCallBack, while malformed
                    // XML still throws and is caught below.
                    do { } while (myXmlReader.Read());

                    myXmlReader.Close();
                    myXmlReader = null;
                }
                else
                {
                    // A missing schema is reported as a message, not as an exception.
                    staticErrorMessages.Add(LocalizationManager.GetString("XsdNotFound") + "!");
                    schemaCheck = SchemaRetCodes.SchemaFileNotFound;
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading the schema, creating the reader or reading ends here.
                schemaCheck = SchemaRetCodes.Exception;
                if (!noLog && (log != null))
                {
                    log.WriteException("Exception", ex);
                }
                staticErrorMessages.Add("Exception: " + ex.Message);
            }

            // Any message, whether from the callback, a missing schema or an exception, makes the
            // result SchemaCheckFailed. The returned code is therefore Ok or SchemaCheckFailed,
            // and a header naming the file is put first.
            if (staticErrorMessages.Count > 0)
            {
                staticErrorMessages.Insert(0, xmlFile + ".xml " + LocalizationManager.GetString("NotXsdCompliant"));
                schemaCheck = SchemaRetCodes.SchemaCheckFailed;
            }

            errorMessages = staticErrorMessages;
            return schemaCheck;
        }

        private void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            try
            {
                staticErrorMessages.Add("[" + LocalizationManager.GetString("Row") + "=" + args.Exception.LineNumber.ToString() + ", " + LocalizationManager.GetString("Position") + "=" + args.Exception.LinePosition.ToString() + "] > " + args.Message);
            }
            catch (Exception exception)
            {
                GigaTouchGlobal.WriteException(exception);
            }
        }

        private static bool PathExists(string Path)
        {
            return (File.Exists(Path) || Directory.Exists(Path));
        }

        /// <summary>
        /// Stores the value as given, without the extension stripping the constructors do; a value
        /// "orders.xml" would make the check look for orders.xml.xml.
        /// </summary>
        public string XmlFile
        {
            get
            {
                return this.xmlFile;
            }
            set
            {
                this.xmlFile = value;
            }
        }

        public string XmlPath
        {
            get
            {
                return this.xmlPath;
            }
            set
            {
                this.xmlPath = value;
            }
        }

        /// <summary>
        /// Write-only. A null value stores null, and the null check in CheckXmlOnSchema then skips
        /// logging.
        /// </summary>
        public CALoggerMt Log
        {
            set
            {
                this.noLog = false;
                this.log = value;
            }
        }

        public enum SchemaMsgLanguage
        {
            Italiano,
            Inglese
        }

        /// <summary>
        /// Codes a check can produce; see CheckXmlOnSchema for which of them reach the caller.
        /// </summary>
        public enum SchemaRetCodes
        {
            Ok,
            SchemaCheckFailed,
            SchemaFileNotFound,
            Exception
        }

        public SchemaMsgLanguage Language
        {
            get
            {
                return this.language;
            }
            set
            {
                this.language = value;
            }
        }
    }
}
