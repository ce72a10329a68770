/*
 * Shows an About dialog. InitializeComponent lays out the labels, a divider panel, a picture box
 * and a close button, and the constructor then replaces their texts with LanguageManager entries,
 * the application version and AASW14Constants values. The header image is loaded when the form's
 * Load event fires. Clicking the button or anywhere on the form closes it, and Escape does too,
 * because the button is the CancelButton.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MITEVEX.Lang.Core;
using SW;

namespace AASW14
{
    /// <summary>
    /// About Box
    /// </summary>
    public class frmAbout : Form
    {
        private IContainer components;

        private Label lblVer;

        private Panel pnlHorz;

        private Label lblHead;

        private Label lblLoc;

        private Label lblText;

        private Label lbl4;

        private Label lbl6;

        private Label lblDate;

        private Label lbl5;

        private Label lblHEnt;

        /// <summary>
        /// btnExt
        /// </summary>
        private Button btnExt;

        private PictureBox pictureBox1;

        public frmAbout()
        {
            // This must run first, because it creates the controls that the following lines write
            // to.
            InitializeComponent();
            Text = LanguageManager.Instance[50, false] + " " + LanguageManager.Instance[3006, false];
            lblVer.Text = LanguageManager.Instance[50, false];
            lblHead.Text = LanguageManager.Instance[801, false];
            lblLoc.Text = LanguageManager.Instance[3006, false];
            lblText.Text = LanguageManager.Instance[802, false];
            lblHEnt.Text = Application.ProductVersion;
            lbl4.Text = LanguageManager.Instance[803, false];
            // BETA_VERSION is false, so this shows PROTOCOL.
            lbl5.Text = AASW14Constants.BETA_VERSION ? "n/a" : AASW14Constants.PROTOCOL;
            lbl6.Text = LanguageManager.Instance[804, false];
            lblDate.Text = AASW14Constants.SVN_BUILD;
        }

        // Close the About box.
        private void BtnExtClick(object sender, EventArgs e)
        {
            Close();
        }

        private void frmAbout_CancelButtonClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Load
        /// </summary>
        private void frmAboutLoad(object sender, EventArgs e)
        {
            // Image.FromFile resolves a relative path against the working directory and throws if
            // the file is missing or is not a valid image.
            pictureBox1.Image = Image.FromFile("FRM_ABOUT");
        }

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmAbout));
            lblVer = new Label();
            pnlHorz = new Panel();
            lblHead = new Label();
            lblLoc = new Label();
            lblText = new Label();
            lbl4 = new Label();
            lbl6 = new Label();
            lblDate = new Label();
            lbl5 = new Label();
            lblHEnt = new Label();
            btnExt = new Button();
            pictureBox1 = new PictureBox();
            ((ISupportInitialize)pictureBox1).BeginInit();
            SuspendLayout();
            // lblVer
            lblVer.AutoSize = true;
            lblVer.Font = new Font(StringDecoder.GetString("", 59544), 26f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblVer.Location = new Point(13, 87);
            lblVer.Name = StringDecoder.GetString("", 60452);
            lblVer.Size = new Size(112, 39);
            lblVer.TabIndex = 0;
            lblVer.Text = StringDecoder.GetString("", 59940);
            // pnlHorz
            pnlHorz.BackColor = Color.FromArgb(80, 117, 139);
            pnlHorz.Location = new Point(16, 128);
            pnlHorz.Name = StringDecoder.GetString("", 61467);
            pnlHorz.Size = new Size(832, 3);
            pnlHorz.TabIndex = 1;
            // lblHead
            lblHead.AutoSize = true;
            lblHead.Font = new Font(StringDecoder.GetString("", 59544), 12f, FontStyle.Italic, GraphicsUnit.Point, 0);
            lblHead.Location = new Point(39, 134);
            lblHead.Name = StringDecoder.GetString("", 60287);
            lblHead.Size = new Size(242, 20);
            lblHead.TabIndex = 2;
            lblHead.Text = StringDecoder.GetString("", 63685);
            // lblLoc
            lblLoc.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblLoc.Location = new Point(12, 186);
            lblLoc.Name = StringDecoder.GetString("", 62926);
            lblLoc.Size = new Size(192, 23);
            lblLoc.TabIndex = 3;
            lblLoc.Text = StringDecoder.GetString("", 58118);
            lblLoc.TextAlign = ContentAlignment.TopRight;
            // lblText
            lblText.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblText.Location = new Point(12, 213);
            lblText.Name = StringDecoder.GetString("", 61474);
            lblText.Size = new Size(192, 23);
            lblText.TabIndex = 4;
            lblText.Text = StringDecoder.GetString("", 62604);
            lblText.TextAlign = ContentAlignment.TopRight;
            // lbl4
            lbl4.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbl4.Location = new Point(12, 239);
            lbl4.Name = StringDecoder.GetString("", 60046);
            lbl4.Size = new Size(192, 23);
            lbl4.TabIndex = 5;
            lbl4.Text = StringDecoder.GetString("", 60477);
            lbl4.TextAlign = ContentAlignment.TopRight;
            // lbl6
            lbl6.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbl6.Location = new Point(12, 264);
            lbl6.Name = StringDecoder.GetString("", 61573);
            lbl6.Size = new Size(192, 23);
            lbl6.TabIndex = 6;
            lbl6.Text = StringDecoder.GetString("", 58386);
            lbl6.TextAlign = ContentAlignment.TopRight;
            // lblDate
            lblDate.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDate.Location = new Point(210, 264);
            lblDate.Name = StringDecoder.GetString("", 58229);
            lblDate.Size = new Size(157, 23);
            lblDate.TabIndex = 15;
            lblDate.Text = StringDecoder.GetString("", 58342);
            // lbl5
            lbl5.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lbl5.Location = new Point(210, 239);
            lbl5.Name = StringDecoder.GetString("", 63579);
            lbl5.Size = new Size(157, 23);
            lbl5.TabIndex = 14;
            lbl5.Text = StringDecoder.GetString("", 63506);
            // lblHEnt
            lblHEnt.Font = new Font(StringDecoder.GetString("", 59544), 14.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblHEnt.Location = new Point(210, 213);
            lblHEnt.Name = StringDecoder.GetString("", 57410);
            lblHEnt.Size = new Size(157, 23);
            lblHEnt.TabIndex = 13;
            lblHEnt.Text = StringDecoder.GetString("", 60083);
            // btnExt
            btnExt.DialogResult = DialogResult.Cancel;
            btnExt.Location = new Point(932, 22);
            btnExt.Name = StringDecoder.GetString("", 58266);
            btnExt.Size = new Size(75, 23);
            btnExt.TabIndex = 16;
            btnExt.Text = StringDecoder.GetString("", 60148);
            btnExt.UseVisualStyleBackColor = true;
            btnExt.Click += new EventHandler(frmAbout_CancelButtonClick);
            // pictureBox1
            pictureBox1.InitialImage = null;
            pictureBox1.Location = new Point(0, 0);
            pictureBox1.Name = StringDecoder.GetString("", 62279);
            pictureBox1.Size = new Size(740, 59);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 17;
            pictureBox1.TabStop = false;
            // frmAbout
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnExt;
            ClientSize = new Size(737, 461);
            Controls.Add(pictureBox1);
            Controls.Add(btnExt);
            Controls.Add(lblDate);
            Controls.Add(lbl5);
            Controls.Add(lblHEnt);
            Controls.Add(lbl6);
            Controls.Add(lbl4);
            Controls.Add(lblText);
            Controls.Add(lblLoc);
            Controls.Add(lblHead);
            Controls.Add(pnlHorz);
            Controls.Add(lblVer);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            Icon = (Icon)resources.GetObject(StringDecoder.GetString("", 57998));
            Name = StringDecoder.GetString("", 62797);
            ShowIcon = false;
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = StringDecoder.GetString("", 57397);
            Load += new EventHandler(frmAboutLoad);
            Click += new EventHandler(BtnExtClick);
            ((ISupportInitialize)pictureBox1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
