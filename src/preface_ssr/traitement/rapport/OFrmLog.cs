/*
 * Shows a report in a maximized window, with an embedded browser under a toolbar for printing,
 * saving and moving back and forward through the browser's history. The caller creates the form
 * with a title, shows it with an owner whose icon it copies on load, and passes ViewLog a path or
 * address. Each button calls the browser's own dialog or navigation and turns any exception into
 * an information message.
 */
using System;
using System.Windows.Forms;

namespace preface_ssr.traitement.rapport
      {
      public class OFrmLog : Form
            {
            private System.ComponentModel.IContainer components;
            private System.Windows.Forms.WebBrowser webViewLog;
            private System.Windows.Forms.ToolStrip toolStrip1;
            private System.Windows.Forms.ToolStripButton btPrint;
            private System.Windows.Forms.ToolStripButton btSave;
            private System.Windows.Forms.ToolStripButton btPagePrec;
            private System.Windows.Forms.ToolStripButton btPageSuiv;

            public OFrmLog(string sLibLog2View)
                  {
                  InitializeComponent();
                  // Set after InitializeComponent, which would otherwise replace the title with
                  // its default text.
                  this.Text = sLibLog2View;
                  }

            private void OFrmLog_Load(object sender, EventArgs e)
                  {
                  // Owner is read directly, so the form must be shown with an owner, for example
                  // through Show(owner) or ShowDialog(owner); without one this handler throws.
                  this.Icon = this.Owner.Icon;
                  }

            public void ViewLog(string sLog2View)
                  {
                  string StrErr = String.Empty;
                  try
                        {
                        // A blank or whitespace-only path is not returned from here: the Uri
                        // constructor below still runs and throws, so the message stored now is
                        // the one the catch shows. A null path throws from Trim instead, which
                        // leaves StrErr empty, so the general message appears.
                        if (sLog2View.Trim() == String.Empty)
                              {
                              StrErr = Resources.StringTable.GetString(11912);
                              }
                        // An absolute local path such as C:\report.html becomes a file URI; a
                        // relative path makes the constructor throw, and that is caught below.
                        this.webViewLog.Url = new Uri(sLog2View);
                        this.webViewLog.Show();
                        }
                  catch
                        {
                        // No exception leaves ViewLog: every failure becomes an information box
                        // and the method returns normally.
                        if (StrErr == String.Empty)
                              {
                              System.Windows.Forms.MessageBox.Show(Resources.StringTable.GetString(16450), Resources.StringTable.GetString(11124), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                              }
                        else
                              {
                              System.Windows.Forms.MessageBox.Show(StrErr, Resources.StringTable.GetString(11124), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                              }
                        }
                  }

            private void btPrint_Click(object sender, EventArgs e)
                  {
                  try
                        {
                        // Opens the browser's own print dialog for the page that is loaded at the
                        // time.
                        this.webViewLog.ShowPrintDialog();
                        }
                  catch
                        {
                        System.Windows.Forms.MessageBox.Show(Resources.StringTable.GetString(16534), Resources.StringTable.GetString(11124), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                  }

            private void btSave_Click(object sender, EventArgs e)
                  {
                  try
                        {
                        this.webViewLog.ShowSaveAsDialog();
                        }
                  catch
                        {
                        System.Windows.Forms.MessageBox.Show(Resources.StringTable.GetString(16596), Resources.StringTable.GetString(11124), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                  }

            private void btPagePrec_Click(object sender, EventArgs e)
                  {
                  try
                        {
                        // Moves through the browser's navigation history, which grows as the user
                        // follows links inside the loaded report; the forward handler below
                        // mirrors this one.
                        this.webViewLog.GoBack();
                        }
                  catch
                        {
                        System.Windows.Forms.MessageBox.Show(Resources.StringTable.GetString(16596), Resources.StringTable.GetString(11124), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                  }

            private void btPageSuiv_Click(object sender, EventArgs e)
                  {
                  try
                        {
                        this.webViewLog.GoForward();
                        }
                  catch
                        {
                        System.Windows.Forms.MessageBox.Show(Resources.StringTable.GetString(16596), Resources.StringTable.GetString(11124), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        }
                  }

            protected override void Dispose(bool disposing)
                  {
                  // InitializeComponent never assigns components, so it stays null and only the
                  // base disposal does real work; that disposal also disposes child controls such
                  // as the browser.
                  if (disposing && (components != null))
                        {
                        components.Dispose();
                        }
                  base.Dispose(disposing);
                  }

            /// <summary>
            /// Lays out a 25-pixel toolbar at the top and the browser from y=28, anchored on all
            /// four sides so it grows with the window, which opens maximized and centered on its
            /// parent. Buttons show only images, and their Text serves as the tooltip.
            /// </summary>
            private void InitializeComponent()
                  {
                  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OFrmLog));
                  this.webViewLog = new System.Windows.Forms.WebBrowser();
                  this.toolStrip1 = new System.Windows.Forms.ToolStrip();
                  this.btPrint = new System.Windows.Forms.ToolStripButton();
                  this.btSave = new System.Windows.Forms.ToolStripButton();
                  this.btPagePrec = new System.Windows.Forms.ToolStripButton();
                  this.btPageSuiv = new System.Windows.Forms.ToolStripButton();
                  this.toolStrip1.SuspendLayout();
                  this.SuspendLayout();
                  // 
                  // webViewLog
                  // 
                  this.webViewLog.AllowWebBrowserDrop = false;
                  this.webViewLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                              | System.Windows.Forms.AnchorStyles.Left)
                              | System.Windows.Forms.AnchorStyles.Right)));
                  this.webViewLog.Location = new System.Drawing.Point(0, 28);
                  this.webViewLog.MinimumSize = new System.Drawing.Size(20, 20);
                  this.webViewLog.Name = "webViewLog";
                  this.webViewLog.Size = new System.Drawing.Size(738, 334);
                  this.webViewLog.TabIndex = 0;
                  // 
                  // toolStrip1
                  // 
                  this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btPrint,
            this.btSave,
            this.btPagePrec,
            this.btPageSuiv});
                  this.toolStrip1.Location = new System.Drawing.Point(0, 0);
                  this.toolStrip1.Name = "toolStrip1";
                  this.toolStrip1.Size = new System.Drawing.Size(738, 25);
                  this.toolStrip1.TabIndex = 1;
                  this.toolStrip1.Text = "toolStrip1";
                  // 
                  // btPrint
                  // 
                  this.btPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                  this.btPrint.Image = ((System.Drawing.Image)(resources.GetObject("btPrint.Image")));
                  this.btPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
                  this.btPrint.Name = "btPrint";
                  this.btPrint.Size = new System.Drawing.Size(23, 22);
                  this.btPrint.Text = "Impression";
                  this.btPrint.Click += new System.EventHandler(this.btPrint_Click);
                  // 
                  // btSave
                  // 
                  this.btSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                  this.btSave.Image = ((System.Drawing.Image)(resources.GetObject("btSave.Image")));
                  this.btSave.ImageTransparentColor = System.Drawing.Color.Magenta;
                  this.btSave.Name = "btSave";
                  this.btSave.Size = new System.Drawing.Size(23, 22);
                  this.btSave.Text = "Sauvegarde";
                  this.btSave.Click += new System.EventHandler(this.btSave_Click);
                  // 
                  // btPagePrec
                  // 
                  this.btPagePrec.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                  this.btPagePrec.Image = ((System.Drawing.Image)(resources.GetObject("btPagePrec.Image")));
                  this.btPagePrec.ImageTransparentColor = System.Drawing.Color.Magenta;
                  this.btPagePrec.Name = "btPagePrec";
                  this.btPagePrec.Size = new System.Drawing.Size(23, 22);
                  this.btPagePrec.Text = "Page précédente";
                  this.btPagePrec.Click += new System.EventHandler(this.btPagePrec_Click);
                  // 
                  // btPageSuiv
                  // 
                  this.btPageSuiv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
                  this.btPageSuiv.Image = ((System.Drawing.Image)(resources.GetObject("btPageSuiv.Image")));
                  this.btPageSuiv.ImageTransparentColor = System.Drawing.Color.Magenta;
                  this.btPageSuiv.Name = "btPageSuiv";
                  this.btPageSuiv.Size = new System.Drawing.Size(23, 22);
                  this.btPageSuiv.Text = "Page suivante";
                  this.btPageSuiv.Click += new System.EventHandler(this.btPageSuiv_Click);
                  // 
                  // frmLog
                  // 
                  this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
                  this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                  this.ClientSize = new System.Drawing.Size(738, 361);
                  this.Controls.Add(this.toolStrip1);
                  this.Controls.Add(this.webViewLog);
                  this.Name = "frmLog";
                  this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                  this.Text = "frmLog";
                  this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                  this.Load += new System.EventHandler(this.OFrmLog_Load);
                  this.toolStrip1.ResumeLayout(false);
                  this.toolStrip1.PerformLayout();
                  this.ResumeLayout(false);
                  this.PerformLayout();
                  }
            }
      }
