/*
 * Decides whether three special modes are active: SuperDalteno, BetaTester and SuperUser. Each
 * mode needs two tests to pass: an activator library with a fixed name must exist in the execution
 * folder, and a key read from that library must equal a constant held here. Each internal Is...
 * method wraps its private check in a catch-all, so callers get only true or false and never an
 * exception. When a mode is found active and Program.Log is set, a banner line is written to the
 * log.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace GigaTouch
{
    class GigaTouchSecurity
    {
        /// <summary>
        /// Looked up in GTGlobal.PathManager.ExecutionPath, joined to it with a backslash.
        /// </summary>
        private const string superDaltenoFileName = "GigaTouchSuperDaltenoActivator.dll";
        /// <summary>
        /// Compared by exact ordinal string equality against the activator's key; it is not parsed
        /// or transformed here.
        /// </summary>
        private const string superDaltenoKeyCheck = "61A7E74F83EFC22646386869787DC529D803C8FA9B42BE60EA14762ED253DFF1FD47D588943BA6A7";

        private const string betaTesterFileName = "GigaTouchBetaTesterActivator.dll";
        private const string betaTesterKeyCheck = "0C7A7C97EE840DFC7BB67B2E34A357E3C88EB2D14AD0F998AC48108C3DD06939";

        private const string superUserFileName = "GigaTouchSuperUserActivator.dll";
        private const string superUserKeyCheck = "0C7A7C97EE840DFC68FB665DB276B338EAA66D2628EA948D406B990428532B7A";

        public GigaTouchSecurity()
        {
        }

        /// <summary>
        /// Exceptions that escape the check are swallowed here, which gives false.
        /// </summary>
        internal bool IsSuperDalteno()
        {
            bool retValue = false;

            try
            {
                retValue = CheckIfSuperDalteno();
            }
            catch (Exception ex)
            {
            }

            return retValue;
        }
        /// <summary>
        /// The file test comes first, so the activator's key is read only when its library is
        /// present. Any exception while reading the key, such as the library failing to load, is
        /// swallowed by the inner catch and leaves the result false.
        /// </summary>
        private bool CheckIfSuperDalteno()
        {
            bool retValue = false;

            try
            {
                if (File.Exists(GTGlobal.PathManager.ExecutionPath + "\\" + superDaltenoFileName))
                {
                    // se la chiave è uguale a quella attesa la modalità SuperDalteno è attiva
                    try
                    {
                        if (GigaTouchSuperDaltenoActivator.SuperDaltenoKey.key == superDaltenoKeyCheck)
                        {
                            retValue = true;
                        }
                    }
                    catch
                    {}

                    // Logging is skipped when Program.Log is null, so this check can run before
                    // any log exists.
                    if (retValue == true && Program.Log != null) GigaTouchGlobal.WriteLog(">>> SUPER DALTENO ENABLED <<<");
                }
            }
            catch (Exception ex)
            {
                // The same null-log guard applies to exceptions from the file test.
                if (Program.Log != null) GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }

        /// <summary>
        /// Same pattern as IsSuperDalteno, with its own library and constant.
        /// </summary>
        internal bool IsBetaTester()
        {
            bool retValue = false;

            try
            {
                retValue = CheckIfBetaTester();
            }
            catch (Exception ex)
            {
            }

            return retValue;
        }
        private bool CheckIfBetaTester()
        {
            bool retValue = false;

            try
            {
                // Same steps as the SuperDalteno check: a missing file gives false without
                // touching the BetaTester activator.
                if (File.Exists(GTGlobal.PathManager.ExecutionPath + "\\" + betaTesterFileName))
                {
                    // se la chiave è uguale a quella attesa la modalità BetaTester è attiva
                    try
                    {
                        if (GigaTouchBetaTesterActivator.BetaTesterKey.key == betaTesterKeyCheck)
                        {
                            retValue = true;
                        }
                    }
                    catch
                    { }

                    if (retValue == true && Program.Log != null) GigaTouchGlobal.WriteLog(">>> BETA TESTER ENABLED <<<");
                }
            }
            catch (Exception ex)
            {
                if (Program.Log != null) GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }

        /// <summary>
        /// Same pattern as IsSuperDalteno, with its own library and constant.
        /// </summary>
        internal bool IsSuperUser()
        {
            bool retValue = false;

            try
            {
                retValue = CheckIfSuperUser();
            }
            catch (Exception ex)
            {
            }

            return retValue;
        }
        private bool CheckIfSuperUser()
        {
            bool retValue = false;

            try
            {
                // As above, the SuperUser activator's key is read only after its file is found.
                if (File.Exists(GTGlobal.PathManager.ExecutionPath + "\\" + superUserFileName))
                {
                    // se la chiave è uguale a quella attesa la modalità SuperUser è attiva
                    try
                    {
                        if (GigaTouchSuperUserActivator.SuperUserKey.key == superUserKeyCheck)
                        {
                            retValue = true;
                        }
                    }
                    catch
                    { }

                    if (retValue == true && Program.Log != null) GigaTouchGlobal.WriteLog(">>> SUPER USER ENABLED <<<");
                }
            }
            catch (Exception ex)
            {
                if (Program.Log != null) GigaTouchGlobal.WriteException(ex);
            }

            return retValue;
        }


    }
}
