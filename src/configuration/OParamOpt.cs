/*
 * Dialog that edits the work and backup folders of an OConfig, plus a flag, kept in user settings,
 * for showing this dialog at start-up. Config must be assigned before the form is shown, since
 * Load and OK read it. Each folder box takes typed text or a choice from the shared folder
 * browser. OK writes back only the folders that changed, then the flag. If a folder assignment
 * throws commun.OException, its message is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace configuration
{
    /// <summary>
    /// Paramètres de l'application : dossier de travail, dossier de sauvegarde et affichage
    /// de ces paramètres au démarrage.
    /// </summary>
    public class OParamOpt : Form
    {
        private OConfig _config;

        public OConfig Config
        {
            get { return _config; }
            set { _config = value; }
        }

        public OParamOpt()
        {
            InitializeComponent();
        }

        #region Events

        private void OParamOpt_Load(object sender, EventArgs e)
        {
            // Owner must be set, or this line throws a NullReferenceException.
            this.Icon = this.Owner.Icon;
            this.BackColor = this.Owner.BackColor;

            this.ztDirApp.Text = _config.sDirApp;
            this.ztDirSauv.Text = _config.sDirSauv;
            this.cbAffichParam.Checked = preface_ssr.Properties.Settings.Default.AffichParam;
        }

        private void btDirApp_Click(object sender, EventArgs e)
        {
            ChoixDossier(this.ztDirApp);
        }

        private void btDirSauv_Click(object sender, EventArgs e)
        {
            ChoixDossier(this.ztDirSauv);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Les accesseurs vérifient les droits sur le dossier et l'enregistrent
                if (this.ztDirApp.Text != _config.sDirApp)
                    _config.sDirApp = this.ztDirApp.Text;
                // If this assignment throws, the sDirApp change above has already been applied and
                // the flag is not saved.
                if (this.ztDirSauv.Text != _config.sDirSauv)
                    _config.sDirSauv = this.ztDirSauv.Text;

                preface_ssr.Properties.Settings.Default.AffichParam = this.cbAffichParam.Checked;
                preface_ssr.Properties.Settings.Default.Save();

                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (commun.OException err)
            {
                // The dialog stays open so the user can correct the folder or cancel.
                MessageBox.Show(err.Message, "Attention", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Opens the browser on the box's current path and writes the chosen folder back only on
        /// OK, so cancelling keeps the box's text.
        /// </summary>
        private void ChoixDossier(TextBox ztDossier)
        {
            this.fbdDossier.SelectedPath = ztDossier.Text;
            if (this.fbdDossier.ShowDialog(this) == DialogResult.OK)
                ztDossier.Text = this.fbdDossier.SelectedPath;
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lbDirApp;
        private TextBox ztDirApp;
        private Button btDirApp;
        private Label lbDirSauv;
        private TextBox ztDirSauv;
        private Button btDirSauv;
        private CheckBox cbAffichParam;
        private Button btOK;
        private Button btAnnuler;
        private FolderBrowserDialog fbdDossier;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbDirApp = new Label();
            this.ztDirApp = new TextBox();
            this.btDirApp = new Button();
            this.lbDirSauv = new Label();
            this.ztDirSauv = new TextBox();
            this.btDirSauv = new Button();
            this.cbAffichParam = new CheckBox();
            this.btOK = new Button();
            this.btAnnuler = new Button();
            this.fbdDossier = new FolderBrowserDialog();
            this.SuspendLayout();
            // 
            // lbDirApp
            // 
            this.lbDirApp.AutoSize = true;
            this.lbDirApp.Location = new Point(12, 15);
            this.lbDirApp.Name = "lbDirApp";
            this.lbDirApp.TabIndex = 0;
            this.lbDirApp.Text = "Dossier de travail :";
            // 
            // ztDirApp
            // 
            this.ztDirApp.Location = new Point(15, 34);
            this.ztDirApp.Name = "ztDirApp";
            this.ztDirApp.Size = new Size(400, 20);
            this.ztDirApp.TabIndex = 1;
            // 
            // btDirApp
            // 
            this.btDirApp.Location = new Point(421, 32);
            this.btDirApp.Name = "btDirApp";
            this.btDirApp.Size = new Size(30, 23);
            this.btDirApp.TabIndex = 2;
            this.btDirApp.Text = "...";
            this.btDirApp.UseVisualStyleBackColor = true;
            this.btDirApp.Click += new EventHandler(this.btDirApp_Click);
            // 
            // lbDirSauv
            // 
            this.lbDirSauv.AutoSize = true;
            this.lbDirSauv.Location = new Point(12, 65);
            this.lbDirSauv.Name = "lbDirSauv";
            this.lbDirSauv.TabIndex = 3;
            this.lbDirSauv.Text = "Dossier de sauvegarde :";
            // 
            // ztDirSauv
            // 
            this.ztDirSauv.Location = new Point(15, 84);
            this.ztDirSauv.Name = "ztDirSauv";
            this.ztDirSauv.Size = new Size(400, 20);
            this.ztDirSauv.TabIndex = 4;
            // 
            // btDirSauv
            // 
            this.btDirSauv.Location = new Point(421, 82);
            this.btDirSauv.Name = "btDirSauv";
            this.btDirSauv.Size = new Size(30, 23);
            this.btDirSauv.TabIndex = 5;
            this.btDirSauv.Text = "...";
            this.btDirSauv.UseVisualStyleBackColor = true;
            this.btDirSauv.Click += new EventHandler(this.btDirSauv_Click);
            // 
            // cbAffichParam
            // 
            this.cbAffichParam.AutoSize = true;
            this.cbAffichParam.Location = new Point(15, 120);
            this.cbAffichParam.Name = "cbAffichParam";
            this.cbAffichParam.TabIndex = 6;
            this.cbAffichParam.Text = "Afficher ces paramètres au démarrage";
            this.cbAffichParam.UseVisualStyleBackColor = true;
            // 
            // btOK
            // 
            this.btOK.Location = new Point(295, 150);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(75, 25);
            this.btOK.TabIndex = 7;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            // 
            // btAnnuler
            // 
            this.btAnnuler.DialogResult = DialogResult.Cancel;
            this.btAnnuler.Location = new Point(376, 150);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new Size(75, 25);
            this.btAnnuler.TabIndex = 8;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            // 
            // fbdDossier
            // 
            this.fbdDossier.Description = "Sélection du dossier";
            // 
            // OParamOpt
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btAnnuler;
            this.ClientSize = new Size(466, 187);
            this.Controls.Add(this.lbDirApp);
            this.Controls.Add(this.ztDirApp);
            this.Controls.Add(this.btDirApp);
            this.Controls.Add(this.lbDirSauv);
            this.Controls.Add(this.ztDirSauv);
            this.Controls.Add(this.btDirSauv);
            this.Controls.Add(this.cbAffichParam);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btAnnuler);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OParamOpt";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Paramètres de l'application";
            this.Load += new EventHandler(this.OParamOpt_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
