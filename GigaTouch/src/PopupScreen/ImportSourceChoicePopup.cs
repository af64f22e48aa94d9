using System;
using System.Windows.Forms;
using GigaTouch.Localization;

namespace GigaTouch.PopupScreen
{
    public partial class ImportSourceChoicePopup : UserControl
    {
        #region Properties

        /// <summary>
        /// Holds the enum's default value until a button is clicked; Clear does not reset it, so a
        /// reused popup still reports the last choice until a new click.
        /// </summary>
        GigaTouchGlobal.ImportLocation resultLocation;
        public GigaTouchGlobal.ImportLocation ResultLocation
        {
            get
            {
                return resultLocation;
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// costruttore di classe
        /// </summary>
        public ImportSourceChoicePopup()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Functions

        /// <summary>
        /// inizializza le variabili di classe
        /// </summary>
        /// <returns>esito dell'operazione</returns>
        internal GigaTouchGlobal.RetCodes Init(string pInstructions)
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;
            // Any exception skips the remaining steps, and the code returned by WriteException
            // becomes the result; the return code of InitColors is not checked here.
            try
            {
                //pulisce i controlli
                Clear();

                //inizializza i testi dei controlli
                InitTextes();

                //imposta i colori generali visualizzati nella popup
                InitColors();

                // For example "Choose source" is shown as "Choose source:"; an empty string shows
                // just ":".
                lblInstructions.Text = pInstructions + ":";

                // Hiding the panel as well as the button lets pnlPackage, docked Fill, take the
                // whole file-system group; hiding only the button would leave an empty 90-pixel
                // strip on the left.
                if ((Program.SuperUser))
                {
                    cmdFileSystem_Folder.Visible = true;
                    pnlFolder.Visible = true;
                }
                else
                {
                    cmdFileSystem_Folder.Visible = false;
                    pnlFolder.Visible = false;
                }
            }
            catch (Exception ex)
            {
                lRetCode = GigaTouchGlobal.WriteException(ex);
            }

            return lRetCode;
        }

        /// <summary>
        /// azzera le variabili di classe
        /// </summary>
        internal void Clear()
        {
            lblInstructions.Text = "";
        }

        /// <summary>
        /// Questa funzione inizializza i testi dei controlli
        /// </summary>
        internal void InitTextes()
        {
            // Group captions use the same keys as the buttons, upper-cased with the current
            // culture.
            grpNetwork.Text = LocalizationManager.GetString("NetworkMachine").ToUpper();
            grpFileSystem.Text = LocalizationManager.GetString("FileSystem").ToUpper();

            cmdNetwork.Text = LocalizationManager.GetString("NetworkMachine");
            cmdFileSystem_Folder.Text = LocalizationManager.GetString("Folder");
            cmdFileSystem_Package.Text = LocalizationManager.GetString("Package");
        }

        /// <summary>
        /// Questa funzione imposta i colori generali visualizzati nella popup
        /// </summary>
        /// <returns>esito dell'operazione</returns>
        public GigaTouchGlobal.RetCodes InitColors()
        {
            GigaTouchGlobal.RetCodes lRetCode = GigaTouchGlobal.RetCodes.Ok;

            //imposto il gradient del background del testo
            grpBackground.Appearance.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            // These colours replace the designer gradient set in InitializeComponent.
            grpBackground.Appearance.BackColor = GigaTouch.GigaTouchGlobal.colorBack1_Standard_Available;
            grpBackground.Appearance.BackColor2 = GigaTouch.GigaTouchGlobal.colorBack2_Standard_Available;

            //imposta lo stile standardizzato dei bottoni
            if (lRetCode == GigaTouchGlobal.RetCodes.Ok) lRetCode = GigaTouch.GigaTouchGlobal.StandardizeButton(ref cmdFileSystem_Folder, GigaTouch.GigaTouchGlobal.StandardButtonType.ImageAndText);
            // Each call runs only while the previous ones returned Ok, so after a failure the
            // remaining buttons keep their designer style and that code is returned.
            if (lRetCode == GigaTouchGlobal.RetCodes.Ok) lRetCode = GigaTouch.GigaTouchGlobal.StandardizeButton(ref cmdFileSystem_Package, GigaTouch.GigaTouchGlobal.StandardButtonType.ImageAndText);
            if (lRetCode == GigaTouchGlobal.RetCodes.Ok) lRetCode = GigaTouch.GigaTouchGlobal.StandardizeButton(ref cmdNetwork, GigaTouch.GigaTouchGlobal.StandardButtonType.ImageAndText);

            return lRetCode;
        }

        /// <summary>
        /// chiude la popup
        /// </summary>
        internal void Close()
        {
            //reinizializza la classe per prepararla ad un eventuale riutilizzo
            Clear();
        }

        #endregion Functions

        //callback eventi pulsanti
        private void cmdNetwork_Click(object sender, EventArgs e)
        {
            //specifica come risultato la scelta della rete
            resultLocation = GigaTouchGlobal.ImportLocation.Network;
            //lancia l'evento di chiusura della popup
            OnSourceChosen(new EventArgs());
        }
        private void cmdFileSystem_Package_Click(object sender, EventArgs e)
        {
            //specifica come risultato la scelta del package predefinito
            resultLocation = GigaTouchGlobal.ImportLocation.FileSystem_Bin;
            //lancia l'evento di chiusura della popup
            OnSourceChosen(new EventArgs());
        }
        private void cmdFileSystem_Folder_Click(object sender, EventArgs e)
        {
            //specifica come risultato la scelta della cartella
            resultLocation = GigaTouchGlobal.ImportLocation.FileSystem_Folder;
            //lancia l'evento di chiusura della popup
            OnSourceChosen(new EventArgs());
        }

        #region Events

        /// <summary>
        /// Raised after resultLocation is set, so handlers can read ResultLocation.
        /// </summary>
        internal event EventHandler<EventArgs> SourceChosen;

        /// <summary>
        /// invoca l'evento custom associato alla sorgente scelta
        /// </summary>
        internal virtual void OnSourceChosen(EventArgs e)
        {
            try
            {
                // Exceptions thrown by handlers are logged and not rethrown.
                SourceChosen?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                GigaTouchGlobal.WriteException(ex);
            }
        }

        #endregion Events
    }
}
