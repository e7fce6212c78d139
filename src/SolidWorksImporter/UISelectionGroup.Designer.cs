namespace SolidWorksImporter {
    partial class UISelectionGroup {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UISelectionGroup));
            this.worldRadio = new System.Windows.Forms.RadioButton();
            this.screenRadio = new System.Windows.Forms.RadioButton();
            this.geomRadio = new System.Windows.Forms.RadioButton();
            this.unhideButton = new System.Windows.Forms.Button();
            this.hideButton = new System.Windows.Forms.Button();
            this.invertButton = new System.Windows.Forms.Button();
            this.selectAllButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.vertRadio = new System.Windows.Forms.RadioButton();
            this.edgeRadio = new System.Windows.Forms.RadioButton();
            this.edgeLoopRadio = new System.Windows.Forms.RadioButton();
            this.faceRadio = new System.Windows.Forms.RadioButton();
            this.edgeRingRadio = new System.Windows.Forms.RadioButton();
            this.anyRadio = new System.Windows.Forms.RadioButton();
            this.faceRingRadio = new System.Windows.Forms.RadioButton();
            this.expandSelectionButton = new System.Windows.Forms.Button();
            this.shrinkSelectionButton = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.elementRadio = new System.Windows.Forms.RadioButton();
            this.backCullRadio = new System.Windows.Forms.CheckBox();
            this.softSelCheck = new System.Windows.Forms.CheckBox();
            this.quickMoveCheck = new System.Windows.Forms.CheckBox();
            this.constrainedCheck = new System.Windows.Forms.CheckBox();
            this.weight = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // worldRadio
            // 
            this.worldRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.worldRadio.BackColor = System.Drawing.Color.Transparent;
            this.worldRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("worldRadio.BackgroundImage")));
            this.worldRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.worldRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.worldRadio.Location = new System.Drawing.Point(87, 221);
            this.worldRadio.Name = "worldRadio";
            this.worldRadio.Size = new System.Drawing.Size(35, 35);
            this.worldRadio.TabIndex = 2;
            this.worldRadio.UseVisualStyleBackColor = false;
            this.worldRadio.CheckedChanged += new System.EventHandler(this.worldRadio_CheckedChanged);
            // 
            // screenRadio
            // 
            this.screenRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.screenRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("screenRadio.BackgroundImage")));
            this.screenRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.screenRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.screenRadio.Location = new System.Drawing.Point(47, 221);
            this.screenRadio.Name = "screenRadio";
            this.screenRadio.Size = new System.Drawing.Size(35, 35);
            this.screenRadio.TabIndex = 1;
            this.screenRadio.TabStop = true;
            this.screenRadio.UseVisualStyleBackColor = true;
            this.screenRadio.CheckedChanged += new System.EventHandler(this.screenRadio_CheckedChanged);
            // 
            // geomRadio
            // 
            this.geomRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.geomRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("geomRadio.BackgroundImage")));
            this.geomRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.geomRadio.Checked = true;
            this.geomRadio.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
            this.geomRadio.Location = new System.Drawing.Point(7, 221);
            this.geomRadio.Name = "geomRadio";
            this.geomRadio.Size = new System.Drawing.Size(35, 35);
            this.geomRadio.TabIndex = 0;
            this.geomRadio.TabStop = true;
            this.geomRadio.UseVisualStyleBackColor = true;
            this.geomRadio.CheckedChanged += new System.EventHandler(this.geomRadio_CheckedChanged);
            // 
            // unhideButton
            // 
            this.unhideButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("unhideButton.BackgroundImage")));
            this.unhideButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.unhideButton.Location = new System.Drawing.Point(127, 120);
            this.unhideButton.Name = "unhideButton";
            this.unhideButton.Size = new System.Drawing.Size(35, 35);
            this.unhideButton.TabIndex = 33;
            this.unhideButton.UseVisualStyleBackColor = true;
            this.unhideButton.Click += new System.EventHandler(this.unhideButton_Click);
            // 
            // hideButton
            // 
            this.hideButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hideButton.BackgroundImage")));
            this.hideButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.hideButton.Location = new System.Drawing.Point(87, 120);
            this.hideButton.Name = "hideButton";
            this.hideButton.Size = new System.Drawing.Size(35, 35);
            this.hideButton.TabIndex = 32;
            this.hideButton.UseVisualStyleBackColor = true;
            this.hideButton.Click += new System.EventHandler(this.hideButton_Click);
            // 
            // invertButton
            // 
            this.invertButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("invertButton.BackgroundImage")));
            this.invertButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.invertButton.Location = new System.Drawing.Point(47, 120);
            this.invertButton.Name = "invertButton";
            this.invertButton.Size = new System.Drawing.Size(35, 35);
            this.invertButton.TabIndex = 31;
            this.invertButton.UseVisualStyleBackColor = false;
            this.invertButton.Click += new System.EventHandler(this.invertButton_Click);
            // 
            // selectAllButton
            // 
            this.selectAllButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("selectAllButton.BackgroundImage")));
            this.selectAllButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.selectAllButton.Location = new System.Drawing.Point(7, 120);
            this.selectAllButton.Name = "selectAllButton";
            this.selectAllButton.Size = new System.Drawing.Size(35, 35);
            this.selectAllButton.TabIndex = 30;
            this.selectAllButton.UseVisualStyleBackColor = true;
            this.selectAllButton.Click += new System.EventHandler(this.selectAllButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 31;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(0, 103);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(0, 13);
            this.label2.TabIndex = 32;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(0, 205);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 33;
            // 
            // vertRadio
            // 
            this.vertRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.vertRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("vertRadio.BackgroundImage")));
            this.vertRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.vertRadio.Location = new System.Drawing.Point(127, 3);
            this.vertRadio.Name = "vertRadio";
            this.vertRadio.Size = new System.Drawing.Size(35, 35);
            this.vertRadio.TabIndex = 3;
            this.vertRadio.TabStop = true;
            this.vertRadio.UseVisualStyleBackColor = true;
            this.vertRadio.CheckedChanged += new System.EventHandler(this.vertRadio_CheckedChanged);
            // 
            // edgeRadio
            // 
            this.edgeRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.edgeRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edgeRadio.BackgroundImage")));
            this.edgeRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.edgeRadio.FlatAppearance.BorderSize = 0;
            this.edgeRadio.Location = new System.Drawing.Point(87, 3);
            this.edgeRadio.Name = "edgeRadio";
            this.edgeRadio.Size = new System.Drawing.Size(35, 35);
            this.edgeRadio.TabIndex = 2;
            this.edgeRadio.TabStop = true;
            this.edgeRadio.UseVisualStyleBackColor = true;
            this.edgeRadio.CheckedChanged += new System.EventHandler(this.edgeRadio_CheckedChanged);
            // 
            // edgeLoopRadio
            // 
            this.edgeLoopRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.edgeLoopRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edgeLoopRadio.BackgroundImage")));
            this.edgeLoopRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.edgeLoopRadio.Location = new System.Drawing.Point(7, 44);
            this.edgeLoopRadio.Name = "edgeLoopRadio";
            this.edgeLoopRadio.Size = new System.Drawing.Size(35, 35);
            this.edgeLoopRadio.TabIndex = 4;
            this.edgeLoopRadio.TabStop = true;
            this.edgeLoopRadio.UseVisualStyleBackColor = true;
            this.edgeLoopRadio.CheckedChanged += new System.EventHandler(this.edgeLoopRadio_CheckedChanged);
            // 
            // faceRadio
            // 
            this.faceRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.faceRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("faceRadio.BackgroundImage")));
            this.faceRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.faceRadio.Location = new System.Drawing.Point(47, 3);
            this.faceRadio.Name = "faceRadio";
            this.faceRadio.Size = new System.Drawing.Size(35, 35);
            this.faceRadio.TabIndex = 1;
            this.faceRadio.TabStop = true;
            this.faceRadio.UseVisualStyleBackColor = true;
            this.faceRadio.CheckedChanged += new System.EventHandler(this.faceRadio_CheckedChanged);
            // 
            // edgeRingRadio
            // 
            this.edgeRingRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.edgeRingRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edgeRingRadio.BackgroundImage")));
            this.edgeRingRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.edgeRingRadio.Location = new System.Drawing.Point(47, 44);
            this.edgeRingRadio.Name = "edgeRingRadio";
            this.edgeRingRadio.Size = new System.Drawing.Size(35, 35);
            this.edgeRingRadio.TabIndex = 5;
            this.edgeRingRadio.TabStop = true;
            this.edgeRingRadio.UseVisualStyleBackColor = true;
            this.edgeRingRadio.CheckedChanged += new System.EventHandler(this.edgeRingRadio_CheckedChanged);
            // 
            // anyRadio
            // 
            this.anyRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.anyRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("anyRadio.BackgroundImage")));
            this.anyRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.anyRadio.Location = new System.Drawing.Point(7, 3);
            this.anyRadio.Name = "anyRadio";
            this.anyRadio.Size = new System.Drawing.Size(35, 35);
            this.anyRadio.TabIndex = 0;
            this.anyRadio.TabStop = true;
            this.anyRadio.UseVisualStyleBackColor = true;
            this.anyRadio.CheckedChanged += new System.EventHandler(this.anyRadio_CheckedChanged);
            // 
            // faceRingRadio
            // 
            this.faceRingRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.faceRingRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("faceRingRadio.BackgroundImage")));
            this.faceRingRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.faceRingRadio.Location = new System.Drawing.Point(87, 44);
            this.faceRingRadio.Name = "faceRingRadio";
            this.faceRingRadio.Size = new System.Drawing.Size(35, 35);
            this.faceRingRadio.TabIndex = 6;
            this.faceRingRadio.TabStop = true;
            this.faceRingRadio.UseVisualStyleBackColor = true;
            this.faceRingRadio.CheckedChanged += new System.EventHandler(this.faceRingRadio_CheckedChanged);
            // 
            // expandSelectionButton
            // 
            this.expandSelectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("expandSelectionButton.BackgroundImage")));
            this.expandSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.expandSelectionButton.Location = new System.Drawing.Point(7, 161);
            this.expandSelectionButton.Name = "expandSelectionButton";
            this.expandSelectionButton.Size = new System.Drawing.Size(35, 35);
            this.expandSelectionButton.TabIndex = 80;
            this.expandSelectionButton.UseVisualStyleBackColor = true;
            this.expandSelectionButton.Click += new System.EventHandler(this.expandSelectionButton_Click);
            // 
            // shrinkSelectionButton
            // 
            this.shrinkSelectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("shrinkSelectionButton.BackgroundImage")));
            this.shrinkSelectionButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.shrinkSelectionButton.Location = new System.Drawing.Point(47, 161);
            this.shrinkSelectionButton.Name = "shrinkSelectionButton";
            this.shrinkSelectionButton.Size = new System.Drawing.Size(35, 35);
            this.shrinkSelectionButton.TabIndex = 81;
            this.shrinkSelectionButton.UseVisualStyleBackColor = true;
            this.shrinkSelectionButton.Click += new System.EventHandler(this.shrinkSelectionButton_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.elementRadio);
            this.panel1.Controls.Add(this.faceRingRadio);
            this.panel1.Controls.Add(this.anyRadio);
            this.panel1.Controls.Add(this.edgeRingRadio);
            this.panel1.Controls.Add(this.faceRadio);
            this.panel1.Controls.Add(this.edgeLoopRadio);
            this.panel1.Controls.Add(this.edgeRadio);
            this.panel1.Controls.Add(this.vertRadio);
            this.panel1.Location = new System.Drawing.Point(0, 16);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(173, 81);
            this.panel1.TabIndex = 34;
            // 
            // elementRadio
            // 
            this.elementRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.elementRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("elementRadio.BackgroundImage")));
            this.elementRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.elementRadio.Location = new System.Drawing.Point(127, 44);
            this.elementRadio.Name = "elementRadio";
            this.elementRadio.Size = new System.Drawing.Size(35, 35);
            this.elementRadio.TabIndex = 7;
            this.elementRadio.TabStop = true;
            this.elementRadio.UseVisualStyleBackColor = true;
            this.elementRadio.CheckedChanged += new System.EventHandler(this.elementRadio_CheckedChanged);
            // 
            // backCullRadio
            // 
            this.backCullRadio.Appearance = System.Windows.Forms.Appearance.Button;
            this.backCullRadio.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("backCullRadio.BackgroundImage")));
            this.backCullRadio.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.backCullRadio.Location = new System.Drawing.Point(88, 161);
            this.backCullRadio.Name = "backCullRadio";
            this.backCullRadio.Size = new System.Drawing.Size(35, 35);
            this.backCullRadio.TabIndex = 7;
            this.backCullRadio.UseVisualStyleBackColor = true;
            this.backCullRadio.CheckedChanged += new System.EventHandler(this.backCullRadio_CheckedChanged);
            // 
            // softSelCheck
            // 
            this.softSelCheck.Location = new System.Drawing.Point(7, 345);
            this.softSelCheck.Margin = new System.Windows.Forms.Padding(4);
            this.softSelCheck.Name = "softSelCheck";
            this.softSelCheck.Size = new System.Drawing.Size(160, 17);
            this.softSelCheck.TabIndex = 83;
            this.softSelCheck.Text = "Soft Selection";
            this.softSelCheck.UseVisualStyleBackColor = true;
            this.softSelCheck.CheckedChanged += new System.EventHandler(this.softSelCheck_CheckedChanged);
            // 
            // quickMoveCheck
            // 
            this.quickMoveCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.quickMoveCheck.Location = new System.Drawing.Point(7, 307);
            this.quickMoveCheck.Margin = new System.Windows.Forms.Padding(4);
            this.quickMoveCheck.Name = "quickMoveCheck";
            this.quickMoveCheck.Size = new System.Drawing.Size(160, 17);
            this.quickMoveCheck.TabIndex = 84;
            this.quickMoveCheck.TabStop = false;
            this.quickMoveCheck.Text = "Quick Move";
            this.quickMoveCheck.UseVisualStyleBackColor = true;
            this.quickMoveCheck.CheckedChanged += new System.EventHandler(this.quickMoveCheck_CheckedChanged);
            // 
            // constrainedCheck
            // 
            this.constrainedCheck.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.constrainedCheck.Location = new System.Drawing.Point(7, 326);
            this.constrainedCheck.Name = "constrainedCheck";
            this.constrainedCheck.Size = new System.Drawing.Size(160, 17);
            this.constrainedCheck.TabIndex = 85;
            this.constrainedCheck.TabStop = false;
            this.constrainedCheck.Text = "Constrained Move";
            this.constrainedCheck.UseVisualStyleBackColor = true;
            this.constrainedCheck.CheckedChanged += new System.EventHandler(this.constrainedCheck_CheckedChanged);
            // 
            // weight
            // 
            this.weight.AutoSize = true;
            this.weight.Location = new System.Drawing.Point(8, 263);
            this.weight.Name = "weight";
            this.weight.Size = new System.Drawing.Size(104, 13);
            this.weight.TabIndex = 86;
            this.weight.Text = "Edge/Vertex Weight";
            // 
            // UISelectionGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.weight);
            this.Controls.Add(this.constrainedCheck);
            this.Controls.Add(this.quickMoveCheck);
            this.Controls.Add(this.softSelCheck);
            this.Controls.Add(this.backCullRadio);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.worldRadio);
            this.Controls.Add(this.unhideButton);
            this.Controls.Add(this.screenRadio);
            this.Controls.Add(this.geomRadio);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.hideButton);
            this.Controls.Add(this.invertButton);
            this.Controls.Add(this.expandSelectionButton);
            this.Controls.Add(this.shrinkSelectionButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.selectAllButton);
            this.Controls.Add(this.label1);
            this.Name = "UISelectionGroup";
            this.Size = new System.Drawing.Size(173, 397);
            this.Load += new System.EventHandler(this.UISelectionGroup_Load);
            this.Resize += new System.EventHandler(this.UISelectionGroup_Resize);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ParsedNumberBox softSelBox;
        private ParsedNumberBox creaseBox;
        public System.Windows.Forms.RadioButton worldRadio;
        public System.Windows.Forms.RadioButton screenRadio;
        public System.Windows.Forms.RadioButton geomRadio;
        public System.Windows.Forms.Button unhideButton;
        public System.Windows.Forms.Button hideButton;
        public System.Windows.Forms.Button invertButton;
        public System.Windows.Forms.Button expandSelectionButton;
        public System.Windows.Forms.Button shrinkSelectionButton;
        public System.Windows.Forms.Button selectAllButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.RadioButton vertRadio;
        public System.Windows.Forms.RadioButton edgeRadio;
        public System.Windows.Forms.RadioButton edgeLoopRadio;
        public System.Windows.Forms.RadioButton faceRadio;
        public System.Windows.Forms.RadioButton edgeRingRadio;
        public System.Windows.Forms.RadioButton anyRadio;
        public System.Windows.Forms.RadioButton faceRingRadio;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.CheckBox backCullRadio;
        private System.Windows.Forms.CheckBox softSelCheck;
        private System.Windows.Forms.CheckBox quickMoveCheck;
        private System.Windows.Forms.CheckBox constrainedCheck;
        private System.Windows.Forms.Label weight;
        public System.Windows.Forms.RadioButton elementRadio;
    }
}
