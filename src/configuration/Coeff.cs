/*
 * Dialog that edits four coefficients kept as text in the application's user settings: geographic
 * and transport values, each in a general and a March version. Load copies the settings into the
 * text boxes. OK writes all four back, saves them and closes with OK. Annuler is the CancelButton:
 * it closes with Cancel and leaves the settings untouched. Each value is stored exactly as typed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace configuration
{
    /// <summary>
    /// Coefficients géographiques et de transport.
    /// </summary>
    public class Coeff : Form
    {
        public Coeff()
        {
            InitializeComponent();
        }

        #region Events

        private void Coeff_Load(object sender, EventArgs e)
        {
            // Owner must be set, by showing the form with an owner, or this line throws a
            // NullReferenceException.
            this.Icon = this.Owner.Icon;
            this.BackColor = this.Owner.BackColor;

            this.ztCoeffGeo.Text = preface_ssr.Properties.Settings.Default.CoeffGeo;
            this.ztCoeffTrans.Text = preface_ssr.Properties.Settings.Default.CoeffTrans;
            this.ztCoeffGeoMars.Text = preface_ssr.Properties.Settings.Default.CoeffGeoMars;
            this.ztCoeffTransMars.Text = preface_ssr.Properties.Settings.Default.CoeffTransMars;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            preface_ssr.Properties.Settings.Default.CoeffGeo = this.ztCoeffGeo.Text;
            preface_ssr.Properties.Settings.Default.CoeffTrans = this.ztCoeffTrans.Text;
            preface_ssr.Properties.Settings.Default.CoeffGeoMars = this.ztCoeffGeoMars.Text;
            preface_ssr.Properties.Settings.Default.CoeffTransMars = this.ztCoeffTransMars.Text;
            // Save writes the user settings to disk, so the values persist past this session.
            preface_ssr.Properties.Settings.Default.Save();

            // The caller can test for OK to know the four values were saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        #endregion

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lbCoeffGeo;
        private TextBox ztCoeffGeo;
        private Label lbCoeffTrans;
        private TextBox ztCoeffTrans;
        private Label lbCoeffGeoMars;
        private TextBox ztCoeffGeoMars;
        private Label lbCoeffTransMars;
        private TextBox ztCoeffTransMars;
        private Button btOK;
        private Button btAnnuler;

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
            this.lbCoeffGeo = new Label();
            this.ztCoeffGeo = new TextBox();
            this.lbCoeffTrans = new Label();
            this.ztCoeffTrans = new TextBox();
            this.lbCoeffGeoMars = new Label();
            this.ztCoeffGeoMars = new TextBox();
            this.lbCoeffTransMars = new Label();
            this.ztCoeffTransMars = new TextBox();
            this.btOK = new Button();
            this.btAnnuler = new Button();
            this.SuspendLayout();
            // 
            // lbCoeffGeo
            // 
            this.lbCoeffGeo.AutoSize = true;
            this.lbCoeffGeo.Location = new Point(12, 15);
            this.lbCoeffGeo.Name = "lbCoeffGeo";
            this.lbCoeffGeo.TabIndex = 0;
            this.lbCoeffGeo.Text = "Coefficient géographique :";
            // 
            // ztCoeffGeo
            // 
            this.ztCoeffGeo.Location = new Point(200, 12);
            this.ztCoeffGeo.Name = "ztCoeffGeo";
            this.ztCoeffGeo.Size = new Size(100, 20);
            this.ztCoeffGeo.TabIndex = 1;
            // 
            // lbCoeffTrans
            // 
            this.lbCoeffTrans.AutoSize = true;
            this.lbCoeffTrans.Location = new Point(12, 45);
            this.lbCoeffTrans.Name = "lbCoeffTrans";
            this.lbCoeffTrans.TabIndex = 2;
            this.lbCoeffTrans.Text = "Coefficient de transport :";
            // 
            // ztCoeffTrans
            // 
            this.ztCoeffTrans.Location = new Point(200, 42);
            this.ztCoeffTrans.Name = "ztCoeffTrans";
            this.ztCoeffTrans.Size = new Size(100, 20);
            this.ztCoeffTrans.TabIndex = 3;
            // 
            // lbCoeffGeoMars
            // 
            this.lbCoeffGeoMars.AutoSize = true;
            this.lbCoeffGeoMars.Location = new Point(12, 75);
            this.lbCoeffGeoMars.Name = "lbCoeffGeoMars";
            this.lbCoeffGeoMars.TabIndex = 4;
            this.lbCoeffGeoMars.Text = "Coefficient géographique (mars) :";
            // 
            // ztCoeffGeoMars
            // 
            this.ztCoeffGeoMars.Location = new Point(200, 72);
            this.ztCoeffGeoMars.Name = "ztCoeffGeoMars";
            this.ztCoeffGeoMars.Size = new Size(100, 20);
            this.ztCoeffGeoMars.TabIndex = 5;
            // 
            // lbCoeffTransMars
            // 
            this.lbCoeffTransMars.AutoSize = true;
            this.lbCoeffTransMars.Location = new Point(12, 105);
            this.lbCoeffTransMars.Name = "lbCoeffTransMars";
            this.lbCoeffTransMars.TabIndex = 6;
            this.lbCoeffTransMars.Text = "Coefficient de transport (mars) :";
            // 
            // ztCoeffTransMars
            // 
            this.ztCoeffTransMars.Location = new Point(200, 102);
            this.ztCoeffTransMars.Name = "ztCoeffTransMars";
            this.ztCoeffTransMars.Size = new Size(100, 20);
            this.ztCoeffTransMars.TabIndex = 7;
            // 
            // btOK
            // 
            this.btOK.Location = new Point(144, 140);
            this.btOK.Name = "btOK";
            this.btOK.Size = new Size(75, 25);
            this.btOK.TabIndex = 8;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new EventHandler(this.btOK_Click);
            // 
            // btAnnuler
            // 
            this.btAnnuler.DialogResult = DialogResult.Cancel;
            this.btAnnuler.Location = new Point(225, 140);
            this.btAnnuler.Name = "btAnnuler";
            this.btAnnuler.Size = new Size(75, 25);
            this.btAnnuler.TabIndex = 9;
            this.btAnnuler.Text = "Annuler";
            this.btAnnuler.UseVisualStyleBackColor = true;
            // 
            // Coeff
            // 
            this.AcceptButton = this.btOK;
            this.CancelButton = this.btAnnuler;
            this.ClientSize = new Size(316, 177);
            this.Controls.Add(this.lbCoeffGeo);
            this.Controls.Add(this.ztCoeffGeo);
            this.Controls.Add(this.lbCoeffTrans);
            this.Controls.Add(this.ztCoeffTrans);
            this.Controls.Add(this.lbCoeffGeoMars);
            this.Controls.Add(this.ztCoeffGeoMars);
            this.Controls.Add(this.lbCoeffTransMars);
            this.Controls.Add(this.ztCoeffTransMars);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btAnnuler);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Coeff";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Coefficients";
            this.Load += new EventHandler(this.Coeff_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
