namespace SolidWorksImporter
{
    partial class UISelectionSetManager
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.subdSelectionList = new System.Windows.Forms.ListView();
            this.addSelectionSetButton = new System.Windows.Forms.Button();
            this.removeButton = new System.Windows.Forms.Button();
            this.selectionTabControl = new System.Windows.Forms.TabControl();
            this.subdTabPage = new System.Windows.Forms.TabPage();
            this.refMeshTab = new System.Windows.Forms.TabPage();
            this.refMeshSelectionList = new System.Windows.Forms.ListView();
            this.selectionTabControl.SuspendLayout();
            this.subdTabPage.SuspendLayout();
            this.refMeshTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // subdSelectionList
            // 
            this.subdSelectionList.CheckBoxes = true;
            this.subdSelectionList.FullRowSelect = true;
            this.subdSelectionList.HideSelection = false;
            this.subdSelectionList.LabelEdit = true;
            this.subdSelectionList.LabelWrap = false;
            this.subdSelectionList.Location = new System.Drawing.Point(0, 0);
            this.subdSelectionList.MultiSelect = false;
            this.subdSelectionList.Name = "subdSelectionList";
            this.subdSelectionList.Size = new System.Drawing.Size(217, 217);
            this.subdSelectionList.TabIndex = 3;
            this.subdSelectionList.UseCompatibleStateImageBehavior = false;
            this.subdSelectionList.View = System.Windows.Forms.View.SmallIcon;
            this.subdSelectionList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.subdSelectionList_AfterLabelEdit);
            this.subdSelectionList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.subdSelectionList_BeforeLabelEdit);
            this.subdSelectionList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.subdSelectionList_ItemChecked);
            this.subdSelectionList.SelectedIndexChanged += new System.EventHandler(this.subdSelectionList_SelectedIndexChanged);
            // 
            // addSelectionSetButton
            // 
            this.addSelectionSetButton.Location = new System.Drawing.Point(162, 11);
            this.addSelectionSetButton.Name = "addSelectionSetButton";
            this.addSelectionSetButton.Size = new System.Drawing.Size(75, 23);
            this.addSelectionSetButton.TabIndex = 4;
            this.addSelectionSetButton.Text = "Add";
            this.addSelectionSetButton.UseVisualStyleBackColor = true;
            this.addSelectionSetButton.Click += new System.EventHandler(this.addSelectionSetButton_Click);
            // 
            // removeButton
            // 
            this.removeButton.Location = new System.Drawing.Point(162, 40);
            this.removeButton.Name = "removeButton";
            this.removeButton.Size = new System.Drawing.Size(75, 23);
            this.removeButton.TabIndex = 5;
            this.removeButton.Text = "Remove";
            this.removeButton.UseVisualStyleBackColor = true;
            this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // selectionTabControl
            // 
            this.selectionTabControl.Controls.Add(this.subdTabPage);
            this.selectionTabControl.Controls.Add(this.refMeshTab);
            this.selectionTabControl.Location = new System.Drawing.Point(12, 69);
            this.selectionTabControl.Name = "selectionTabControl";
            this.selectionTabControl.SelectedIndex = 0;
            this.selectionTabControl.Size = new System.Drawing.Size(225, 243);
            this.selectionTabControl.TabIndex = 6;
            // 
            // subdTabPage
            // 
            this.subdTabPage.Controls.Add(this.subdSelectionList);
            this.subdTabPage.Location = new System.Drawing.Point(4, 22);
            this.subdTabPage.Name = "subdTabPage";
            this.subdTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.subdTabPage.Size = new System.Drawing.Size(217, 217);
            this.subdTabPage.TabIndex = 0;
            this.subdTabPage.Text = "SubD";
            this.subdTabPage.UseVisualStyleBackColor = true;
            // 
            // refMeshTab
            // 
            this.refMeshTab.Controls.Add(this.refMeshSelectionList);
            this.refMeshTab.Location = new System.Drawing.Point(4, 22);
            this.refMeshTab.Name = "refMeshTab";
            this.refMeshTab.Padding = new System.Windows.Forms.Padding(3);
            this.refMeshTab.Size = new System.Drawing.Size(217, 217);
            this.refMeshTab.TabIndex = 1;
            this.refMeshTab.Text = "Reference Mesh";
            this.refMeshTab.UseVisualStyleBackColor = true;
            // 
            // refMeshSelectionList
            // 
            this.refMeshSelectionList.CheckBoxes = true;
            this.refMeshSelectionList.FullRowSelect = true;
            this.refMeshSelectionList.HideSelection = false;
            this.refMeshSelectionList.LabelEdit = true;
            this.refMeshSelectionList.LabelWrap = false;
            this.refMeshSelectionList.Location = new System.Drawing.Point(0, 0);
            this.refMeshSelectionList.MultiSelect = false;
            this.refMeshSelectionList.Name = "refMeshSelectionList";
            this.refMeshSelectionList.Size = new System.Drawing.Size(217, 217);
            this.refMeshSelectionList.TabIndex = 0;
            this.refMeshSelectionList.UseCompatibleStateImageBehavior = false;
            this.refMeshSelectionList.View = System.Windows.Forms.View.SmallIcon;
            this.refMeshSelectionList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.refMeshSelectionList_AfterLabelEdit);
            this.refMeshSelectionList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.refMeshSelectionList_BeforeLabelEdit);
            this.refMeshSelectionList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.refMeshSelectionList_ItemChecked);
            this.refMeshSelectionList.SelectedIndexChanged += new System.EventHandler(this.refMeshSelectionList_SelectedIndexChanged);
            // 
            // UISelectionSetManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(248, 322);
            this.Controls.Add(this.selectionTabControl);
            this.Controls.Add(this.removeButton);
            this.Controls.Add(this.addSelectionSetButton);
            this.Name = "UISelectionSetManager";
            this.Text = "Selection Set Manager";
            this.TopMost = true;
            this.selectionTabControl.ResumeLayout(false);
            this.subdTabPage.ResumeLayout(false);
            this.refMeshTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView subdSelectionList;
        private System.Windows.Forms.Button addSelectionSetButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.TabControl selectionTabControl;
        private System.Windows.Forms.TabPage subdTabPage;
        private System.Windows.Forms.TabPage refMeshTab;
        private System.Windows.Forms.ListView refMeshSelectionList;
    }
}
