/*
 * Builds an "about" dialog that shows the running program's name and version, two read-only
 * signature strings supplied by the caller, and links that open pages of a web site. The
 * constructor fills the caption and labels from the entry assembly's metadata. The signature
 * properties are copied into their text boxes only when the form loads, so callers must set them
 * before showing the form. At load time the form also takes its icon and background colour from
 * its owner.
 */
using Quatevia.Outils.FinessManagement;
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

namespace configuration
{
    public class frmAPropos : Form
    {
        /// <summary>
        /// Backing field read only by the Load handler, so a value assigned after the form has
        /// loaded never reaches the text box.
        /// </summary>
        private string _signatureAppli;

        public string SignatureApplication
        {
            get { return _signatureAppli; }
            set { _signatureAppli = value; }
        }

        private string _signatureEPop;

        public string SignatureEPop
        {
            get { return _signatureEPop; }
            set { _signatureEPop = value; }
        }

        public frmAPropos()
        {
            

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // AssemblyProduct yields the entry assembly's simple name, so an entry assembly named
            // Foo gives the caption "A propos de Foo".
            this.Text = String.Format("A propos de {0}", AssemblyProduct);
            this.lblProductName.Text = AssemblyProduct;
            this.lblVersion.Text = String.Format("Version {0}", AssemblyVersion);
            
      }

      #region Accesseurs d'assembly

      public string AssemblyTitle
      {
         get
         {
            // Obtenez sur tous les attributs d'assembly pour le titre de l'assembly
            object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0) 
            {
               AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
               // An empty title falls through to the file-name fallback below rather than being
               // shown blank.
               if (titleAttribute.Title != "") 
               {
                  return titleAttribute.Title;
               }
            }
            // The fallback reads the executing assembly, not the entry one; a code base ending in
            // Foo.exe yields "Foo".
            return System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
         }
      }

      public string AssemblyVersion
      {
        get
        {
          return Assembly.GetEntryAssembly().GetName().Version.ToString();
        }
      }

      public string AssemblyDescription
      {
         get
         {
            // Obtenez sur tous les attributs d'assembly pour les descriptions de l'assembly
            object[] attributes = Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0) 
            {
               return "";
            }
            // Returns the first description attribute as is, which may itself be an empty string.
            return ((AssemblyDescriptionAttribute)attributes[0]).Description;
         }
      }

        public string AssemblyProduct
        {
            get
            {
                // Nom de l'assembly d'entrée
                return Assembly.GetEntryAssembly().GetName().Name;
            }
        }

      public string AssemblyCopyright
      {
         get
         {
            // Obtenez sur tous les attributs d'assembly pour les informations de copyright
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
				if (attributes.Length == 0)
				{
               return "";
				}
				return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
         }
      }

      public string AssemblyCompany
      {
         get
         {
            // Obtenez sur tous les attributs d'assemblée pour le nom de compagnie
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
				if (attributes.Length == 0) 
				{
               return "";
				}
				return ((AssemblyCompanyAttribute)attributes[0]).Company;
         }
      }
      #endregion

      #region Events


        private void lkbAgora_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start hands the site constant plus a relative path to the shell, which opens
            // it with the default handler for that address; the other two links differ only in the
            // path.
            System.Diagnostics.Process.Start(ConstFinessIO.QUATEVIA_WEB_SITE + "na/optimise/users/");
                    
        }

        private void lkbInfo_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(ConstFinessIO.QUATEVIA_WEB_SITE + "contacts/quatevia");
            
        }

        private void lkbNews_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start(ConstFinessIO.QUATEVIA_WEB_SITE + "produire_analyser_verifier/premiers_traitements/logiciel_aramis_sce");
            
        }

        private void APropos_Load(object sender, EventArgs e)
        {
            this.txtSignatureAppli.Text = _signatureAppli;
            this.txtEPop.Text = _signatureEPop;

            // Owner is dereferenced here, so the form must be shown with an owner, for example
            // through ShowDialog(owner).
            this.Icon = this.Owner.Icon;
            this.BackColor = this.Owner.BackColor;
        }

      #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel;
        private PictureBox logoPictureBox;
        private LinkLabel lkbNews;
        private Label lblProductName;
        private Label lblVersion;
        private GroupBox grbInfo;
        private LinkLabel lkbInfo;
        private Label lblInfo;
        private Button okButton;
        private GroupBox grbAgora;
        private Label lblAgora1;
        private LinkLabel lkbAgora;
        private Label lblAgora2;
        private Label lblSignatureAramis;
        private Label lblSignatureEPop;
        private TextBox txtSignatureAppli;
        private TextBox txtEPop;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a two-column, eight-row table: the logo spans the first five rows of the left
        /// column, the right column stacks name, version, forum box, news link, contact box and OK
        /// button, and the last two rows pair each signature label with its read-only box. The OK
        /// button is the AcceptButton and returns DialogResult.Cancel, so Enter or a click closes
        /// the dialog when shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel = new TableLayoutPanel();
            this.logoPictureBox = new PictureBox();
            this.lblProductName = new Label();
            this.lblVersion = new Label();
            this.okButton = new Button();
            this.grbAgora = new GroupBox();
            this.lblAgora1 = new Label();
            this.lkbAgora = new LinkLabel();
            this.lblAgora2 = new Label();
            this.txtSignatureAppli = new TextBox();
            this.lblSignatureAramis = new Label();
            this.grbInfo = new GroupBox();
            this.lkbInfo = new LinkLabel();
            this.lblInfo = new Label();
            this.lblSignatureEPop = new Label();
            this.txtEPop = new TextBox();
            this.lkbNews = new LinkLabel();
            this.tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).BeginInit();
            this.grbAgora.SuspendLayout();
            this.grbInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 2;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 291F));
            this.tableLayoutPanel.Controls.Add(this.logoPictureBox, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.lblProductName, 1, 0);
            this.tableLayoutPanel.Controls.Add(this.lblVersion, 1, 1);
            this.tableLayoutPanel.Controls.Add(this.okButton, 1, 5);
            this.tableLayoutPanel.Controls.Add(this.grbAgora, 1, 2);
            this.tableLayoutPanel.Controls.Add(this.txtSignatureAppli, 1, 6);
            this.tableLayoutPanel.Controls.Add(this.lblSignatureAramis, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.grbInfo, 1, 4);
            this.tableLayoutPanel.Controls.Add(this.lblSignatureEPop, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.txtEPop, 1, 7);
            this.tableLayoutPanel.Controls.Add(this.lkbNews, 1, 3);
            this.tableLayoutPanel.Dock = DockStyle.Fill;
            this.tableLayoutPanel.Location = new Point(9, 9);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 8;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 9.925065F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 10.2459F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 123F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 35.82888F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 44.38503F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 39F));
            this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new Size(427, 417);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // logoPictureBox
            // 
            this.logoPictureBox.Dock = DockStyle.Fill;
            this.logoPictureBox.Image = global::preface_ssr.Properties.Resources.Logo_QUATEVIA;
            this.logoPictureBox.Location = new Point(3, 3);
            this.logoPictureBox.Name = "logoPictureBox";
            this.tableLayoutPanel.SetRowSpan(this.logoPictureBox, 5);
            this.logoPictureBox.Size = new Size(130, 310);
            this.logoPictureBox.TabIndex = 12;
            this.logoPictureBox.TabStop = false;
            // 
            // lblProductName
            // 
            this.lblProductName.Dock = DockStyle.Fill;
            this.lblProductName.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblProductName.Location = new Point(142, 0);
            this.lblProductName.Margin = new Padding(6, 0, 3, 0);
            this.lblProductName.MaximumSize = new Size(0, 17);
            this.lblProductName.Name = "lblProductName";
            this.lblProductName.Size = new Size(282, 17);
            this.lblProductName.TabIndex = 19;
            this.lblProductName.Text = "Product Name";
            this.lblProductName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblVersion
            // 
            this.lblVersion.Dock = DockStyle.Fill;
            this.lblVersion.Location = new Point(142, 19);
            this.lblVersion.Margin = new Padding(6, 0, 3, 0);
            this.lblVersion.MaximumSize = new Size(0, 17);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new Size(282, 17);
            this.lblVersion.TabIndex = 0;
            this.lblVersion.Text = "Version";
            this.lblVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.okButton.DialogResult = DialogResult.Cancel;
            this.okButton.Location = new Point(349, 319);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 24;
            this.okButton.Text = "&OK";
            // 
            // grbAgora
            // 
            this.grbAgora.Controls.Add(this.lblAgora1);
            this.grbAgora.Controls.Add(this.lkbAgora);
            this.grbAgora.Controls.Add(this.lblAgora2);
            this.grbAgora.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.grbAgora.Location = new Point(139, 41);
            this.grbAgora.Name = "grbAgora";
            this.grbAgora.Size = new Size(285, 117);
            this.grbAgora.TabIndex = 30;
            this.grbAgora.TabStop = false;
            // 
            // lblAgora1
            // 
            this.lblAgora1.Location = new Point(6, 16);
            this.lblAgora1.Name = "lblAgora1";
            this.lblAgora1.Size = new Size(240, 38);
            this.lblAgora1.TabIndex = 25;
            this.lblAgora1.Text = "Pour toute question, consultez le forum des utilisateurs :";
            // 
            // lkbAgora
            // 
            this.lkbAgora.AutoSize = true;
            this.lkbAgora.Location = new Point(6, 54);
            this.lkbAgora.Name = "lkbAgora";
            this.lkbAgora.Size = new Size(203, 16);
            this.lkbAgora.TabIndex = 26;
            this.lkbAgora.TabStop = true;
            this.lkbAgora.Text = "Forum des utilisateurs";
            this.lkbAgora.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkbAgora_LinkClicked);
            // 
            // lblAgora2
            // 
            this.lblAgora2.Location = new Point(6, 77);
            this.lblAgora2.Name = "lblAgora2";
            this.lblAgora2.Size = new Size(275, 37);
            this.lblAgora2.TabIndex = 27;
            this.lblAgora2.Text = "Les questions et réponses y sont partagées entre utilisateurs.";
            // 
            // txtSignatureAppli
            // 
            this.txtSignatureAppli.Anchor = AnchorStyles.Left;
            this.txtSignatureAppli.Location = new Point(139, 350);
            this.txtSignatureAppli.Name = "txtSignatureAppli";
            this.txtSignatureAppli.ReadOnly = true;
            this.txtSignatureAppli.Size = new Size(285, 20);
            this.txtSignatureAppli.TabIndex = 33;
            // 
            // lblSignatureAramis
            // 
            this.lblSignatureAramis.Anchor = AnchorStyles.Left;
            this.lblSignatureAramis.AutoSize = true;
            this.lblSignatureAramis.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSignatureAramis.Location = new Point(3, 354);
            this.lblSignatureAramis.Name = "lblSignatureAramis";
            this.lblSignatureAramis.Size = new Size(90, 13);
            this.lblSignatureAramis.TabIndex = 31;
            this.lblSignatureAramis.Text = "Signature Aramis :";
            // 
            // grbInfo
            // 
            this.grbInfo.Controls.Add(this.lkbInfo);
            this.grbInfo.Controls.Add(this.lblInfo);
            this.grbInfo.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.grbInfo.Location = new Point(139, 233);
            this.grbInfo.Name = "grbInfo";
            this.grbInfo.Size = new Size(285, 75);
            this.grbInfo.TabIndex = 28;
            this.grbInfo.TabStop = false;
            this.grbInfo.Text = "Contact";
            // 
            // lkbInfo
            // 
            this.lkbInfo.AutoSize = true;
            this.lkbInfo.Location = new Point(6, 54);
            this.lkbInfo.Name = "lkbInfo";
            this.lkbInfo.Size = new Size(72, 16);
            this.lkbInfo.TabIndex = 1;
            this.lkbInfo.TabStop = true;
            this.lkbInfo.Text = "Nous écrire";
            this.lkbInfo.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkbInfo_LinkClicked);
            // 
            // lblInfo
            // 
            this.lblInfo.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblInfo.Location = new Point(6, 16);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(264, 38);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Pour tout renseignement, utilisez la page de contact :";
            // 
            // lblSignatureEPop
            // 
            this.lblSignatureEPop.Anchor = AnchorStyles.Left;
            this.lblSignatureEPop.AutoSize = true;
            this.lblSignatureEPop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblSignatureEPop.Location = new Point(3, 390);
            this.lblSignatureEPop.Name = "lblSignatureEPop";
            this.lblSignatureEPop.Size = new Size(86, 13);
            this.lblSignatureEPop.TabIndex = 32;
            this.lblSignatureEPop.Text = "Signature ePop :";
            // 
            // txtEPop
            // 
            this.txtEPop.Anchor = AnchorStyles.Left;
            this.txtEPop.Location = new Point(139, 386);
            this.txtEPop.Name = "txtEPop";
            this.txtEPop.ReadOnly = true;
            this.txtEPop.Size = new Size(285, 20);
            this.txtEPop.TabIndex = 34;
            // 
            // lkbNews
            // 
            this.lkbNews.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lkbNews.Location = new Point(139, 161);
            this.lkbNews.Name = "lkbNews";
            this.lkbNews.Size = new Size(285, 23);
            this.lkbNews.TabIndex = 29;
            this.lkbNews.TabStop = true;
            this.lkbNews.Text = "Actualités du logiciel";
            this.lkbNews.TextAlign = ContentAlignment.BottomLeft;
            this.lkbNews.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lkbNews_LinkClicked);
            // 
            // frmAPropos
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(445, 435);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAPropos";
            this.Padding = new Padding(9);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "A propos";
            this.Load += new EventHandler(this.APropos_Load);
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPictureBox)).EndInit();
            this.grbAgora.ResumeLayout(false);
            this.grbAgora.PerformLayout();
            this.grbInfo.ResumeLayout(false);
            this.grbInfo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
   }
}
