/*
 * Displays an announcement's HTML in a browser control that fills the form. Below it sits a row
 * with the signer label and the sign and cancel buttons, and beneath that a stretched image strip.
 * A caller constructs the form, calls Initialize with the HTML, certificate and application, then
 * shows it; the pressed button becomes the DialogResult.
 */
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Bravinex.eHealthPlatform.IK.DigSig
{
    /// <summary>
    /// Shows an announcement that must be signed and the certificate that will sign it. OK means
    /// the user agrees to sign, Cancel that the user refuses.
    /// </summary>
    [ComVisible(false)]
    public class SignatureForm : Form
    {
        #region Private components ===========================================

        private System.Windows.Forms.Panel viewPanel;
        private System.Windows.Forms.Panel commandPanel;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel buttonsPanel;
        private System.Windows.Forms.Label labelSigner;
        private System.Windows.Forms.Button buttonSign;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.WebBrowser webBrowser;

        #endregion Private components ========================================

        public SignatureForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the announcement's HTML and names who signs it and for which application.
        /// </summary>
        public void Initialize(string document, X509Certificate2 signingCertificate, Model.Application application)
        {
            webBrowser.DocumentText = document;
            // With no certificate the signer name is left empty, but the application is still
            // shown.
            labelSigner.Text = "Podpisnik: " + (signingCertificate != null ? signingCertificate.GetNameInfo(X509NameType.SimpleName, false) : "") +
                               "   (" + application + ")";
        }

        /// <summary>
        /// Both buttons carry a DialogResult, so a click closes a modal form with OK or Cancel.
        /// AcceptButton maps Enter to signing, CancelButton maps Escape to cancelling, and TopMost
        /// keeps the form above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            this.viewPanel = new System.Windows.Forms.Panel();
            this.commandPanel = new System.Windows.Forms.Panel();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.buttonsPanel = new System.Windows.Forms.Panel();
            this.labelSigner = new System.Windows.Forms.Label();
            this.buttonSign = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.viewPanel.SuspendLayout();
            this.commandPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewPanel
            // 
            this.viewPanel.Controls.Add(this.webBrowser);
            this.viewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.viewPanel.Location = new System.Drawing.Point(0, 0);
            this.viewPanel.Name = "viewPanel";
            this.viewPanel.Size = new System.Drawing.Size(695, 370);
            this.viewPanel.TabIndex = 0;
            // 
            // commandPanel
            // 
            this.commandPanel.Controls.Add(this.pictureBox1);
            this.commandPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.commandPanel.Location = new System.Drawing.Point(0, 408);
            this.commandPanel.Name = "commandPanel";
            this.commandPanel.Size = new System.Drawing.Size(695, 65);
            this.commandPanel.TabIndex = 0;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Bravinex.eHealthPlatform.IK.Properties.Resources.MZlogo;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(693, 65);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.Controls.Add(this.labelSigner);
            this.buttonsPanel.Controls.Add(this.buttonSign);
            this.buttonsPanel.Controls.Add(this.buttonCancel);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 370);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(695, 38);
            this.buttonsPanel.TabIndex = 0;
            // 
            // labelSigner
            // 
            this.labelSigner.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSigner.AutoEllipsis = true;
            this.labelSigner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelSigner.Location = new System.Drawing.Point(12, 7);
            this.labelSigner.Name = "labelSigner";
            this.labelSigner.Size = new System.Drawing.Size(459, 25);
            this.labelSigner.TabIndex = 0;
            this.labelSigner.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonSign
            // 
            this.buttonSign.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonSign.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSign.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonSign.Location = new System.Drawing.Point(477, 7);
            this.buttonSign.Name = "buttonSign";
            this.buttonSign.Size = new System.Drawing.Size(100, 25);
            this.buttonSign.TabIndex = 1;
            this.buttonSign.Text = "&Podpiši";
            this.buttonSign.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonCancel.Location = new System.Drawing.Point(583, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(100, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "P&rekliči";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(695, 370);
            this.webBrowser.TabIndex = 0;
            // 
            // SignatureForm
            // 
            this.AcceptButton = this.buttonSign;
            this.CancelButton = this.buttonCancel;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(695, 473);
            this.Controls.Add(this.viewPanel);
            this.Controls.Add(this.buttonsPanel);
            this.Controls.Add(this.commandPanel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SignatureForm";
            this.Text = "Podpis izjave";
            this.TopMost = true;
            this.viewPanel.ResumeLayout(false);
            this.commandPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
