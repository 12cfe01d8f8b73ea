/*
 * Main window of a tool that reads a text file of prestations, takes the FINESS value from its
 * first long line, and runs processing for the year and quarter chosen in the two combo boxes,
 * producing an exported file. That file can then be copied to a folder or sent to a chosen
 * transmission environment. The constructor builds the configuration objects, and Load checks the
 * control signature, remounts the working disk and restores the saved year, period and path. Year,
 * period, path and FINESS persist in the INI file through OGstCurr, and RenvoiParametres rereads
 * them to rebuild the window title. Each run fills the result-path fields. The menu handlers open
 * those files, or the newest matching file in the log directory when no run has happened yet.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Principal;

// ajout perso par rapport au vbnet
using System.Reflection;
using preface_ssr.Properties;

namespace preface_ssr
{
    /// <summary>
    /// Single form that owns all interaction. Field state is shared between handlers, so the order
    /// of Load, a processing run and the menu clicks decides which file each menu opens.
    /// </summary>
    public class ClassPp : System.Windows.Forms.Form
    {
        #region codeCRYPTEUR
        // Déclaration des variables: fichier Ini et chemins des répertoires
        global::traitement.OTraitement OTraitCurr;
        /// <summary>
        /// Created once in the constructor and handed to OGstCurr, to every OTraitement and to the
        /// parameter dialog, so a directory changed in one place is seen by all of them.
        /// </summary>
        configuration.OConfig OConfCurr;  // répertoires sources et correspondants
        /// <summary>
        /// Reads and writes the INI keys used here ("annee", "trim", "libtrim", "finessem",
        /// "migrsfacloc") and fills the period and year combo boxes.
        /// </summary>
        configuration.OGestionInterface OGstCurr;

		// Etat traitement globalement effectué
		private bool EtatTraitement;

		#region autres éléments
        /// <summary>
        /// Loaded from file in the constructor. btExpPan_Click reloads it if it is null and
        /// overwrites its EpmsiURL before every send, so the address always follows the selected
        /// environment.
        /// </summary>
        private Quatevia.ePMSI.EPOPClientConfiguration _OCnfEpmsi;
        #endregion

        /// <summary>
        /// Set by the three environment radio-button handlers. The send code reads the radio
        /// buttons themselves to choose the environment.
        /// </summary>
        private string envEPmsi = string.Empty;

        // Polices d'affichage de la liste des périodes
        private Font myFont;
        private Font myFont2;

		#region paramètres ePMSI
		/// <summary>
		/// Value after the first ';' on the first line of signature.txt. Load compares it with
		/// OTraitCurr.CalcCtlVersion and stops initialising when they differ.
		/// </summary>
		private string sSignature;

		// Déclaration variables
		private string sFiness, 
			sTrimestre, 
			sAnnee, 
			sLibTrimestre, 
			sParam;
        #endregion

        #region fichiers issus des traitements
        /// <summary>
        /// Stays empty until a run exports something. btExp_Click and btExpPan_Click may fill it
        /// with the newest .EXP file for one click and reset it to empty in their finally blocks.
        /// </summary>
        private string sFicExp; // le nom complet du dernier fichier exporté
        private string sLogFact; // le nom complet du dernier log de facturation
        private string sFicCorresp; //le nom complet du dernier fichier de correspondance prestation
        private string sLogPreTt; // le nom complet du dernier rapport de synthese prestation traités
        private string sLogPreTtErr; // le nom complet du dernier log de ligne de prestation non traitées
        /// <summary>
        /// Path of the working file from the last run, shown by fichierTestToolStripMenuItem_Click.
        /// That handler also keeps the fallback file it found here, so later clicks reuse it.
        /// </summary>
        private string sLogXML;
        #endregion

        #region Constructeur
        // Constructeur de la boîte de dialogue Windows
        public ClassPp()
        {
			// Initialisations classiques
			sSignature = string.Empty;
			sFiness = string.Empty;
			sParam = string.Empty;
			sFicExp = string.Empty;
			sLogFact = string.Empty;
			sFicCorresp = string.Empty;
			sLogPreTt = string.Empty;
			sLogPreTtErr = string.Empty;
			sLogXML = string.Empty;
            // myFont is what cbPeriode_DrawItem uses to draw every period entry. The combo box is
            // owner-drawn, so its own Font property does not control item text.
            myFont = new Font("Microsoft Sans Serif", 9);
            myFont2 = new Font("Microsoft Sans Serif", 9, FontStyle.Italic | FontStyle.Strikeout);


            // A failure anywhere in the setup below shows one message and asks the application to
            // exit. The constructor still returns normally afterwards.
            try
            {
                // Configuration is located from the executable path. The two reads that follow
                // only touch the directory properties and keep nothing.
                OConfCurr = new configuration.OConfig(System.Windows.Forms.Application.ExecutablePath); 

                // les objets gérant les info du fichier de conf
                string a = OConfCurr.sDirApp;
                string b = OConfCurr.sDirRef;

                // Déclaration de l'objet gère l'interface
                OGstCurr = new configuration.OGestionInterface();
                // Rappel de l'objet de configuration
                OGstCurr.OConfCurr = OConfCurr;

                // Transmission client settings are loaded here once. They are kept for the whole
                // session and reused by every send.
                _OCnfEpmsi = new Quatevia.ePMSI.EPOPClientConfiguration();
                _OCnfEpmsi.LoadFromFile();

                // Etat traitement status
                EtatTraitement = false;

                // Appel de la procédure appelée par le Designer
                InitializeComponent();

                // Suppression du séparateur de status
                sbEtap.Text = "";
            }
            catch (Exception err)
            {
                MessageBox.Show("Erreur de la procédure ClassPP" + Environment.NewLine + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Application.Exit only asks the message loop to close, so the form can still be
                // shown with the fields that were set before the failure.
                Application.Exit();
            }
        }
        #endregion

        #region Initialisation formulaire
        /// <summary>
        /// Order matters here. Settings upgrade, the processing object, a folder check, then INI
        /// values, title and period lists, then the environment choice and the signature check.
        /// Only a matching signature leads on to the disk remount, the icon and the optional
        /// parameter dialog.
        /// </summary>
        private void ClassPp_Load(object sender, System.EventArgs e)
        {

            try
            {
                // Lecture fichier paramètres utilisateur
                if (Properties.Settings.Default.UpdateRequired)
                {
                    // Runs only while UpdateRequired is true. The flag is then cleared so the
                    // migration of stored user settings is not repeated on the next start.
                    Quatevia.Outils.ParamRep.Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.Upgrade();
                    Properties.Settings.Default.UpdateRequired = false;
                }

                // Déclaration de l'objet de controle
                OTraitCurr = new global::traitement.OTraitement();
                // Load creates this processing object for the signature check. Each run in
                // btLanc_Click replaces it with a fresh one.
                OTraitCurr.OConf = OConfCurr;

                // Directories are checked before anything below reads or writes files in them.
                OConfCurr.VerifDossiers();

                // Changement couleur de Fond
                this.BackColor = OGstCurr.RecupBackGrdCfg();

                // Initialisation des variables utiles
                Initialise();

				// Mise à jour titre de l'application
				this.Text = RenvoiParametres();

				// Vérification des paramètres de la période
				InitialisePeriode();

                // Si il manque un parametre, on definit la periode par défaut
                cbAnnee.Text = OGstCurr.RenvoiVariableIni("annee");
                // Setting Text on a combo box to an existing item changes its selection and fires
                // SelectedIndexChanged. The year is set first, so its handler rebuilds the period
                // list before the saved period label is applied.
                cbPeriode.Text = OGstCurr.RenvoiVariableIni("libtrim");

                // An empty year means nothing usable was saved. The first year and the second
                // period are selected, which needs at least two entries in the period list.
                if (cbAnnee.Text.Trim() == string.Empty)
                {
                    cbAnnee.SelectedIndex = 0;
                    cbPeriode.SelectedIndex = 1;
                }

                if(WindowsIdentity.GetCurrent().Name.ToUpper().StartsWith("DEVUSER") == false)
                {
                    rbEnvirPROD.Checked = true;
                    gbParamEnvPMSI.Visible = false;
                }
                else
                {
                    gbParamEnvPMSI.Visible = true;
                    rbEnvirDEVEL.Checked = true;
                }

                // L'icone de la boite de dialogue
                System.Reflection.Assembly thisExe;

                #region vérification signature
                // Only the first line of signature.txt in the startup folder is read, using the
                // system default encoding.
                using (StreamReader str = new StreamReader(System.Windows.Forms.Application.StartupPath + @"\signature.txt", Encoding.Default))
                {
                    string line = str.ReadLine();
                    if(line.Contains("Signature du control"))
                    {
                        // Example: the line "Signature du control;ABC" splits into ["Signature du
                        // control", "ABC"], so sSignature becomes "ABC". A line without the marker
                        // leaves sSignature as it was, empty on first load.
                        sSignature = line.Split(new char[]{';'})[1];
                    }

                    if (sSignature != OTraitCurr.CalcCtlVersion(OConfCurr))
                    {
                        MessageBox.Show("Il existe une non-concordance entre l'exécutable et son module de contrôle", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // Returning here leaves the form open but skips the disk remount, the icon
                        // and the parameter popup below.
                        return;
                    }
                }
                #endregion

                // Mapping des fichiers et montage en mode écriture
                global::traitement.VirtualFoin Virtfoin = new global::traitement.VirtualFoin();
                // The disk is unmounted before mounting, so a mapping left from an earlier session
                // is replaced rather than duplicated.
                Virtfoin.UnMountDiskFoin();

                Virtfoin.MountDiskFoin();

                thisExe = System.Reflection.Assembly.GetExecutingAssembly();
                // The manifest name is the default namespace followed by the embedded file name.
                System.IO.Stream MonIcone = thisExe.GetManifestResourceStream("preface_ssr.icone.ico");
                this.Icon = new System.Drawing.Icon(MonIcone);

                #region popup paramètres appli
                // When the AffichParam setting is true, the parameter dialog is opened at startup
                // by reusing the menu handler.
                if (Properties.Settings.Default.AffichParam == true)
                    mniParamDir.PerformClick();

                #endregion
            }
            catch (Exception err)
            {
                // Any failure in the steps above, including a missing signature.txt, ends here and
                // closes the application.
                MessageBox.Show("Erreur dans l'initialisation de la fenêtre des paramètres." + Environment.NewLine + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Application.Exit();
            }
        }
        #endregion

        #region Traitement onglet d'ouverture du fichier
        // Sélection fichier par l'utilisateur
        private void btPathRsf_Click(object sender, System.EventArgs e)
        {
            string sPathFic = string.Empty; // variable locale
            ofdFicFact.Title = lbPathRsf.Text; // Titre de la boite de dialogue
            ofdFicFact.Filter = "Prestations (*.txt)|*.txt|Tous les fichiers (*.*)|*.*";

            // If the dialog is cancelled, sPathFic stays empty and the text box keeps its previous
            // path. The check below then runs on that older path.
            if (ofdFicFact.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                sPathFic = ofdFicFact.FileName;

                sbEtap.Text = string.Empty;
            }

            if (sPathFic != string.Empty)
            {
                ztPathRsf.Text = sPathFic;
            }

            // contrôle du fichier sélectionné et extraction du finess

            try
            {
                // vérification de l'existence du fichier
                if (System.IO.File.Exists(ztPathRsf.Text.Trim()))
                {
                    sbEtap.Text = "Chargement des liens pour les GAP_REG";
                    // Reads FINESS from the file, stores it in the INI under "finessem" and
                    // refreshes the title. It throws when the file cannot be read.
                    RechParamFiness(ztPathRsf.Text);
                }
                else
                {
                    // Thrown so the catch below reports a missing file the same way it reports
                    // read errors.
                    throw new commun.OException("Problème d'accès aux fichiers: fichier existant ?");
                }

                // The status is cleared only when the FINESS read succeeded. On failure the
                // loading message stays visible.
                sbEtap.Text = string.Empty;
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        // efface le chemin
        private void btClear1_Click(object sender, System.EventArgs e)
        {
            // Only the text box is cleared. sFiness and the INI still hold the FINESS of the
            // previously selected file.
            ztPathRsf.Text = string.Empty;
        }
        #endregion

        #region traitements
        // TRAITEMENT: Chargement fichier en mémoire
        private void btLanc_Click(object sender, System.EventArgs e) 
        {
            // A new processing object is made for every run, so no state carries over from a
            // previous run or from Load.
            OTraitCurr = new global::traitement.OTraitement();
            OTraitCurr.OConf = OConfCurr;

            OTraitCurr.sFicEnt = ztPathRsf.Text;
            // Reset before the run, so a failed run stops Copy and Transmit from using the export
            // unless they fall back to the newest file on disk.
            EtatTraitement = false;

            sbEtap.Text = "Traitement des fichiers de correspondance puis reste des traitements";

            OConfCurr.RefreshDossiers();

            // Both the path and a FINESS read from it are required. This return happens before the
            // try, so none of the file handling or purge in the finally blocks runs.
            if (ztPathRsf.Text == string.Empty || sFiness == string.Empty)
            {
                MessageBox.Show("Merci d'indiquer les différents chemins d'accès", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            try
            {


                // The path is saved first, so it is restored on the next start even if processing
                // fails.
                OGstCurr.EcritVariableIni("migrsfacloc", ztPathRsf.Text);

                this.Cursor = Cursors.WaitCursor;

                // sTrimestre and sAnnee are the values last loaded from the INI by
                // RenvoiParametres or Initialise.
                OTraitCurr.TraitFacture(sFiness, sTrimestre, sAnnee);
                sbEtap.Text = "Exportation des fichiers";
                OTraitCurr.Exportation();
                sFicExp = OTraitCurr.sFicExp;
                // Set only after both processing and export succeed. This flag later lets the copy
                // and transmit buttons use sFicExp directly.
                EtatTraitement = true;

                sbEtap.Text = "Exportation effectuée avec succès";
                this.Cursor = Cursors.Default;

                MessageBox.Show(sbEtap.Text, "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                sbEtap.Text = "ERREUR";
                this.Cursor = Cursors.Default;
            }
            finally
            {
                // procedure gérant le transfert des fichiers les logs et le fichier de correspondances
                try
                {
                    // Runs after success and after failure. The flag tells GestionFic which case
                    // it is handling before the log paths are read back.
                    OTraitCurr.GestionFic(EtatTraitement);

                    // Result paths are copied from the processing object so the Results menus open
                    // this run's files. They must be read before Dispose below.
                    sLogPreTt = OTraitCurr.sLogPreTt;
                    sLogPreTtErr = OTraitCurr.sLogPreTtErr;
                    sLogFact = OTraitCurr.sLogFact;
                    sFicCorresp = OTraitCurr.sFicCorresp;
                    sLogXML = OTraitCurr.sLogCurrXML;

                    OTraitCurr.GestionLog();

                    // Opens the working-file viewer automatically at the end of a run.
                    fichierTestToolStripMenuItem.PerformClick();
                }
                catch (Exception err)
                {
                    MessageBox.Show(err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // On a failure while handling files, every .txt file in the log directory is
                    // opened for inspection.
                    AfficheLog();
                }
                finally
                {
                    // Procedure gérant la purge des fichiers de travail et des fichiers créés
                    OTraitCurr.GestionSupprFic();
                    // Working files are purged, then the run's directories, and finally the
                    // processing object is released, whatever happened above.
                    OConfCurr.DeleteDossiers();

                    OTraitCurr.Dispose();
                }
            }
        }

        // Ouvrir fichier log de facturation
        private void mniLogFact_Click(object sender, System.EventArgs e)
        {

            // Newest ERRORS_*.ERR file first, sorted by last write time. It is used only when no
            // run has set sLogFact in this session.
            string[] txtFicLogFact = System.IO.Directory.GetFiles(OConfCurr.sDirLog, "ERRORS_*.ERR").OrderByDescending(File.GetLastWriteTime).ToArray();

            // If sLogFact is empty and no file matches, control goes to the else branch.
            // File.Exists on an empty path is false, so the "does not exist" message is shown.
            if (sLogFact == string.Empty && txtFicLogFact.Length != 0 && txtFicLogFact[0] != string.Empty)
            {
                MessageBox.Show("Vous n'avez pas encore effectué de transfert de fichier.\nMais vous allez accéder au dernier fichier créé.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                System.Diagnostics.Process.Start(txtFicLogFact[0]);
            }
            else
            {
                if (File.Exists(sLogFact) == true)
                {
                    System.IO.FileInfo FileLogFacaccess = new System.IO.FileInfo(sLogFact);

                    // 52428800 bytes is 50 × 1024 × 1024. Larger files are opened only after the
                    // user answers Yes.
                    if (FileLogFacaccess.Length > 52428800)
                    {
                        if (MessageBox.Show("Le fichier de suivi de la facturation est trop volumineux.\r\rVoulez-vous l'ouvrir quand même ?", "Attention", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            System.Diagnostics.Process.Start(sLogFact);
                    }
                    else
                        System.Diagnostics.Process.Start(sLogFact);
                }
                else
                {
                    MessageBox.Show("Le fichier de suivi de la facturation et des transferts n'existe pas", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

        }

        // Ouvrir fichier de correspondances
        private void mniFicCorresp_Click(object sender, System.EventArgs e)
        {
            // Same fallback rule as the billing log, applied to the newest *.tra file in the log
            // directory.
            string[] txtFicCorresp = System.IO.Directory.GetFiles(OConfCurr.sDirLog, "*.tra").OrderByDescending(File.GetLastWriteTime).ToArray();

            if (sFicCorresp == string.Empty && txtFicCorresp.Length != 0 && txtFicCorresp[0] != string.Empty)
            {
                MessageBox.Show("Vous n'avez pas encore effectué de transfert de fichier.\nMais vous allez accéder au dernier fichier créé.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                System.Diagnostics.Process.Start(txtFicCorresp[0]);
            }
            else
            {
                if (File.Exists(sFicCorresp) == true)
                {
                    System.Diagnostics.Process.Start(sFicCorresp);
                }
                else
                {
                    MessageBox.Show("Le fichier de suivi de la facturation et des transferts n'existe pas", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        // Sauvegarde du fichier exporté dans un répertoire choisi
        private void btExp_Click(object sender, System.EventArgs e)
        {
            fbdSvExp.Description = "Sélection du répertoire de sauvegarde";
            string sMessage = string.Empty;
            bool bDernierFic = false;

            try
            {
                // Newest .EXP file in the export directory, used when nothing has been exported in
                // this session.
                string[] txtFicExp = System.IO.Directory.GetFiles(OConfCurr.sDirExp, "*.EXP").OrderByDescending(File.GetLastWriteTime).ToArray();

                if (sFicExp == string.Empty && txtFicExp.Length != 0 && txtFicExp[0] != string.Empty)
                {
                    MessageBox.Show("Vous n'avez pas encore effectué d'exportation.\nMais vous allez accéder au dernier fichier exporté.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // bDernierFic marks the path as borrowed, so the finally block clears sFicExp
                    // again and the next click searches afresh.
                    sFicExp = txtFicExp[0];
                    bDernierFic = true;
                }
                else if (sFicExp == string.Empty)
                {
                    // Neither a run nor an existing .EXP file gives anything to copy.
                    throw new commun.OException("Aucun fichier exporté disponible");
                }

                // A borrowed newest file allows the copy even when no run succeeded in this
                // session.
                if (EtatTraitement | bDernierFic)
                {
                    // contrôle du chemin du fichier exporté
                    new System.IO.FileInfo(sFicExp);

                    fbdSvExp.Description = "Sélection du répertoire de destination du fichier exporté";
                    DialogResult resDialog = fbdSvExp.ShowDialog(this);

                    if (resDialog == DialogResult.OK)
                    {
                        // The file is put in a basket and exported to the chosen folder.
                        Quatevia.ePMSI.Basket oBasket = new Quatevia.ePMSI.Basket("");
                        oBasket.AddFile(sFicExp);
                        oBasket.Export(fbdSvExp.SelectedPath);
                        sMessage = "Sauvegarde effectuée";
                        throw new commun.OException(sMessage);
                    }
                    else if (resDialog == DialogResult.Cancel)
                    {
                        sMessage = "Sauvegarde annulée";
                        throw new commun.OException(sMessage);
                    }

                    sMessage = "Sauvegarde effectuée";
                }
                else
                {
                    throw new commun.OException("Aucun traitement effectué : pas de fichier à sauvegarder");
                }
            }
            catch (Exception err)
            {
                // Every outcome, good or bad, is reported here, prefixed with the copy label, and
                // becomes the status text.
                MessageBox.Show("Sauvegarde du fichier exporté : " + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                sMessage = err.Message;
            }
            finally
            {
                if (bDernierFic)
                {
                    sFicExp = string.Empty;
                }
            }

            // Runs after the finally block, so the status shows the message set on whichever path
            // was taken.
            sbEtap.Text = sMessage;
        }

        // Transmission du fichier exporté sur la plateforme ePMSI
        private void btExpPan_Click(object sender, System.EventArgs e)
        {
            bool bDernierFic = false;

            try
            {
                string[] txtFicExp = System.IO.Directory.GetFiles(OConfCurr.sDirExp, "*.EXP").OrderByDescending(File.GetLastWriteTime).ToArray();

                // Same fallback as the copy button, but with no separate error when nothing
                // exists. That case reaches the throw at the end of the else branch.
                if (sFicExp == string.Empty && txtFicExp.Length != 0 && txtFicExp[0] != string.Empty)
                {
                    MessageBox.Show("Vous n'avez pas encore effectué d'exportation.\nMais vous allez transmettre le dernier fichier exporté.", "Transmission", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    sFicExp = txtFicExp[0];
                    bDernierFic = true;
                }

                if (EtatTraitement | bDernierFic)
                {
                    try
                    {
                        string sEnvir = string.Empty;

                        // PROD leaves sEnvir empty, which skips the confirmation below and sets an
                        // empty EpmsiURL.
                        if (rbEnvirPROD.Checked)
                        {
                            sEnvir = "";
                        }
                        else if (rbEnvirVALID.Checked)
                        {
                            sEnvir = "VALID";
                        }
                        else if (rbEnvirDEVEL.Checked)
                        {
                            sEnvir = "DEVEL";
                        }

                        // Confirmation is asked only for VALID and DEVEL. Cancel returns from
                        // inside the try, so the finally block still restores the form and clears
                        // a borrowed sFicExp.
                        if (!string.IsNullOrEmpty(sEnvir) && MessageBox.Show("Confirmez-vous l'envoi ?", "Transmission vers l'environnement " + sEnvir.ToUpper() + " d'ePMSI", MessageBoxButtons.OKCancel) == DialogResult.Cancel)
                        {
                            return;
                        }

                        // Protects against a constructor that failed before the client settings
                        // were loaded.
                        if (_OCnfEpmsi == null)
                        {
                            _OCnfEpmsi = new Quatevia.ePMSI.EPOPClientConfiguration();
                            _OCnfEpmsi.LoadFromFile();
                        }

                        Quatevia.ePMSI.Basket oBasket = new Quatevia.ePMSI.Basket("");
                        oBasket.AddFile(sFicExp);

                        // A fixed address is chosen per environment, overwriting any address kept
                        // from an earlier send in this session.
                        if (sEnvir.ToUpper() == "DEVEL")
                        {
                            _OCnfEpmsi.EpmsiURL = "https://devel.transmission.example/";
                        }
                        else if (sEnvir.ToUpper() == "VALID")
                        {
                            _OCnfEpmsi.EpmsiURL = "https://valid.transmission.example/";
                        }
                        else
                        {
                            _OCnfEpmsi.EpmsiURL = "";
                        }

                        // Sends the one-file basket using the settings prepared above. Errors
                        // reach the outer catch after the finally block runs.
                        Quatevia.ePMSI.UI.ClientTransmitter.TransmitBasket(oBasket, _OCnfEpmsi);
                    }
                    finally
                    {
                        // Runs after a send, a failure or a cancelled confirmation, and returns
                        // focus to this window.
                        this.Enabled = true;
                        this.Cursor = Cursors.Default;
                        this.Focus();
                        this.BringToFront();

                        if (bDernierFic)
                        {
                            sFicExp = string.Empty;
                        }
                    }
                }
                else
                {
                    // Reached when no run succeeded and no .EXP file exists to borrow.
                    throw new commun.OException("Aucun fichier exporté à transmettre");
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("Problème de transmission :" + Environment.NewLine + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        #region menus

        private void mniManuel_Click(object sender, EventArgs e)
        {
            try
            {
                // When the manual file is missing, nothing happens and no message is shown.
                if (File.Exists(OConfCurr.sFicDoc) == true)
                {
                    System.Diagnostics.Process.Start(OConfCurr.sFicDoc);
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void mniApps_Click(object sender, EventArgs e)
        {
            try
            {
                configuration.frmAPropos frmAp = new configuration.frmAPropos();
                // The about box shows the same control signature that Load compares with
                // signature.txt, next to the transmission client's signing value.
                frmAp.SignatureApplication = OTraitCurr.CalcCtlVersion(OConfCurr);
                frmAp.SignatureEPop = Quatevia.ePMSI.Basket.CalculateEpopSigning();
                
                frmAp.ShowDialog(this);
            }
            catch (Exception err)
            {
                MessageBox.Show("Problème de visualisation à Propos:" + Environment.NewLine + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        // Quitter l'application
        private void btQuit_Click(object sender, System.EventArgs e)
        {
            // The configuration is released before the application is asked to exit.
            OConfCurr.Dispose();
            Dispose(false);
            Application.Exit();
        }
        #endregion

        // Procedure appelée par la fermeture du formulaire
        private void ClassPp_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The working disk is unmounted only when X: is currently mapped, that is when the
            // lookup returns a non-empty target.
            if (MapFolder.VolumeFunctions.DriveIsMappedTo(@"X:") != string.Empty)
            {
                global::traitement.VirtualFoin Virtfoin = new global::traitement.VirtualFoin();
                Virtfoin.UnMountDiskFoin();
            }
        }

        #region TRAITEMENT DES TRIMESTRES

        /// <summary>
        /// Both the period code and its label are saved, so Load can restore the label and a run
        /// can read the code.
        /// </summary>
        private void cbPeriode_SelectedIndexChanged(object sender, System.EventArgs e) {
            //Ecriture du fichier Ini
            OGstCurr.EcritVariableIni("trim",OGstCurr.RenvoiPer(cbPeriode));
            OGstCurr.EcritVariableIni("libtrim",OGstCurr.RenvoiPerLib(cbPeriode));
            this.Text = RenvoiParametres();
        }

        // Changement année boite de dialogue
        private void cbAnnee_SelectedIndexChanged(object sender, System.EventArgs e) {
            //Ecriture du fichier Ini
            OGstCurr.EcritVariableIni("annee",OGstCurr.RenvoiAnnee(cbAnnee));
            // The period list is rebuilt for the new year. The title is recomputed from the INI
            // afterwards.
            OGstCurr.RefreshCbTrim(cbPeriode, cbAnnee);
            this.Text = RenvoiParametres();
        }
        #endregion

        #region procedures et fonctions utiles
        // Procedure gérant le renvoi de la chaîne de paramètres à afficher
        private string RenvoiParametres() {
            // Each call rereads the INI and overwrites sFiness, sLibTrimestre, sTrimestre and
            // sAnnee, so calling it also refreshes the values a run will use.
            sFiness = OGstCurr.RenvoiVariableIni("finessem");
            sLibTrimestre = OGstCurr.RenvoiVariableIni("libtrim");
            sTrimestre = OGstCurr.RenvoiVariableIni("trim");
            // A label starting with "Erreur" is cleared both in memory and in the INI, so it never
            // reaches the title.
            if (sLibTrimestre.StartsWith("Erreur") == true) {
                OGstCurr.EcritVariableIni("libtrim",string.Empty);
                sLibTrimestre = string.Empty;
            }
            sAnnee = OGstCurr.RenvoiVariableIni("annee");
            // Example: sAppli "A", version "1.0", FINESS "123", label "T1", year "Y" gives "PFS A
            // - version:1.0 -- 123 pour T1 de l'année Y --". If any of the three values is empty,
            // only the prefix is returned.
            sParam = "PFS " + OConfCurr.sAppli + " - version:" + OConfCurr.sVersion;
            if (sFiness != "" && sLibTrimestre != "" && sAnnee != "") { 
                sParam = sParam + " -- " + sFiness + " pour " + sLibTrimestre + " de l'année " + sAnnee + " --";
            }
            return sParam;
        }

        // Procedure gérant l'initialisation
        private void Initialise() {
            // Loads the saved values into the fields and puts the last processed path back into
            // the text box.
            sAnnee = OGstCurr.RenvoiVariableIni("annee");
            sTrimestre = OGstCurr.RenvoiVariableIni("trim");
            sLibTrimestre = OGstCurr.RenvoiVariableIni("libtrim");
            sFiness = OGstCurr.RenvoiVariableIni("finessem");
            ztPathRsf.Text = OGstCurr.RenvoiVariableIni("migrsfacloc");
        }

        // Procedure gérant le chargement de la liste des trimestres exploitables
        private void InitialisePeriode() {
            // Fills both combo boxes before the saved year is looked up in them.
            OGstCurr.InitCbTrim(cbPeriode, cbAnnee);

            string sAnneecb = OGstCurr.RenvoiVariableIni("annee");
            // The saved year is restored only if it is in the list. Otherwise the first year and
            // the first period are selected.
            if (cbAnnee.Items.Contains(sAnneecb) == true) { 
                cbAnnee.Text = sAnneecb;
                cbPeriode.Text = OGstCurr.RenvoiVariableIni("libtrim");
            } else {
                cbAnnee.SelectedIndex = 0; 
                cbPeriode.SelectedIndex = 0;
            }
        }

        // Procedure gérant les variables modifiables par menus
        private void mniParamDir_Click(object sender, System.EventArgs e) {
            try {
                // The dialog edits the shared configuration object directly.
                configuration.OParamOpt frmP = new configuration.OParamOpt() { Config = OConfCurr };

                frmP.ShowDialog(this);
                frmP.Close();
                frmP.Dispose();
            } catch (Exception err) {
                MessageBox.Show("Problème de chargement des paramètres opérateur:" + Environment.NewLine + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #region logs
        // Procedure gérant l'ouverture des fichiers de logs
        private void fichierTestToolStripMenuItem_Click(object sender, System.EventArgs e) {

            string title = "Fichier de travail généré ";

            // Newest temp_xml*.txt file in the log directory, used when no run has set sLogXML.
            string[] ficXML = System.IO.Directory.GetFiles(OConfCurr.sDirLog, "temp_xml*.txt").OrderByDescending(File.GetLastWriteTime).ToArray();

            if (sLogXML == string.Empty && ficXML.Length != 0 && ficXML[0] != string.Empty)
            {
                title += "-> de la dernière opération";
                // The borrowed path is stored in sLogXML, so later clicks keep showing this file
                // until a run replaces it.
                sLogXML = ficXML[0];
            }

            preface_ssr.traitement.rapport.OFrmLog FrmLog = new preface_ssr.traitement.rapport.OFrmLog(title);

            try
            {
                // If the viewer cannot load the file, it is closed and every .txt log file is
                // opened instead.
                FrmLog.ViewLog(sLogXML);
                FrmLog.ShowDialog(this);
                FrmLog.Close();
            }
            catch (Exception)
            {
                FrmLog.Close();

                AfficheLog();
            }
        }

        // Procedure gérant l'ouverture des fichiers de logs
        private void rapportSynthèseToolStripMenuItem_Click(object sender, System.EventArgs e) {

            // Newest *.log file, used only when no run has set sLogPreTt. Files larger than 50 MiB
            // need confirmation before opening.
            string[] txtFicLogPre = System.IO.Directory.GetFiles(OConfCurr.sDirLog, "*.log").OrderByDescending(File.GetLastWriteTime).ToArray();

            if (sLogPreTt == string.Empty && txtFicLogPre.Length != 0 && txtFicLogPre[0] != string.Empty)
            {
                MessageBox.Show("Vous n'avez pas encore effectué de transfert de fichier.\nMais vous allez accéder au dernier fichier créé.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                System.Diagnostics.Process.Start(txtFicLogPre[0]);
            }
            else
            {

                if (File.Exists(sLogPreTt) == true)
                {
                    System.IO.FileInfo FileLogPre = new System.IO.FileInfo(sLogPreTt);

                    if (FileLogPre.Length > 52428800)
                    {
                        if (MessageBox.Show("Le fichier de synthèse est trop volumineux.\r\rVoulez-vous l'ouvrir quand même ?", "Attention", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            System.Diagnostics.Process.Start(sLogPreTt);
                    }
                    else
                        System.Diagnostics.Process.Start(sLogPreTt);
                }
                else
                {
                    MessageBox.Show("Pas de fichier de synthèse disponibles", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        // Procedure gérant l'ouverture des fichiers de logs
        private void lignesEnErreurToolStripMenuItem_Click(object sender, System.EventArgs e) {

            // Same fallback rule, using the newest *.err file, for the lines that were not
            // processed.
            string[] txtFicLogPreErr = System.IO.Directory.GetFiles(OConfCurr.sDirLog, "*.err").OrderByDescending(File.GetLastWriteTime).ToArray();

            if (sLogPreTtErr == string.Empty && txtFicLogPreErr.Length != 0 && txtFicLogPreErr[0] != string.Empty)
            {
                MessageBox.Show("Vous n'avez pas encore effectué de transfert de fichier.\nMais vous allez accéder au dernier fichier créé.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Information);
                System.Diagnostics.Process.Start(txtFicLogPreErr[0]);
            }
            else
            {
                if (File.Exists(sLogPreTtErr) == true)
                {
                    System.Diagnostics.Process.Start(sLogPreTtErr);
                }
                else
                {
                    MessageBox.Show("Pas de fichier de synthèse disponibles", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        // Procedure gérant le coefficient de dotation
        // Procedure appelées par l'ouverture du menu coeff
        private void menuCoeff_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The menu item that opens this dialog is hidden by InitializeComponent.
                configuration.Coeff frmCoeff = new configuration.Coeff();

                frmCoeff.ShowDialog(this);
                frmCoeff.Close();
                frmCoeff.Dispose();
            }
            catch (Exception err)
            {
                MessageBox.Show("Probleme de chargement des coeffiçnets:" + Environment.NewLine + err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        // Procedure dessinant les éléments de la liste des périodes
        private void cbPeriode_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is -1 when there is no item to draw, and only the background and focus are
            // painted then.
            if (e.Index >= 0)
                e.Graphics.DrawString(cbPeriode.Items[e.Index].ToString(), myFont, Brushes.Black, e.Bounds);
            e.DrawFocusRectangle();
        }
        #endregion

        #endregion

        #region procedures et fonctions utiles
        // Procedure gérant le renvoi du finess à partir du fichier ...
        private void RechParamFiness(string sPathFicRsf) {
            // The reader is opened outside the try, so a missing file throws straight to the
            // caller without running the finally block.
            StreamReader readerCur = new StreamReader(sPathFicRsf,Encoding.Default);

            string line = string.Empty;
            try { 

                // Gestion du fichier à vide
                while (line.Trim().Length < 140) { 
                    // Lines shorter than 140 characters after trimming are skipped. Example: two
                    // blank lines and then a 200-character line make the third line the source of
                    // FINESS.
                    line = readerCur.ReadLine();
                }

                if (line != null) { 
                    // The FINESS position and length come from the RSF_ACE record layout.
                    sFiness = line.Substring(domaine.RSF_ACE.POS_FINESS, domaine.RSF_ACE.LG_FINESS);
                }
            }
            catch { 
                // Si à l'intérieur du fichier, pas de valeur FINESS
                sFiness = string.Empty;
                // Any read error empties sFiness and is reported with one generic message. The
                // finally block still saves that empty value to the INI.
                throw new commun.OException("Problème à la lecture find fichier.");
            }
            finally { 
                // Ecrit le premier FINESS rencontré
                OGstCurr.EcritVariableIni("finessem",sFiness);

                // The title is recomputed from the INI just written, so it shows the new FINESS,
                // or none.
                this.Text = RenvoiParametres();

                readerCur.Close();
            }
        }

        // Procedure gérant la vérification du paramètre de période
        private bool RechParamPeriode() {
            bool bResult;

            // Reads the INI directly from the "Sql" section instead of through OGstCurr.
            commun.IniFile OSunCfg = new commun.IniFile(OConfCurr.IniFile);
            bResult = true;

            // The period is invalid when its label is empty or starts with "Err".
            if (OSunCfg.IniReadValue("Sql","libtrim") == "" || OSunCfg.IniReadValue("Sql","libtrim").StartsWith("Err") == true) { 
                bResult = false;
            }

            return bResult;
        }

        // Procedure gérant l'affichage du log en cas d'échec
        private void AfficheLog() {
            try { 
                // Every file ending in ".txt" in the log directory is opened with its associated
                // program. Any error is ignored.
                string[] filePaths = Directory.GetFiles(OConfCurr.sDirLog);
                foreach (string F in filePaths) { 
                    if (F.EndsWith(".txt")) { 
                        System.Diagnostics.Process.Start(F);
                    }
                }
            }
            catch { }
        }


        private void rbEnvirVALID_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires whenever Checked changes, including when a button is being
            // unchecked. Each of these handlers still writes its own value then.
            envEPmsi = "VALID";
        }

        private void rbEnvirDEVEL_CheckedChanged(object sender, EventArgs e)
        {
            envEPmsi = "DEVEL";

        }

        private void rbEnvirPROD_CheckedChanged(object sender, EventArgs e)
        {
            envEPmsi = string.Empty;
        }
        #endregion

        #region aide
        /// <summary>
        /// Ouvre l'aide
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btAide_Click(object sender, EventArgs e)
        {
            // Fixed help text describing the order of use: period and file, run, then copy or
            // transmit.
            MessageBox.Show("Sélectionnez la période et le fichier des prestations, lancez le traitement puis sauvegardez ou transmettez le fichier exporté.", "Aide", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        #endregion

        #region Code généré par le Concepteur Windows Form
        /// <summary>
        /// Holds designer components so Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btClear1;
        private System.Windows.Forms.Label lbPathRsf;
        private System.Windows.Forms.TextBox ztPathRsf;
        private System.Windows.Forms.Button btPathRsf;
        private System.Windows.Forms.Button btLanc;
        private System.Windows.Forms.Button btExpPan;
        private System.Windows.Forms.Button btAide;
        private System.Windows.Forms.Button btExp;
        private System.Windows.Forms.Button btQuit;
        private System.Windows.Forms.OpenFileDialog ofdFicFact;
        private System.Windows.Forms.StatusBar sbProgression;
        private System.Windows.Forms.StatusBarPanel sbEtap;
        private System.Windows.Forms.FolderBrowserDialog fbdSvExp;
        private System.Windows.Forms.ComboBox cbAnnee;
        private System.Windows.Forms.ComboBox cbPeriode;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mniLogTtPrel;
        private System.Windows.Forms.ToolStripMenuItem mniLogFact;
        private System.Windows.Forms.ToolStripMenuItem paramétrageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mniParamDir;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem mniManuel;
        private System.Windows.Forms.ToolStripMenuItem mniApropos;
        private System.Windows.Forms.ToolStripMenuItem mniFicCorresp;
        private System.Windows.Forms.ToolStripMenuItem fichierTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rapportSynthèseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lignesEnErreurToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem menuCoeff;
        private System.Windows.Forms.GroupBox gbParamEnvPMSI;
        private System.Windows.Forms.RadioButton rbEnvirDEVEL;
        private System.Windows.Forms.RadioButton rbEnvirVALID;
        private System.Windows.Forms.RadioButton rbEnvirPROD;

        // Nettoyage des ressources utilisées
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, and the base form
            // always gets the call.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. cbPeriode is owner-drawn through cbPeriode_DrawItem,
        /// and the environment group starts hidden until Load decides whether to show it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ClassPp));
            this.btClear1 = new System.Windows.Forms.Button();
            this.lbPathRsf = new System.Windows.Forms.Label();
            this.ztPathRsf = new System.Windows.Forms.TextBox();
            this.btPathRsf = new System.Windows.Forms.Button();
            this.btLanc = new System.Windows.Forms.Button();
            this.btExpPan = new System.Windows.Forms.Button();
            this.btAide = new System.Windows.Forms.Button();
            this.btExp = new System.Windows.Forms.Button();
            this.btQuit = new System.Windows.Forms.Button();
            this.ofdFicFact = new System.Windows.Forms.OpenFileDialog();
            this.sbProgression = new System.Windows.Forms.StatusBar();
            this.sbEtap = new System.Windows.Forms.StatusBarPanel();
            this.fbdSvExp = new System.Windows.Forms.FolderBrowserDialog();
            this.cbAnnee = new System.Windows.Forms.ComboBox();
            this.cbPeriode = new System.Windows.Forms.ComboBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fichierTestToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mniLogTtPrel = new System.Windows.Forms.ToolStripMenuItem();
            this.rapportSynthèseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lignesEnErreurToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mniLogFact = new System.Windows.Forms.ToolStripMenuItem();
            this.mniFicCorresp = new System.Windows.Forms.ToolStripMenuItem();
            this.paramétrageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mniParamDir = new System.Windows.Forms.ToolStripMenuItem();
            this.menuCoeff = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mniManuel = new System.Windows.Forms.ToolStripMenuItem();
            this.mniApropos = new System.Windows.Forms.ToolStripMenuItem();
            this.gbParamEnvPMSI = new System.Windows.Forms.GroupBox();
            this.rbEnvirDEVEL = new System.Windows.Forms.RadioButton();
            this.rbEnvirVALID = new System.Windows.Forms.RadioButton();
            this.rbEnvirPROD = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.sbEtap)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.gbParamEnvPMSI.SuspendLayout();
            this.SuspendLayout();
            // 
            // btClear1
            // 
            this.btClear1.BackColor = System.Drawing.Color.Transparent;
            this.btClear1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btClear1.Image = ((System.Drawing.Image)(resources.GetObject("btClear1.Image")));
            this.btClear1.Location = new System.Drawing.Point(533, 104);
            this.btClear1.Name = "btClear1";
            this.btClear1.Size = new System.Drawing.Size(24, 24);
            this.btClear1.TabIndex = 7;
            this.btClear1.UseVisualStyleBackColor = false;
            this.btClear1.Click += new System.EventHandler(this.btClear1_Click);
            // 
            // lbPathRsf
            // 
            this.lbPathRsf.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbPathRsf.Location = new System.Drawing.Point(39, 80);
            this.lbPathRsf.Name = "lbPathRsf";
            this.lbPathRsf.Size = new System.Drawing.Size(336, 23);
            this.lbPathRsf.TabIndex = 8;
            this.lbPathRsf.Text = "Fichier des prestations à traiter :";
            // 
            // ztPathRsf
            // 
            this.ztPathRsf.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ztPathRsf.Location = new System.Drawing.Point(38, 104);
            this.ztPathRsf.Name = "ztPathRsf";
            this.ztPathRsf.Size = new System.Drawing.Size(457, 24);
            this.ztPathRsf.TabIndex = 0;
            // 
            // btPathRsf
            // 
            this.btPathRsf.BackColor = System.Drawing.Color.Transparent;
            this.btPathRsf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btPathRsf.Image = ((System.Drawing.Image)(resources.GetObject("btPathRsf.Image")));
            this.btPathRsf.Location = new System.Drawing.Point(501, 104);
            this.btPathRsf.Name = "btPathRsf";
            this.btPathRsf.Size = new System.Drawing.Size(24, 23);
            this.btPathRsf.TabIndex = 1;
            this.btPathRsf.UseVisualStyleBackColor = false;
            this.btPathRsf.Click += new System.EventHandler(this.btPathRsf_Click);
            // 
            // btLanc
            // 
            this.btLanc.BackColor = System.Drawing.Color.Transparent;
            this.btLanc.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btLanc.Location = new System.Drawing.Point(25, 143);
            this.btLanc.Name = "btLanc";
            this.btLanc.Size = new System.Drawing.Size(104, 31);
            this.btLanc.TabIndex = 2;
            this.btLanc.Text = "Traiter";
            this.btLanc.UseVisualStyleBackColor = false;
            this.btLanc.Click += new System.EventHandler(this.btLanc_Click);
            // 
            // btExpPan
            // 
            this.btExpPan.BackColor = System.Drawing.Color.Transparent;
            this.btExpPan.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btExpPan.Location = new System.Drawing.Point(214, 177);
            this.btExpPan.Name = "btExpPan";
            this.btExpPan.Size = new System.Drawing.Size(173, 31);
            this.btExpPan.TabIndex = 4;
            this.btExpPan.Text = "Transmettre";
            this.btExpPan.UseVisualStyleBackColor = false;
            this.btExpPan.Click += new System.EventHandler(this.btExpPan_Click);
            // 
            // btAide
            // 
            this.btAide.BackColor = System.Drawing.Color.Transparent;
            this.btAide.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAide.Image = ((System.Drawing.Image)(resources.GetObject("btAide.Image")));
            this.btAide.Location = new System.Drawing.Point(351, 143);
            this.btAide.Name = "btAide";
            this.btAide.Size = new System.Drawing.Size(24, 24);
            this.btAide.TabIndex = 5;
            this.btAide.UseVisualStyleBackColor = false;
            this.btAide.Click += new System.EventHandler(this.btAide_Click);
            // 
            // btExp
            // 
            this.btExp.BackColor = System.Drawing.Color.Transparent;
            this.btExp.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btExp.Location = new System.Drawing.Point(269, 143);
            this.btExp.Name = "btExp";
            this.btExp.Size = new System.Drawing.Size(68, 31);
            this.btExp.TabIndex = 3;
            this.btExp.Text = "Copier";
            this.btExp.UseVisualStyleBackColor = false;
            this.btExp.Click += new System.EventHandler(this.btExp_Click);
            // 
            // btQuit
            // 
            this.btQuit.BackColor = System.Drawing.Color.Transparent;
            this.btQuit.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btQuit.Location = new System.Drawing.Point(501, 143);
            this.btQuit.Name = "btQuit";
            this.btQuit.Size = new System.Drawing.Size(73, 31);
            this.btQuit.TabIndex = 6;
            this.btQuit.Text = "Quitter";
            this.btQuit.UseVisualStyleBackColor = false;
            this.btQuit.Click += new System.EventHandler(this.btQuit_Click);
            // 
            // sbProgression
            // 
            this.sbProgression.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sbProgression.Location = new System.Drawing.Point(0, 214);
            this.sbProgression.Name = "sbProgression";
            this.sbProgression.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbEtap});
            this.sbProgression.ShowPanels = true;
            this.sbProgression.Size = new System.Drawing.Size(602, 22);
            this.sbProgression.TabIndex = 70;
            // 
            // sbEtap
            // 
            this.sbEtap.Name = "sbEtap";
            this.sbEtap.Width = 568;
            // 
            // cbAnnee
            // 
            this.cbAnnee.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbAnnee.Location = new System.Drawing.Point(404, 39);
            this.cbAnnee.Name = "cbAnnee";
            this.cbAnnee.Size = new System.Drawing.Size(63, 26);
            this.cbAnnee.TabIndex = 72;
            this.cbAnnee.SelectedIndexChanged += new System.EventHandler(this.cbAnnee_SelectedIndexChanged);
            // 
            // cbPeriode
            // 
            this.cbPeriode.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbPeriode.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbPeriode.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbPeriode.FormattingEnabled = true;
            this.cbPeriode.Location = new System.Drawing.Point(95, 39);
            this.cbPeriode.Name = "cbPeriode";
            this.cbPeriode.Size = new System.Drawing.Size(292, 25);
            this.cbPeriode.TabIndex = 71;
            this.cbPeriode.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbPeriode_DrawItem);
            this.cbPeriode.SelectedIndexChanged += new System.EventHandler(this.cbPeriode_SelectedIndexChanged);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.paramétrageToolStripMenuItem,
            this.toolStripMenuItem2});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(602, 24);
            this.menuStrip1.TabIndex = 73;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Checked = true;
            this.toolStripMenuItem1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fichierTestToolStripMenuItem,
            this.mniLogTtPrel,
            this.mniLogFact,
            this.mniFicCorresp});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(85, 20);
            this.toolStripMenuItem1.Text = "Résultats";
            // 
            // fichierTestToolStripMenuItem
            // 
            this.fichierTestToolStripMenuItem.Name = "fichierTestToolStripMenuItem";
            this.fichierTestToolStripMenuItem.Size = new System.Drawing.Size(295, 22);
            this.fichierTestToolStripMenuItem.Text = "Fichier de travail généré";
            this.fichierTestToolStripMenuItem.Click += new System.EventHandler(this.fichierTestToolStripMenuItem_Click);
            // 
            // mniLogTtPrel
            // 
            this.mniLogTtPrel.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.rapportSynthèseToolStripMenuItem,
            this.lignesEnErreurToolStripMenuItem});
            this.mniLogTtPrel.Name = "mniLogTtPrel";
            this.mniLogTtPrel.Size = new System.Drawing.Size(295, 22);
            this.mniLogTtPrel.Text = "Rapports de traitement des prestations";
            // 
            // rapportSynthèseToolStripMenuItem
            // 
            this.rapportSynthèseToolStripMenuItem.Name = "rapportSynthèseToolStripMenuItem";
            this.rapportSynthèseToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.rapportSynthèseToolStripMenuItem.Text = "Rapport de synthèse";
            this.rapportSynthèseToolStripMenuItem.Click += new System.EventHandler(this.rapportSynthèseToolStripMenuItem_Click);
            // 
            // lignesEnErreurToolStripMenuItem
            // 
            this.lignesEnErreurToolStripMenuItem.Name = "lignesEnErreurToolStripMenuItem";
            this.lignesEnErreurToolStripMenuItem.Size = new System.Drawing.Size(165, 22);
            this.lignesEnErreurToolStripMenuItem.Text = "Lignes en erreur";
            this.lignesEnErreurToolStripMenuItem.Click += new System.EventHandler(this.lignesEnErreurToolStripMenuItem_Click);
            // 
            // mniLogFact
            // 
            this.mniLogFact.Name = "mniLogFact";
            this.mniLogFact.Size = new System.Drawing.Size(295, 22);
            this.mniLogFact.Text = "Suivi de la facturation";
            this.mniLogFact.Click += new System.EventHandler(this.mniLogFact_Click);
            // 
            // mniFicCorresp
            // 
            this.mniFicCorresp.Name = "mniFicCorresp";
            this.mniFicCorresp.Size = new System.Drawing.Size(295, 22);
            this.mniFicCorresp.Text = "Fichier de correspondances";
            this.mniFicCorresp.Click += new System.EventHandler(this.mniFicCorresp_Click);
            // 
            // paramétrageToolStripMenuItem
            // 
            this.paramétrageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniParamDir,
            this.menuCoeff});
            this.paramétrageToolStripMenuItem.Name = "paramétrageToolStripMenuItem";
            this.paramétrageToolStripMenuItem.Size = new System.Drawing.Size(86, 20);
            this.paramétrageToolStripMenuItem.Text = "Paramétrage";
            // 
            // mniParamDir
            // 
            this.mniParamDir.Name = "mniParamDir";
            this.mniParamDir.Size = new System.Drawing.Size(228, 22);
            this.mniParamDir.Text = "Paramètres de l'application";
            this.mniParamDir.Click += new System.EventHandler(this.mniParamDir_Click);
            // 
            // menuCoeff
            // 
            this.menuCoeff.Name = "menuCoeff";
            this.menuCoeff.Size = new System.Drawing.Size(228, 22);
            this.menuCoeff.Text = "Coefficients";
            this.menuCoeff.Visible = false;
            this.menuCoeff.Click += new System.EventHandler(this.menuCoeff_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mniManuel,
            this.mniApropos});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(24, 20);
            this.toolStripMenuItem2.Text = "?";
            // 
            // mniManuel
            // 
            this.mniManuel.Name = "mniManuel";
            this.mniManuel.Size = new System.Drawing.Size(179, 22);
            this.mniManuel.Text = "Manuel utilisateur";
            this.mniManuel.Click += new System.EventHandler(this.mniManuel_Click);
            // 
            // mniApropos
            // 
            this.mniApropos.Name = "mniApropos";
            this.mniApropos.Size = new System.Drawing.Size(179, 22);
            this.mniApropos.Text = "À propos";
            this.mniApropos.Click += new System.EventHandler(this.mniApps_Click);
            // 
            // gbParamEnvPMSI
            // 
            this.gbParamEnvPMSI.Controls.Add(this.rbEnvirDEVEL);
            this.gbParamEnvPMSI.Controls.Add(this.rbEnvirVALID);
            this.gbParamEnvPMSI.Controls.Add(this.rbEnvirPROD);
            this.gbParamEnvPMSI.Location = new System.Drawing.Point(0, 177);
            this.gbParamEnvPMSI.Name = "gbParamEnvPMSI";
            this.gbParamEnvPMSI.Size = new System.Drawing.Size(198, 53);
            this.gbParamEnvPMSI.TabIndex = 82;
            this.gbParamEnvPMSI.TabStop = false;
            this.gbParamEnvPMSI.Text = "Environnement ePMSI";
            this.gbParamEnvPMSI.Visible = false;
            // 
            // rbEnvirDEVEL
            // 
            this.rbEnvirDEVEL.AutoSize = true;
            this.rbEnvirDEVEL.Location = new System.Drawing.Point(119, 26);
            this.rbEnvirDEVEL.Name = "rbEnvirDEVEL";
            this.rbEnvirDEVEL.Size = new System.Drawing.Size(60, 17);
            this.rbEnvirDEVEL.TabIndex = 2;
            this.rbEnvirDEVEL.TabStop = true;
            this.rbEnvirDEVEL.Text = "DEVEL";
            this.rbEnvirDEVEL.UseVisualStyleBackColor = true;
            this.rbEnvirDEVEL.CheckedChanged += new System.EventHandler(this.rbEnvirDEVEL_CheckedChanged);
            // 
            // rbEnvirVALID
            // 
            this.rbEnvirVALID.AutoSize = true;
            this.rbEnvirVALID.Location = new System.Drawing.Point(59, 26);
            this.rbEnvirVALID.Name = "rbEnvirVALID";
            this.rbEnvirVALID.Size = new System.Drawing.Size(56, 17);
            this.rbEnvirVALID.TabIndex = 1;
            this.rbEnvirVALID.TabStop = true;
            this.rbEnvirVALID.Text = "VALID";
            this.rbEnvirVALID.UseVisualStyleBackColor = true;
            this.rbEnvirVALID.CheckedChanged += new System.EventHandler(this.rbEnvirVALID_CheckedChanged);
            // 
            // rbEnvirPROD
            // 
            this.rbEnvirPROD.AutoSize = true;
            this.rbEnvirPROD.Location = new System.Drawing.Point(6, 26);
            this.rbEnvirPROD.Name = "rbEnvirPROD";
            this.rbEnvirPROD.Size = new System.Drawing.Size(56, 17);
            this.rbEnvirPROD.TabIndex = 0;
            this.rbEnvirPROD.TabStop = true;
            this.rbEnvirPROD.Text = "PROD";
            this.rbEnvirPROD.UseVisualStyleBackColor = true;
            this.rbEnvirPROD.CheckedChanged += new System.EventHandler(this.rbEnvirPROD_CheckedChanged);
            // 
            // ClassPp
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(602, 236);
            this.Controls.Add(this.gbParamEnvPMSI);
            this.Controls.Add(this.cbAnnee);
            this.Controls.Add(this.cbPeriode);
            this.Controls.Add(this.sbProgression);
            this.Controls.Add(this.btAide);
            this.Controls.Add(this.btExp);
            this.Controls.Add(this.btQuit);
            this.Controls.Add(this.btLanc);
            this.Controls.Add(this.btExpPan);
            this.Controls.Add(this.btClear1);
            this.Controls.Add(this.lbPathRsf);
            this.Controls.Add(this.ztPathRsf);
            this.Controls.Add(this.btPathRsf);
            this.Controls.Add(this.menuStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClassPp";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Closing += new System.ComponentModel.CancelEventHandler(this.ClassPp_Closing);
            this.Load += new System.EventHandler(this.ClassPp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.sbEtap)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gbParamEnvPMSI.ResumeLayout(false);
            this.gbParamEnvPMSI.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
