/*
 * Checks that an XML file is well-formed and, for one kind of parser error, repairs the file in
 * place and checks again. CheckXmlSyntax reads the whole file with a non-validating XmlReader.
 * When an exception's message reports missing white space, its line and position are parsed out
 * and a space is inserted at that spot. The file is then rewritten in the encoding found through
 * GetDeclaredEncoding and byte order mark detection, and the method calls itself.
 * lastRepairMessage holds the error under repair, so the same error is not repaired twice in a
 * row; other failures become messages returned to the caller.
 */
namespace GigaTouch
{
    using GigaTouch.Localization;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml;

    public class SyntaxChecker
    {
        /// <summary>
        /// Logger used only in the exception paths of CheckXmlSyntax, and only when it is not null.
        /// </summary>
        private CALoggerMt log;
        private SyntaxChecker.SyntaxMsgLanguage language;
        /// <summary>
        /// Messages of the current check; each call, including the recursive one after a repair,
        /// replaces this list.
        /// </summary>
        private List<string> staticErrorMessages;
        private string xmlPath = "";
        private string xmlFile = "";
        private bool noLog = true;
        /// <summary>
        /// Message of the error whose repair is being rechecked; null outside a repair. It is set
        /// before the recursive call and cleared after it.
        /// </summary>
        private string lastRepairMessage = null;

        public SyntaxChecker(string pXmlFile)
        {
            Init_SyntaxChecker("", pXmlFile, null, SyntaxMsgLanguage.Italiano);
        }

        public SyntaxChecker(string pXmlPath, string pXmlFile)
        {
            Init_SyntaxChecker(pXmlPath, pXmlFile, null, SyntaxMsgLanguage.Italiano);
        }

        public SyntaxChecker(string pXmlFile, CALoggerMt pLog)
        {
            Init_SyntaxChecker("", pXmlFile, pLog, SyntaxMsgLanguage.Italiano);
        }

        public SyntaxChecker(string pXmlPath, string pXmlFile, CALoggerMt pLog)
        {
            Init_SyntaxChecker(pXmlPath, pXmlFile, pLog, SyntaxMsgLanguage.Italiano);
        }

        public SyntaxChecker(CALoggerMt pLog, SyntaxMsgLanguage pLanguage)
        {
            Init_SyntaxChecker("", "", pLog, pLanguage);
        }

        public SyntaxChecker(string pXmlFile, CALoggerMt pLog, SyntaxMsgLanguage pLanguage)
        {
            Init_SyntaxChecker("", pXmlFile, pLog, pLanguage);
        }

        public SyntaxChecker(string pXmlPath, string pXmlFile, CALoggerMt pLog, SyntaxMsgLanguage pLanguage)
        {
            Init_SyntaxChecker(pXmlPath, pXmlFile, pLog, pLanguage);
        }

        /// <summary>
        /// Shared by all constructors, which default to no path, no logger and Italiano; the name
        /// goes through SystemUtil.GetFileName_noExt only once here.
        /// </summary>
        private void Init_SyntaxChecker(string pXmlPath, string pXmlFile, CALoggerMt pLog, SyntaxMsgLanguage pLanguage)
        {
            this.xmlPath = pXmlPath;
            this.xmlFile = SystemUtil.GetFileName_noExt(pXmlFile);
            if (pLog != null)
            {
                this.noLog = false;
                this.log = pLog;
            }
            this.noLog = false;
            this.language = pLanguage;
        }

        /// <summary>
        /// Returns Ok when the file reads to the end and Exception otherwise, with the reason in
        /// errorMessages; after a repair, the code and messages are those of the recheck.
        /// </summary>
        public SyntaxRetCodes CheckXmlSyntax(out List<string> errorMessages)
        {
            SyntaxRetCodes syntaxCheck = SyntaxRetCodes.Ok;
            XmlReader fXmlReader = null;
            XmlDocument fXmlDoc = null;
            errorMessages = new List<string>();
            this.staticErrorMessages = new List<string>();
            // The path is built as folder, backslash, then base name plus ".xml"; an empty folder
            // leaves a relative name.
            string xmlAbsoluteFileName = this.xmlFile + ".xml";
            if (this.xmlPath != "")
            {
                xmlAbsoluteFileName = this.xmlPath + @"\" + xmlAbsoluteFileName;
            }
            try
            {
                XmlReaderSettings fXmlSetting = new XmlReaderSettings();
                // CheckCharacters rejects characters not allowed in XML; with no validation, only
                // well-formedness is tested.
                fXmlSetting.CheckCharacters = true;
                fXmlSetting.CloseInput = true;
                fXmlSetting.ValidationType = ValidationType.None;
                fXmlReader = XmlReader.Create(xmlAbsoluteFileName, fXmlSetting);
                fXmlDoc = new XmlDocument();
                // Reading to the end is the whole test; the first syntax error throws and is
                // handled in the catch.
                do
                {
                }
                while (fXmlReader.Read());
                fXmlReader.Close();
                fXmlReader = null;
                fXmlDoc = null;
                if (this.staticErrorMessages.Count > 0)
                {
                    syntaxCheck = SyntaxRetCodes.SyntaxCheckFailed;
                }
            }
            catch (Exception exception)
            {
                if (fXmlReader != null)
                {
                    fXmlReader.Close();
                }
                fXmlReader = null;
                if (fXmlDoc != null)
                {
                    fXmlDoc = null;
                }
                // Only a parser error with this HRESULT whose upper-cased message contains
                // "EXPECTING WHITE SPACE" is repaired. If the message equals lastRepairMessage,
                // the previous insert did not clear the error, and it falls to the plain exception
                // path instead.
                if (System.Runtime.InteropServices.Marshal.GetHRForException(exception) == -2146232000 && exception.Message.ToUpper().Contains("EXPECTING WHITE SPACE") && exception.Message != this.lastRepairMessage)
                {
                    try
                    {
                        int rowIndex = -1;
                        int posIndex = -1;
                        int c1 = -1;
                        int c2 = -1;
                        c1 = exception.Message.IndexOf("Line ");
                        if (c1 >= 0)
                        {
                            c2 = exception.Message.IndexOf(",", c1 + 1);
                        }
                        if (c2 > c1)
                        {
                            rowIndex = int.Parse(exception.Message.Substring(c1 + 5, c2 - c1 - 5));
                        }
                        c1 = exception.Message.IndexOf("position ", c2);
                        if (c1 >= 0)
                        {
                            c2 = exception.Message.IndexOf(".", c1 + 1);
                        }
                        if (c2 > c1)
                        {
                            posIndex = int.Parse(exception.Message.Substring(c1 + 9, c2 - c1 - 9));
                        }
                        if ((rowIndex >= 0) && (posIndex >= 0))
                        {
                            // The file is reread in its declared encoding, which a byte order
                            // mark, if present, overrides. Lines before the error line go to
                            // wayBeforeList, the error line to way, and the rest to wayAfterList.
                            StreamReader xmlReader = new StreamReader(xmlAbsoluteFileName, GetDeclaredEncoding(xmlAbsoluteFileName), true);
                            string way = "";
                            List<string> wayBeforeList = null;
                            List<string> wayAfterList = null;
                            wayBeforeList = new List<string>();
                            wayAfterList = new List<string>();
                            while ((rowIndex > 1) && !xmlReader.EndOfStream)
                            {
                                wayBeforeList.Add(xmlReader.ReadLine());
                                rowIndex--;
                            }
                            if (!xmlReader.EndOfStream)
                            {
                                way = xmlReader.ReadLine();
                            }
                            if (!xmlReader.EndOfStream)
                            {
                                do
                                {
                                    wayAfterList.Add(xmlReader.ReadLine());
                                    rowIndex--;
                                }
                                while (!xmlReader.EndOfStream);
                            }
                            // Positions are 1-based, hence posIndex - 1: in the line <a
                            // b="1"c="2"> position 9 is the c, and the result is <a b="1" c="2">.
                            way = way.Substring(0, posIndex - 1) + " " + way.Substring(posIndex - 1);
                            // CurrentEncoding is read after the lines, once byte order mark
                            // detection has settled, so the file is written back in the encoding
                            // it was read with.
                            Encoding fileEncoding = xmlReader.CurrentEncoding;
                            xmlReader.Close();
                            xmlReader = null;
                            // The file is overwritten line by line, and every line, the last
                            // included, ends with the writer's newline.
                            StreamWriter block = new StreamWriter(xmlAbsoluteFileName, false, fileEncoding);
                            if (wayBeforeList != null)
                            {
                                for (int i = 0; i < wayBeforeList.Count; i++)
                                {
                                    block.WriteLine(wayBeforeList[i]);
                                }
                            }
                            block.WriteLine(way);
                            if (wayAfterList != null)
                            {
                                for (int i = 0; i < wayAfterList.Count; i++)
                                {
                                    block.WriteLine(wayAfterList[i]);
                                }
                            }
                            block.Close();
                            block = null;
                        }
                        // The recheck runs with this error recorded, so the same message coming
                        // back is not repaired again. A different error gets its own repair and
                        // recheck, one nesting level each.
                        this.lastRepairMessage = exception.Message;
                        syntaxCheck = this.CheckXmlSyntax(out errorMessages); ;
                        this.lastRepairMessage = null;
                    }
                    catch (Exception generatedException)
                    {
                        // Any failure while parsing the message, reading or rewriting the file,
                        // such as a position past the end of the line, ends with Exception.
                        syntaxCheck = SyntaxRetCodes.Exception;
                        if (!noLog && (log != null))
                        {
                            log.WriteException("Exception", generatedException);
                        }
                        staticErrorMessages.Add("Exception: " + generatedException.Message);
                    }
                }
                else
                {
                    syntaxCheck = SyntaxRetCodes.Exception;
                    if (!this.noLog && (this.log != null))
                    {
                        this.log.WriteException("Exception", exception);
                    }
                    this.staticErrorMessages.Add("Exception: " + exception.Message);
                }
            }
            // A non-empty list gets a localized header naming the file put in front.
            if (this.staticErrorMessages.Count > 0)
            {
                this.staticErrorMessages.Insert(0, this.xmlFile + ".xml " + LocalizationManager.GetString("BadXmlSyntax") + ":");
            }
            errorMessages = this.staticErrorMessages;
            return syntaxCheck;
        }

        /// <summary>
        /// Finds the encoding named in the XML declaration on the first line; e.g.
        /// encoding="ISO-8859-1" returns that encoding. A declared UTF-8, a missing declaration or
        /// a name the platform does not know all give UTF-8 without a byte order mark, so rewriting
        /// a file that had no mark does not add one.
        /// </summary>
        private static Encoding GetDeclaredEncoding(string fileName)
        {
            // The declaration is ASCII, so the first line is read byte for byte.
            string firstLine;
            using (StreamReader reader = new StreamReader(fileName, Encoding.GetEncoding("iso-8859-1"), false))
            {
                firstLine = reader.ReadLine() ?? "";
            }
            // The name may be in single or double quotes and hold letters, digits and the
            // characters . _ : -.
            Match match = Regex.Match(firstLine, "encoding\\s*=\\s*[\"']([A-Za-z0-9._:-]+)[\"']");
            if (match.Success)
            {
                try
                {
                    Encoding declared = Encoding.GetEncoding(match.Groups[1].Value);
                    if (!(declared is UTF8Encoding))
                    {
                        return declared;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
            return new UTF8Encoding(false);
        }

        private static bool PathExists(string Path)
        {
            return (File.Exists(Path) || Directory.Exists(Path));
        }

        /// <summary>
        /// Stored as given, with no extension stripping; ".xml" is still appended when checking.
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
        /// Write-only. A null value stores null, and the null checks in CheckXmlSyntax then skip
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

        public enum SyntaxMsgLanguage
        {
            Italiano,
            Inglese
        }

        /// <summary>
        /// Codes returned by CheckXmlSyntax.
        /// </summary>
        public enum SyntaxRetCodes
        {
            Ok,
            SyntaxCheckFailed,
            Exception
        }

        public SyntaxMsgLanguage Language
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
