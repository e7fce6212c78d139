/*
 * Blank 170 by 250 user control whose only behavior beyond the designer setup is taking the
 * add-in's shared background color.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace SolidWorksImporter
{
    public class UIEmptyParent : UserControl
    {

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // UIEmptyParent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "UIEmptyParent";
            this.Size = new System.Drawing.Size(170, 250);
            this.ResumeLayout(false);

        }

        #endregion

        private IContainer components = null;


        public UIEmptyParent()
        {
            this.InitializeComponent();
            // Reads the color once at construction, so a later change to Addin.backColor does not
            // reach existing instances.
            this.BackColor = SubdivisionEditor.Addin.backColor;
        }

    }
}
