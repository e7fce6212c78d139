/*
 * Builds a small fixed-size dialog and fills its labels in the constructor: the title comes from
 * the add-in's attribute, and the colour and edition come from the running add-in when there is
 * one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SolidWorksTools;

namespace SolidWorksImporter
{
    /// <summary>
    /// The Help > About window: the add-in's title and version as its SwAddin attribute gives them,
    /// and the edition the licence check found. Shown modeless by SwAddin.About; OK closes it.
    /// </summary>
    public class AboutWindow : Form
    {
        private Label nameLabel;
        private Label editionLabel;
        private Button okButton;

        public AboutWindow()
        {
            InitializeComponent();
            // Without a running add-in, the edition label stays empty and the form keeps its
            // default back colour.
            if (SubdivisionEditor.Addin != null)
            {
                BackColor = SubdivisionEditor.Addin.backColor;
                editionLabel.Text = "Edition: " + SubdivisionEditor.Addin.PsVersion;
            }

            // The title is read from the attribute on the SwAddin type itself, so it does not
            // depend on a running add-in.
            nameLabel.Text = ((SwAddinAttribute)Attribute.GetCustomAttribute(typeof(SwAddin), typeof(SwAddinAttribute))).Title;
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.nameLabel = new Label();
            this.editionLabel = new Label();
            this.okButton = new Button();
            this.SuspendLayout();
            // 
            // nameLabel
            // 
            this.nameLabel.AutoSize = true;
            this.nameLabel.Font = new Font("Tahoma", 9.75F, FontStyle.Bold);
            this.nameLabel.Location = new Point(12, 12);
            this.nameLabel.Name = "nameLabel";
            // 
            // editionLabel
            // 
            this.editionLabel.AutoSize = true;
            this.editionLabel.Location = new Point(12, 38);
            this.editionLabel.Name = "editionLabel";
            // 
            // okButton
            // 
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(177, 86);
            this.okButton.Name = "okButton";
            this.okButton.Size = new Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // AboutWindow
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(264, 121);
            this.Controls.Add(this.nameLabel);
            this.Controls.Add(this.editionLabel);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutWindow";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "About";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
