/*
 * Keeps one set of registration details in static fields and turns them into a prefilled e-mail
 * opened through the system's mailto handler. Callers set the properties first and then call
 * SendEmail, which reads the backing fields at that moment. Because the class is static, these
 * values are shared by the whole process and persist between calls. SendEmail builds labelled
 * lines, encodes line breaks, ampersands and tabs for the URI, and starts the default mail
 * program.
 */
using System;
using System.Text;
using System.Windows.Forms;


namespace GigaTouch.PopupScreen
{
    public static class RegistrationModule
    {
        /// <summary>
        /// Every field starts as an empty string, so a detail that was never set still gets its
        /// label line, with nothing after the colon.
        /// </summary>
        static private string address = "";
        static public string Address
        {
            get { return address; }
            set { address = value; }
        }
        static private string zipCode = "";
        static public string ZIPCode
        {
            get { return zipCode; }
            set { zipCode = value; }
        }
        static private string city = "";
        static public string City
        {
            get { return city; }
            set { city = value; }
        }
        static private string country = "";
        static public string Country
        {
            get { return country; }
            set { country = value; }
        }
        static private string company = "";
        static public string Company
        {
            get { return company; }
            set { company = value; }
        }
        static private string email = "";
        static public string Email
        {
            get { return email; }
            set { email = value; }
        }
        static private string name = "";
        static public string Name
        {
            get { return name; }
            set { name = value; }
        }
        static private string surname = "";
        static public string Surname
        {
            get { return surname; }
            set { surname = value; }
        }
 

        /// <summary>
        /// The title is used both as the mail subject and as the tab-indented first line of the
        /// body. Returns Ok when the mail program was started, otherwise NoEmailProvider.
        /// </summary>
        static public GigaTouchGlobal.RetCodes SendEmail(string pTitle)
        {
            GigaTouchGlobal.RetCodes loRetCode = GigaTouchGlobal.RetCodes.Ok;
            string subject = pTitle;
            string body = "";

            body = "";
            body = "\t" + pTitle + "\r\n\r\n";

            // Each label is localized. When the active language is not English, the English label
            // is added in parentheses, giving "<localized> ( <English>): value"; in English only
            // the label appears.
            body += Localization.LocalizationManager.GetString("Company") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("Company", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + company + "\r\n";
            body += Localization.LocalizationManager.GetString("Name") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("Name", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + name + "\r\n" +
                    Localization.LocalizationManager.GetString("Surname") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("Surname", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + surname + "\r\n";
            ;
            body += Localization.LocalizationManager.GetString("Address") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("Address", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + address + "\r\n" +
                    Localization.LocalizationManager.GetString("City") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("City", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + city + "\r\n" +
                    Localization.LocalizationManager.GetString("ZIPCode") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("ZIPCode", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + zipCode + "\r\n" +
                    Localization.LocalizationManager.GetString("Country") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("Country", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + country + "\r\n"
                    ;
            // The e-mail line has no line break in its own expression, so the next statement adds
            // one before the program lines.
            body += Localization.LocalizationManager.GetString("e-mail") + (Localization.LocalizationManager.ActualLanguage != (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG ? " ( " + Localization.LocalizationManager.GetString("e-mail", (int)GigaTouch.Localization.LocalizationManager.Languages.LG_ENG) + ")" : "") + ": " + email;
            body += "\r\n";

            // Add running program
            body += "\t\t" + System.Reflection.Assembly.GetExecutingAssembly().GetName().Name + "\r\n";
            // The version line sits under the assembly name, both indented with two tabs.
            body += "\t\t" + Localization.LocalizationManager.GetString("VersionAbbreviation") + " " + GigaTouch.GTGlobal.VersionManager.GTVersionSuper + "\r\n";
            // Each CRLF pair becomes one encoded line feed.
            body = body.Replace("\r\n", "%0A");
            // Ampersands are doubled and then every double is turned into %26, so "A&B" becomes
            // "A&&B" and then "A%26B". This keeps a user's ampersand from being read as the start
            // of another query parameter.
            body = body.Replace("&", "&&");
            body = body.Replace("&&", "%26");
            body = body.Replace("\t", "%09");

            // The literal & between Subject and Body is inserted after the body encoding, so it
            // stays a real separator.
            string loMailTo = string.Format("mailto:{0}?Subject={1}&Body={2}", Program.GlobalConfig.WorldReferenceEmail, subject, body);

            try
            {
                GigaTouchGlobal.WriteLog("Creating registration message: " + loMailTo);

                // Starting a mailto URI hands it to the shell's registered mail handler; an
                // exception here is treated as having no mail program.
                System.Diagnostics.Process.Start(loMailTo);
                GigaTouchGlobal.WriteLog("Done." );
            }
            catch (Exception exception)
            {
                // The exception is still logged, but its return code is overwritten on the next
                // line, so any failure in the try block reports NoEmailProvider.
                loRetCode = GigaTouchGlobal.WriteException(exception);
                loRetCode = GigaTouchGlobal.RetCodes.NoEmailProvider;
            }
            return loRetCode;
        }
    }
}
