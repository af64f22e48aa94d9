/*
 * Holds one release record: customer, project, version, release date, and setup and notes file
 * names, each file with a superuser flag. Every constructor funnels through
 * Init_ProjectVersionInfo, so all fields are set in one place, and the properties read and write
 * the fields without checks.
 */
using System;

namespace AUpdaterCommon
{
    public class ProjectVersionInfo
    {
        private string customer = "";
        private string project = "";
        private string version = "";
        private string releaseDate = "";
        private string setupFile = "";
        private bool setupSuperUser = false;
        private string notesFile = "";
        private bool notesSuperUser = false;

        public string Customer { get { return customer; } set { customer = value; } }
        public string Project { get { return project; } set { project = value;  } }
        public string Version { get { return version; } set { version = value; } }
        public string ReleaseDate { get { return releaseDate; } set { releaseDate = value; } }
        public string SetupFile { get { return setupFile; } set { setupFile = value; } }
        public bool SetupSuperUser { get { return setupSuperUser; } set { setupSuperUser = value; } }
        public string NotesFile { get { return notesFile; } set { notesFile = value; } }
        public bool NotesSuperUser { get { return notesSuperUser; } set { notesSuperUser = value; } }

        public ProjectVersionInfo()
        {
            // Passes the same values as the field initializers, so a default instance has empty
            // strings and both flags false.
            Init_ProjectVersionInfo("", "", "", "", "", false, "", false);
        }
        public ProjectVersionInfo(string pCustomer, string pProject, string pVersion, string pReleaseDate, string pSetupFile, bool pSetupSuperUser, string pNotesFile, bool pNotesSuperUser)
        {
            Init_ProjectVersionInfo(pCustomer, pProject, pVersion, pReleaseDate, pSetupFile, pSetupSuperUser, pNotesFile, pNotesSuperUser);
        }
        /// <summary>
        /// Sole place that assigns all eight fields; a new field must be added here and to every
        /// caller's argument list to be set by the constructors and the copy.
        /// </summary>
        private void Init_ProjectVersionInfo(string pCustomer, string pProject, string pVersion, string pReleaseDate, string pSetupFile, bool pSetupSuperUser, string pNotesFile, bool pNotesSuperUser)
        {
            customer = pCustomer;
            project = pProject;
            version = pVersion;
            releaseDate = pReleaseDate;
            setupFile = pSetupFile;
            setupSuperUser = pSetupSuperUser;
            notesFile = pNotesFile;
            notesSuperUser = pNotesSuperUser;
        }
        /// <summary>
        /// Copies field values through the public properties, giving an independent instance since
        /// strings are immutable; a null source produces the same empty record as the default
        /// constructor.
        /// </summary>
        public ProjectVersionInfo(ProjectVersionInfo pCopy)
        {
            if (pCopy != null)
            {
                Init_ProjectVersionInfo(pCopy.Customer, pCopy.Project, pCopy.Version, pCopy.ReleaseDate, pCopy.SetupFile, pCopy.SetupSuperUser, pCopy.NotesFile, pCopy.NotesSuperUser);
            }
            else
            {
                Init_ProjectVersionInfo( "", "", "", "", "", false, "", false);
            }
        }
    }
}
