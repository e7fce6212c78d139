namespace SolidWorksImporter
{
    partial class ScriptPlayer
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScriptPlayer));
            this.fastStpBackBtn = new System.Windows.Forms.Button();
            this.fastStpForwardBtn = new System.Windows.Forms.Button();
            this.saveBtn = new System.Windows.Forms.Button();
            this.restoreBtn = new System.Windows.Forms.Button();
            this.playSpeed = new System.Windows.Forms.TrackBar();
            this.stepSpeed = new System.Windows.Forms.TrackBar();
            this.cmdList = new System.Windows.Forms.ListBox();
            this.viewMode = new System.Windows.Forms.CheckBox();
            this.playBackward = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.stepBackBtn = new System.Windows.Forms.Button();
            this.stepForwardBtn = new System.Windows.Forms.Button();
            this.gotoEndBtn = new System.Windows.Forms.Button();
            this.gotoStartBtn = new System.Windows.Forms.Button();
            this.playPauseBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.playSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepSpeed)).BeginInit();
            this.SuspendLayout();
            // 
            // fastStpBackBtn
            // 
            this.fastStpBackBtn.Enabled = false;
            this.fastStpBackBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fastStpBackBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fastStpBackBtn.Location = new System.Drawing.Point(347, 210);
            this.fastStpBackBtn.Name = "fastStpBackBtn";
            this.fastStpBackBtn.Size = new System.Drawing.Size(38, 23);
            this.fastStpBackBtn.TabIndex = 1;
            this.fastStpBackBtn.Text = "<<";
            this.fastStpBackBtn.UseVisualStyleBackColor = true;
            this.fastStpBackBtn.Visible = false;
            this.fastStpBackBtn.Click += new System.EventHandler(this.fastStpBackBtn_Click);
            // 
            // fastStpForwardBtn
            // 
            this.fastStpForwardBtn.Enabled = false;
            this.fastStpForwardBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.fastStpForwardBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.fastStpForwardBtn.Location = new System.Drawing.Point(347, 146);
            this.fastStpForwardBtn.Name = "fastStpForwardBtn";
            this.fastStpForwardBtn.Size = new System.Drawing.Size(38, 23);
            this.fastStpForwardBtn.TabIndex = 4;
            this.fastStpForwardBtn.Text = ">>";
            this.fastStpForwardBtn.UseVisualStyleBackColor = true;
            this.fastStpForwardBtn.Visible = false;
            this.fastStpForwardBtn.Click += new System.EventHandler(this.fastStpForwardBtn_Click);
            // 
            // saveBtn
            // 
            this.saveBtn.Location = new System.Drawing.Point(318, 227);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(114, 23);
            this.saveBtn.TabIndex = 5;
            this.saveBtn.Text = "Save Mesh State";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Visible = false;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // restoreBtn
            // 
            this.restoreBtn.Location = new System.Drawing.Point(10, 43);
            this.restoreBtn.Name = "restoreBtn";
            this.restoreBtn.Size = new System.Drawing.Size(205, 23);
            this.restoreBtn.TabIndex = 6;
            this.restoreBtn.Text = "Reload Mesh State";
            this.restoreBtn.UseVisualStyleBackColor = true;
            this.restoreBtn.Click += new System.EventHandler(this.restoreBtn_Click);
            // 
            // playSpeed
            // 
            this.playSpeed.LargeChange = 1;
            this.playSpeed.Location = new System.Drawing.Point(37, 82);
            this.playSpeed.Name = "playSpeed";
            this.playSpeed.Size = new System.Drawing.Size(178, 45);
            this.playSpeed.TabIndex = 9;
            this.playSpeed.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.playSpeed.Value = 1;
            this.playSpeed.Scroll += new System.EventHandler(this.playSpeed_Scroll);
            // 
            // stepSpeed
            // 
            this.stepSpeed.LargeChange = 1;
            this.stepSpeed.Location = new System.Drawing.Point(37, 142);
            this.stepSpeed.Minimum = 1;
            this.stepSpeed.Name = "stepSpeed";
            this.stepSpeed.Size = new System.Drawing.Size(178, 45);
            this.stepSpeed.TabIndex = 10;
            this.stepSpeed.TickStyle = System.Windows.Forms.TickStyle.Both;
            this.stepSpeed.Value = 1;
            this.stepSpeed.Scroll += new System.EventHandler(this.stepSpeed_Scroll);
            // 
            // cmdList
            // 
            this.cmdList.FormattingEnabled = true;
            this.cmdList.Location = new System.Drawing.Point(222, 13);
            this.cmdList.Name = "cmdList";
            this.cmdList.Size = new System.Drawing.Size(201, 199);
            this.cmdList.TabIndex = 13;
            this.cmdList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cmdList_DrawItem);
            this.cmdList.SelectedIndexChanged += new System.EventHandler(this.cmdList_SelectedIndexChanged);
            // 
            // viewMode
            // 
            this.viewMode.AutoSize = true;
            this.viewMode.Location = new System.Drawing.Point(10, 16);
            this.viewMode.Name = "viewMode";
            this.viewMode.Size = new System.Drawing.Size(117, 17);
            this.viewMode.TabIndex = 17;
            this.viewMode.Text = "Viewing Only Mode";
            this.viewMode.UseVisualStyleBackColor = true;
            this.viewMode.CheckedChanged += new System.EventHandler(this.viewMode_CheckedChanged);
            // 
            // playBackward
            // 
            this.playBackward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.playBackward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.playBackward.Image = ((System.Drawing.Image)(resources.GetObject("playBackward.Image")));
            this.playBackward.Location = new System.Drawing.Point(64, 193);
            this.playBackward.Margin = new System.Windows.Forms.Padding(0);
            this.playBackward.Name = "playBackward";
            this.playBackward.Size = new System.Drawing.Size(47, 23);
            this.playBackward.TabIndex = 18;
            this.playBackward.UseVisualStyleBackColor = true;
            this.playBackward.Click += new System.EventHandler(this.playBackward_Click);
            // 
            // label2
            // 
            this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
            this.label2.Location = new System.Drawing.Point(7, 146);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(33, 27);
            this.label2.TabIndex = 12;
            // 
            // label1
            // 
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.Location = new System.Drawing.Point(7, 91);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(33, 27);
            this.label1.TabIndex = 11;
            // 
            // stepBackBtn
            // 
            this.stepBackBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.stepBackBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stepBackBtn.Image = ((System.Drawing.Image)(resources.GetObject("stepBackBtn.Image")));
            this.stepBackBtn.Location = new System.Drawing.Point(37, 193);
            this.stepBackBtn.Name = "stepBackBtn";
            this.stepBackBtn.Size = new System.Drawing.Size(27, 23);
            this.stepBackBtn.TabIndex = 8;
            this.stepBackBtn.UseVisualStyleBackColor = true;
            this.stepBackBtn.Click += new System.EventHandler(this.stepBackBtn_Click);
            // 
            // stepForwardBtn
            // 
            this.stepForwardBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.stepForwardBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.stepForwardBtn.Image = ((System.Drawing.Image)(resources.GetObject("stepForwardBtn.Image")));
            this.stepForwardBtn.Location = new System.Drawing.Point(161, 193);
            this.stepForwardBtn.Name = "stepForwardBtn";
            this.stepForwardBtn.Size = new System.Drawing.Size(27, 23);
            this.stepForwardBtn.TabIndex = 7;
            this.stepForwardBtn.UseVisualStyleBackColor = true;
            this.stepForwardBtn.Click += new System.EventHandler(this.stepForwardBtn_Click);
            // 
            // gotoEndBtn
            // 
            this.gotoEndBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gotoEndBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gotoEndBtn.Image = ((System.Drawing.Image)(resources.GetObject("gotoEndBtn.Image")));
            this.gotoEndBtn.Location = new System.Drawing.Point(188, 193);
            this.gotoEndBtn.Name = "gotoEndBtn";
            this.gotoEndBtn.Size = new System.Drawing.Size(27, 23);
            this.gotoEndBtn.TabIndex = 3;
            this.gotoEndBtn.UseVisualStyleBackColor = true;
            this.gotoEndBtn.Click += new System.EventHandler(this.gotoEndBtn_Click);
            // 
            // gotoStartBtn
            // 
            this.gotoStartBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.gotoStartBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gotoStartBtn.Image = ((System.Drawing.Image)(resources.GetObject("gotoStartBtn.Image")));
            this.gotoStartBtn.Location = new System.Drawing.Point(10, 193);
            this.gotoStartBtn.Name = "gotoStartBtn";
            this.gotoStartBtn.Size = new System.Drawing.Size(27, 23);
            this.gotoStartBtn.TabIndex = 2;
            this.gotoStartBtn.UseVisualStyleBackColor = true;
            this.gotoStartBtn.Click += new System.EventHandler(this.gotoStartBtn_Click);
            // 
            // playPauseBtn
            // 
            this.playPauseBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.playPauseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.playPauseBtn.Image = ((System.Drawing.Image)(resources.GetObject("playPauseBtn.Image")));
            this.playPauseBtn.Location = new System.Drawing.Point(114, 193);
            this.playPauseBtn.Name = "playPauseBtn";
            this.playPauseBtn.Size = new System.Drawing.Size(47, 23);
            this.playPauseBtn.TabIndex = 0;
            this.playPauseBtn.UseVisualStyleBackColor = true;
            this.playPauseBtn.Click += new System.EventHandler(this.playPauseBtn_Click);
            // 
            // ScriptPlayer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 224);
            this.Controls.Add(this.playBackward);
            this.Controls.Add(this.viewMode);
            this.Controls.Add(this.cmdList);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.stepSpeed);
            this.Controls.Add(this.playSpeed);
            this.Controls.Add(this.stepBackBtn);
            this.Controls.Add(this.stepForwardBtn);
            this.Controls.Add(this.restoreBtn);
            this.Controls.Add(this.saveBtn);
            this.Controls.Add(this.fastStpForwardBtn);
            this.Controls.Add(this.gotoEndBtn);
            this.Controls.Add(this.gotoStartBtn);
            this.Controls.Add(this.fastStpBackBtn);
            this.Controls.Add(this.playPauseBtn);
            this.Name = "ScriptPlayer";
            this.ShowIcon = false;
            this.Text = "Command Stack Player";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.playSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepSpeed)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button playPauseBtn;
        private System.Windows.Forms.Button fastStpBackBtn;
        private System.Windows.Forms.Button gotoStartBtn;
        private System.Windows.Forms.Button gotoEndBtn;
        private System.Windows.Forms.Button fastStpForwardBtn;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button restoreBtn;
        private System.Windows.Forms.Button stepForwardBtn;
        private System.Windows.Forms.Button stepBackBtn;
        private System.Windows.Forms.TrackBar playSpeed;
        private System.Windows.Forms.TrackBar stepSpeed;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox cmdList;
        private System.Windows.Forms.CheckBox viewMode;
        private System.Windows.Forms.Button playBackward;
        public bool ForceNewWindow { get; set; }

    }
}
