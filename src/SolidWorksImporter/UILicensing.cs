/*
 * Shows a small dialog listing the product tier implied by a license flag value, with upgrade and
 * deactivate actions. The constructor builds the controls, fills the list from the flag and
 * positions the form relative to the SolidWorks main frame. InitListBox maps the flag to at most
 * one entry. The upgrade and deactivate handlers call LicenseInterface and refresh the list from
 * the result, so the entry shown follows the last successful operation. Failures are reported in
 * message boxes and leave the list as it was.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolidWorksImporter
{
	public class UILicensing : System.Windows.Forms.Form
	{
        private const string UpgradeError = "Please use the Network License Manager for upgrades.";
        private const string DeactivateError = "Please use the Network License Manager for deactivations.";
        private const string DeactivateWarning = "Deactivating your license will require manual reactivation from quadaTro.  Are you sure you want to proceed?";
        private IContainer components;
        private ListBox productList;
        private Button upgradeButton;
        private Button deactivateButton;
        private Button okButton;

        /// <summary>
        /// field is the license flag word: -1 leaves the list empty and 0 shows the demo entry, as
        /// decided in InitListBox.
        /// </summary>
        public UILicensing(int field)
		{
            InitializeComponent();
			InitListBox(field);
			PlaceWindow();
		}

		/// <summary>
		/// With an active document the form sits at frame left + FeatureManager width + 15 and
		/// frame top + that width. Without one it uses fixed offsets of 30 and 35, so a frame at
		/// (100, 40) puts the form at (130, 75). Any exception leaves the position unchanged.
		/// </summary>
		private void PlaceWindow()
		{
		    if(SubdivisionEditor.Addin != null)
		    {
		        try
		        {
                    SolidWorks.Interop.sldworks.ModelDoc2 mDoc = SubdivisionEditor.Addin.ActiveModDoc;
		            SolidWorks.Interop.sldworks.Frame frame = SubdivisionEditor.Addin.SwApp.Frame();
		            if(frame != null)
		            {
		                var pHWnd = (System.IntPtr)frame.GetHWndx64();
		                SolidWorksImporter.SwUICallback.RECT mainWndRt;
		                SolidWorksImporter.SwUICallback.GetWindowRect(new System.Runtime.InteropServices.HandleRef(SubdivisionEditor.Addin.SubDEditor, pHWnd), out mainWndRt);
		                // Set top and left coords of the main SolidWorks window and offset slightly
		                int top = mainWndRt.Top;
		                int left = mainWndRt.Left;
		                int leftPos = left + 15;
		                int topPos = top;
		                if (mDoc != null)
		                {
		                    int offset = mDoc.GetFeatureManagerWidth();
		                    leftPos += offset;
		                    topPos += offset;
		                }
		                else
		                {
		                    leftPos += 15;
		                    topPos += 35;
		                }
		            
		                Left = leftPos;
		                Top = topPos;
		            }
                }
		        catch (Exception)
		        {
		        }
		    }
		}

	    private void InitListBox(int field)
	    {
	        productList.Items.Clear();
	        // -1 stands for no license entry; the list was already cleared, so it stays empty.
	        if (field == -1)
	        {
	            return;
	        }

	        // Zero is tested before the bit tests because it has no flag bit set. The branches are
	        // then tried in order and the first set bit wins, so a value with both the Educational
	        // and PowerSurfacing bits shows only the educational entry. A nonzero value with none
	        // of these bits yields an empty list.
	        if (field == 0)
	        {
                productList.Items.Add("Power Surfacing Demo");
	        }
	        else if ((field & (int)TeltaZo.SubdivisionLibrary.Resources.LicenseFlag.Educational) > 0)
	        {
	            productList.Items.Add("Power Surfacing Educational");
	        }
	        else if ((field & (int)TeltaZo.SubdivisionLibrary.Resources.LicenseFlag.NfrReseller) > 0)
	        {
                productList.Items.Add("Power Surfacing RE Not For Resale (NFR) - Reseller");
	        }
	        else if ((field & (int)TeltaZo.SubdivisionLibrary.Resources.LicenseFlag.RurbanExtend) > 0)
	        {
                productList.Items.Add("Power Surfacing RE");
	        }
            else if ((field & (int)TeltaZo.SubdivisionLibrary.Resources.LicenseFlag.PowerSurfacingStd) > 0)
            {
                productList.Items.Add("Power Surfacing Standard");
            }
	        else if ((field & (int)TeltaZo.SubdivisionLibrary.Resources.LicenseFlag.PowerSubD) > 0)
	        {
	            productList.Items.Add("Power Surfacing Pre Sale");
	        }
	        else if ((field & (int)TeltaZo.SubdivisionLibrary.Resources.LicenseFlag.PowerSurfacing) > 0)
	        {
                productList.Items.Add("Power Surfacing Basic");
            }
	    }

	    #region Button Click Methods

        private void upgradeButton_Click(object sender, System.EventArgs e)
        {
            // licFlag starts at -1 and is passed by reference, so the wrapper can write back the
            // flag value that refreshes the list.
            int licFlag = -1;
            bool success = LicenseInterface.UpgradeWrapper(ref licFlag);
            // On failure the existing list entry is kept.
            if (!success)
            {
                MessageBox.Show(UpgradeError, "quadaTro");
	            return;
	        }
	        InitListBox(licFlag);
	    }

	    private void deactivateButton_Click(object sender, System.EventArgs e)
	    {
            // Nothing happens unless the user confirms with OK.
            if (MessageBox.Show(DeactivateWarning, "quadaTro Warning", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                bool success = LicenseInterface.DeactivateWrapper();
                if (!success)
                {
                    MessageBox.Show(DeactivateError, "quadaTro");
                    return;
                }
                // After a successful deactivation the list is emptied through the -1 case.
                InitListBox(-1);
            }
	    }

	    private void okButton_Click(object sender, System.EventArgs e)
	    {
	        Close();
	    }
        #endregion

        #region Generated Window Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.productList = new System.Windows.Forms.ListBox();
            this.upgradeButton = new System.Windows.Forms.Button();
            this.deactivateButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // productList
            // 
            this.productList.FormattingEnabled = true;
            this.productList.Location = new System.Drawing.Point(12, 12);
            this.productList.Name = "productList";
            this.productList.Size = new System.Drawing.Size(319, 147);
            this.productList.TabIndex = 0;
            // 
            // upgradeButton
            // 
            this.upgradeButton.Location = new System.Drawing.Point(12, 171);
            this.upgradeButton.Name = "upgradeButton";
            this.upgradeButton.Size = new System.Drawing.Size(101, 30);
            this.upgradeButton.TabIndex = 1;
            this.upgradeButton.Text = "Upgrade";
            this.upgradeButton.UseVisualStyleBackColor = true;
            this.upgradeButton.Click += new System.EventHandler(this.upgradeButton_Click);
            // 
            // deactivateButton
            // 
            this.deactivateButton.Location = new System.Drawing.Point(119, 171);
            this.deactivateButton.Name = "deactivateButton";
            this.deactivateButton.Size = new System.Drawing.Size(101, 30);
            this.deactivateButton.TabIndex = 2;
            this.deactivateButton.Text = "Deactivate";
            this.deactivateButton.UseVisualStyleBackColor = true;
            this.deactivateButton.Click += new System.EventHandler(this.deactivateButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(226, 171);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(105, 30);
            this.okButton.TabIndex = 3;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // UILicensing
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 213);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.deactivateButton);
            this.Controls.Add(this.upgradeButton);
            this.Controls.Add(this.productList);
            this.Name = "UILicensing";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "quadaTro License Utility";
            this.ResumeLayout(false);

		}
		#endregion
        #endregion
    }
}
