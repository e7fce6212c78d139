/*
 * Provides a panel of number boxes and toggle buttons for typing translation, rotation and scale
 * values for the transform gizmo of the active sub-object selection command mode, and for showing
 * the gizmo's state in those boxes. Edits flow from the ValueChanged handlers (translation through
 * SetPlacement, rotation and scale directly) into a delta placement or rotation on the gizmo. The
 * selection command mode then updates and re-snaps the gizmo, and the main window repaints.
 * UpdatePlacement goes the other way, copying the gizmo's selected handles and accumulated totals
 * into the boxes. The shared m_insideValChanged flag stops values written by code from applying a
 * second transform. Editing one kind of transform resets the values and axis memory of the other
 * kinds.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using System.ComponentModel;

namespace SolidWorksImporter
{
	public class UITriadPlacement : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Static, so it is shared by every panel. The constructor reads it to choose the initial
		/// snap state and the snap check handler writes it, so the choice carries over to panels
		/// created later.
		/// </summary>
		public static bool UsingRotationLock = true;

		private System.ComponentModel.IContainer components;
		private ParsedNumberBox xTrans;
		private ParsedNumberBox yTrans;
		private ParsedNumberBox zTrans;
		private ParsedNumberBox rotation;
		private ParsedNumberBox scale;
		private System.Windows.Forms.CheckBox xScale;
		private System.Windows.Forms.CheckBox yScale;
		private System.Windows.Forms.CheckBox zScale;
		private System.Windows.Forms.CheckBox zRot;
		private System.Windows.Forms.CheckBox yRot;
		private System.Windows.Forms.CheckBox xRot;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label xLbl;
		private System.Windows.Forms.Label yLbl;
		private System.Windows.Forms.Label zLbl;
		private System.Windows.Forms.Label rotLbl;
		private System.Windows.Forms.Label scaleLbl;
		private System.Windows.Forms.CheckBox absRelCheck;
		private System.Windows.Forms.CheckBox rotationLockCheck;
		private ParsedNumberBox rotationLockNB;
		private System.Windows.Forms.CheckBox natGizmoCheck;


		/// <summary>
		/// Releases the designer container, when there is one, before the base class disposes the
		/// child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			 base.Dispose( disposing );
		}
		#region Component Designer generated code
		
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.xTrans                 = new SolidWorksImporter.ParsedNumberBox();
			this.yTrans                 = new SolidWorksImporter.ParsedNumberBox();
			this.zTrans                 = new SolidWorksImporter.ParsedNumberBox();
			this.rotation               = new SolidWorksImporter.ParsedNumberBox();
			this.scale                  = new SolidWorksImporter.ParsedNumberBox();

			this.xScale                 = new CheckBox();
			this.yScale                 = new CheckBox();
			this.zScale                 = new CheckBox();

			this.zRot                   = new CheckBox();
			this.yRot                   = new CheckBox();
			this.xRot                   = new CheckBox();

			this.label1                 = new Label();
			this.xLbl                   = new Label();
			this.yLbl                   = new Label();
			this.zLbl                   = new Label();
			this.rotLbl                 = new Label();
			this.scaleLbl               = new Label();
			this.absRelCheck            = new CheckBox();
			this.rotationLockCheck      = new CheckBox();
			this.rotationLockNB         = new SolidWorksImporter.ParsedNumberBox();
			this.natGizmoCheck          = new System.Windows.Forms.CheckBox();
			


			((System.ComponentModel.ISupportInitialize)(this.xTrans)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yTrans)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.zTrans)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rotation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scale)).BeginInit();
			((System.ComponentModel.ISupportInitialize) (this.rotationLockNB)).BeginInit();
			this.SuspendLayout();

			// 
			// rotation
			// 
			this.rotation.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Angle;
			
			this.scale.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Unitless;
			this.rotationLockNB.TypeOfUnits = SolidWorksImporter.UnitsTextBox.UnitType.Angle;
			//
			// slider
			//
			rotationLockNB.HasSlider = true;
			rotationLockNB.AllowAutoFocus = false;
			// 
			// xTrans
			// 
			this.xTrans.DecimalPlaces       = 3;
			this.xTrans.Location            = new System.Drawing.Point(36, 46);
			this.xTrans.Maximum             = new decimal(new int[] {1000000,0,0,0});
			this.xTrans.Minimum             = new decimal(new int[] {1000000,0,0,-2147483648});
			this.xTrans.Name                = "xTrans";
			this.xTrans.Size                = new System.Drawing.Size(130, 20);
			this.xTrans.TabIndex            = 0;
			this.xTrans.ValueChanged        += new EventHandler(this.xTrans_ValueChanged);
			
			// 
			// yTrans
			// 
			this.yTrans.DecimalPlaces       = 3;
			this.yTrans.Location            = new System.Drawing.Point(36, 72);
			this.yTrans.Maximum             = new decimal(new int[] {1000000,0,0,0});
			this.yTrans.Minimum             = new decimal(new int[] {1000000,0,0,-2147483648});
			this.yTrans.Name                = "yTrans";
			this.yTrans.Size                = new System.Drawing.Size(130, 20);
			this.yTrans.TabIndex            = 1;
			this.yTrans.ValueChanged        += new EventHandler(this.yTrans_ValueChanged);
		
			// 
			// zTrans
			// 
			this.zTrans.DecimalPlaces       = 3;
			this.zTrans.Location            = new System.Drawing.Point(36, 98);
			this.zTrans.Maximum             = new decimal(new int[] {1000000,0,0,0});
			this.zTrans.Minimum             = new decimal(new int[] {1000000,0,0,-2147483648});
			this.zTrans.Name                = "zTrans";
			this.zTrans.Size                = new System.Drawing.Size(130, 20);
			this.zTrans.TabIndex            = 2;
			this.zTrans.ValueChanged        += new EventHandler(this.zTrans_ValueChanged);

			// 
			// rotation
			// 
			this.rotation.DecimalPlaces     =   3;
			this.rotation.Location          = new System.Drawing.Point(7, 140);
			this.rotation.Maximum           = new decimal(new int[] {1000000,0,0,0});
			this.rotation.Minimum           = new decimal(new int[] {1000000,0,0,-2147483648});
			this.rotation.Name              = "rotation";
			this.rotation.Size              = new System.Drawing.Size(80, 20);
			this.rotation.TabIndex          = 3;
			this.rotation.ValueChanged      += new EventHandler(this.rotation_ValueChanged);

			// 
			// scale
			// 
			this.scale.DecimalPlaces    = 3;
			
			this.scale.Increment        = new decimal(new int[] {1, 0, 0, 131072});
			this.scale.Location         = new System.Drawing.Point(7, 229);
			this.scale.Maximum          = new decimal(new int[] {100000, 0, 0, 0});
			this.scale.Name             = "scale";
			this.scale.Size             = new System.Drawing.Size(80, 20);
			this.scale.TabIndex         = 4;
			this.scale.Value            = new decimal(new int[] {1, 0, 0, 0});
			this.scale.ValueChanged     += new EventHandler(this.scale_ValueChanged);

			//
			// xScale
			//
			this.xScale.Appearance      = Appearance.Button;
			this.xScale.AutoSize        = true;
			this.xScale.Location        = new System.Drawing.Point(94, 226);
			this.xScale.Name            = "xScale";
			this.xScale.Size            = new System.Drawing.Size(24, 23);
			this.xScale.TabIndex        = 5;
			this.xScale.Text            = "X";
			this.xScale.TextAlign       = ContentAlignment.MiddleCenter;
			this.xScale.UseVisualStyleBackColor = true;
			this.xScale.CheckedChanged  += new EventHandler(this.xScale_CheckedChanged);
		
			//
			// yscale
			//
			this.yScale.Appearance      = Appearance.Button;
			this.yScale.AutoSize        = true;
			this.yScale.Location        = new System.Drawing.Point(118, 226);
			this.yScale.Name            = "yScale";
			this.yScale.Size            = new System.Drawing.Size(24, 23);
			this.yScale.TabIndex        = 6;
			this.yScale.Text            = "Y";
			this.yScale.TextAlign       = ContentAlignment.MiddleCenter;
			this.yScale.UseVisualStyleBackColor = true;
			this.yScale.CheckedChanged  += new EventHandler(this.yScale_CheckedChanged);

			//
			//zScale
			//
			this.zScale.Appearance      = Appearance.Button;
			this.zScale.AutoSize        = true;
			this.zScale.Location        = new System.Drawing.Point(142, 226);
			this.zScale.Name            = "zScale";
			this.zScale.Size            = new System.Drawing.Size(24, 23);
			this.zScale.TabIndex        = 7;
			this.zScale.Text            = "Z";
			this.zScale.TextAlign       = ContentAlignment.MiddleCenter;
			this.zScale.UseVisualStyleBackColor = true;
			this.zScale.CheckedChanged  += new EventHandler(this.zScale_CheckedChanged);


			//
			//zRot
			//
			this.zRot.Appearance        = Appearance.Button;
			this.zRot.AutoSize          = true;
			this.zRot.Location          = new System.Drawing.Point(142, 137);
			this.zRot.Name              = "zRot";
			this.zRot.Size              = new System.Drawing.Size(24, 23);
			this.zRot.TabIndex          = 10;
			this.zRot.Text              = "Z";
			this.zRot.TextAlign         = ContentAlignment.MiddleCenter;
			this.zRot.UseVisualStyleBackColor = true;
			this.zRot.CheckedChanged    += new EventHandler(this.zRot_CheckedChanged);
			
			//
			//yRot
			//
			this.yRot.Appearance        = Appearance.Button;
			this.yRot.AutoSize          = true;
			this.yRot.Location          = new System.Drawing.Point(118, 137);
			this.yRot.Name              = "yRot";
			this.yRot.Size              = new System.Drawing.Size(24, 23);
			this.yRot.TabIndex          = 9;
			this.yRot.Text              = "Y";
			this.yRot.TextAlign         = ContentAlignment.MiddleCenter;
			this.yRot.UseVisualStyleBackColor = true;
			this.yRot.CheckedChanged    += new EventHandler(this.yRot_CheckedChanged);
			//
			//xRot
			//
			this.xRot.Appearance        = Appearance.Button;
			this.xRot.AutoSize          = true;
			this.xRot.Location          = new System.Drawing.Point(94, 137);
			this.xRot.Name              = "xRot";
			this.xRot.Size              = new System.Drawing.Size(24, 23);
			this.xRot.TabIndex          = 8;
			this.xRot.Text              = "X";
			this.xRot.TextAlign         = ContentAlignment.MiddleCenter;
			this.xRot.UseVisualStyleBackColor = true;
			this.xRot.CheckedChanged    += new EventHandler(this.xRot_CheckedChanged);
			//
			// label1
			//
			this.label1.Location        = new System.Drawing.Point(4, 24);
			this.label1.Name            = "label1";
			this.label1.Size            = new System.Drawing.Size(111, 11);
			this.label1.TabIndex        = 11;
			this.label1.Text            = "Translation";
			
			//
			// xLbl
			//
			this.xLbl.AutoSize          = true;
			this.xLbl.Location          = new System.Drawing.Point(12, 48);
			this.xLbl.Name              = "xLbl";
			this.xLbl.Size              = new System.Drawing.Size(14, 13);
			this.xLbl.TabIndex          = 12;
			this.xLbl.Text              = "X";
			//
			// yLbl
			//
			this.yLbl.AutoSize          = true;
			this.yLbl.Location          = new System.Drawing.Point(12, 74);
			this.yLbl.Name              = "yLbl";
			this.yLbl.Size              = new System.Drawing.Size(14, 13);
			this.yLbl.TabIndex          = 13;
			this.yLbl.Text              = "Y";
			//
			// zLbl
			//
			this.zLbl.AutoSize          = true;
			this.zLbl.Location          = new System.Drawing.Point(12, 100);
			this.zLbl.Name              = "zLbl";
			this.zLbl.Size              = new System.Drawing.Size(14, 13);
			this.zLbl.TabIndex          = 14;
			this.zLbl.Text              = "Z";
			//
			// rotLbl
			// 
			this.rotLbl.Location        = new System.Drawing.Point(4, 123);
			this.rotLbl.Name            = "rotLbl";
			this.rotLbl.Size            = new System.Drawing.Size(47, 11);
			this.rotLbl.TabIndex        = 15;
			this.rotLbl.Text            = "Rotation";
			//
			// scaleLbl
			//
			this.scaleLbl.Location      = new System.Drawing.Point(3, 215);
			this.scaleLbl.Name          = "scaleLbl";
			this.scaleLbl.Size          = new System.Drawing.Size(34, 11);
			this.scaleLbl.TabIndex      = 16;
			this.scaleLbl.Text          = "Scale";

			
			// 
			// absRelCheck
			// 
			this.absRelCheck.AutoSize   = true;
			this.absRelCheck.Location   = new System.Drawing.Point(95, 23);
			this.absRelCheck.Name       = "absRelCheck";
			this.absRelCheck.Size       = new System.Drawing.Size(67, 17);
			this.absRelCheck.TabIndex   = 17;
			this.absRelCheck.Text       = "Absolute";
			this.absRelCheck.UseVisualStyleBackColor = true;
			this.absRelCheck.CheckedChanged += new EventHandler(this.checkBox1_CheckedChanged);
		
			// 
			// rotationLockCheck
			// 
			this.rotationLockCheck.Location         = new System.Drawing.Point(7, 167);
			this.rotationLockCheck.Margin           = new System.Windows.Forms.Padding(4);
			this.rotationLockCheck.Name             = "rotationLockCheck";
			this.rotationLockCheck.Size             = new System.Drawing.Size(160, 17);
			this.rotationLockCheck.TabIndex         = 19;
			this.rotationLockCheck.Text             = "rotSnap";
			this.rotationLockCheck.UseVisualStyleBackColor = true;
			this.rotationLockCheck.CheckedChanged   += new EventHandler(this.rotationLockCheck_CheckedChanged);
			//
			// rotationLockNB
			//
			this.rotationLockNB.DecimalPlaces =   2;
			this.rotationLockNB.Location =          new System.Drawing.Point(36, 185);
			this.rotationLockNB.Margin =            new System.Windows.Forms.Padding(4);
			this.rotationLockNB.Maximum =           new decimal(new int[] {360,0,0,0});
			this.rotationLockNB.Name =              "rotationLockNB";
			this.rotationLockNB.Size =              new System.Drawing.Size(130, 20);
			this.rotationLockNB.TabIndex =          18;
			this.rotationLockNB.ValueChanged +=     new System.EventHandler(rotationLockNB_ValueChanged);
			//
			//naturalGizmoOrientation checkbox
			//
			this.natGizmoCheck.Location             = new System.Drawing.Point(7, 4);
			this.natGizmoCheck.Name                 = "natGizmoCheck";
			this.natGizmoCheck.Size                 = new System.Drawing.Size(159, 17);
			this.natGizmoCheck.TabIndex             = 20;
			this.natGizmoCheck.Text                 = "Natural Orientation";
			this.natGizmoCheck.UseVisualStyleBackColor = true;
			this.natGizmoCheck.CheckedChanged       += new EventHandler(this.natGizmoCheck_CheckedChanged);
			// 
			// UITriadPlacement
			// 
			this.AutoScaleDimensions    = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode          = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.natGizmoCheck);
			this.Controls.Add(this.rotationLockCheck);
			this.Controls.Add(this.rotationLockNB);
			this.Controls.Add(this.scale);
			this.Controls.Add(this.rotation);
			this.Controls.Add(this.xTrans);	
			this.Controls.Add(this.absRelCheck);
			this.Controls.Add(this.scaleLbl);
			this.Controls.Add(this.rotLbl);
			this.Controls.Add(this.zLbl);
			this.Controls.Add(this.yLbl);
			this.Controls.Add(this.xLbl);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.zRot);
			this.Controls.Add(this.yRot);
			this.Controls.Add(this.xRot);
			this.Controls.Add(this.zScale);
			this.Controls.Add(this.yScale);
			this.Controls.Add(this.xScale);
			this.Controls.Add(this.zTrans);	
			this.Controls.Add(this.yTrans);
			this.Name                               = "UITriadPlacement";
			this.Size                               = new System.Drawing.Size(173, 255);
			((System.ComponentModel.ISupportInitialize)(this.xTrans)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yTrans)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.zTrans)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scale)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rotationLockNB)).EndInit();


			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
		/// <summary>
		/// Looked up again on every access rather than cached. It is null when no selection command
		/// mode is active, so every caller checks for null.
		/// </summary>
		private TeltaZo.Platform.TransformGizmo TransGizmo 
		{
			get
			{
				VPGASubObjectSelectionCmdMode cmdMode = Global.GetSelectionCmdMode();
				if (cmdMode != null)
					return cmdMode.XFormGizmo;
				
				return null;
			}
		}
		private VPGASubObjectSelectionCmdMode SelectionMode
		{
			get
			{
				VPGASubObjectSelectionCmdMode selMode = Global.GetSelectionCmdMode();
				   
				return selMode;
			}
		}

		// internal flags
		bool m_insideValChanged = false;
		/// <summary>
		/// Rotation box value that has already been applied to the gizmo, so only the difference is
		/// rotated. Example: the box goes from 30 to 45 while this holds 30, so the gizmo turns 15
		/// and this becomes 45.
		/// </summary>
		double m_origRot = 0;
		/// <summary>
		/// Mirrors absRelCheck. When true, the translation boxes hold target origin coordinates.
		/// When false, they hold one-shot offsets that reset to 0 after each apply.
		/// </summary>
		bool m_useAbsoluteTrans = false;
		/// <summary>
		/// Gizmo scale seen by the last UpdatePlacement. Comparing the next scale against it shows
		/// which axes are being scaled.
		/// </summary>
		IwVector3d m_lastScale = new IwVector3d(1,1,1);
		/// <summary>
		/// Snap angle restored when rotation snapping is switched back on. It starts at 45 for each
		/// new panel.
		/// </summary>
		double m_lastRotSnap = 45;
		/// <summary>
		/// Axis of the last edit of each kind, or -1 for none. An edit on the same axis passes
		/// false to UpdateTransformGizmo, and a first edit or a change of axis passes true.
		/// </summary>
		int m_transAxis = -1;
		int m_rotAxis = -1;
		int m_scaleAxis = -1;
		

		/// <summary>
		/// Sets the rotation snap state first, then the localized texts, then the default values.
		/// Setting these values fires the handlers, and the transform handlers return early unless
		/// an object with a non-empty selection is being edited.
		/// </summary>
		public UITriadPlacement()
		{
			InitializeComponent();
			this.BackColor          = SubdivisionEditor.Addin.backColor;
			
			//check whether or not Rot snap is active(locked) via static UsingRotationLock bool,
			//this keeps checkbox checked on-click events.
			if(UsingRotationLock){
				rotationLockNB.Value = (decimal)m_lastRotSnap; 
				// A remembered angle of zero or less leaves snapping unchecked. Checking the box
				// fires rotationLockCheck_CheckedChanged, which writes UsingRotationLock and
				// pushes the angle to the selection mode.
				rotationLockCheck.Checked = m_lastRotSnap > IwMath.EffectiveZero;
			}
			else{
				rotationLockNB.Value = 0;
				rotationLockCheck.Checked = false;
			}			
			rotationLockNB.Enabled = UsingRotationLock;
		
			SetText();

			rotation.Value      = 0;
			// Z is the default rotation and scale axis. Checking zRot also runs
			// ResetNumberBoxes(false) through its handler.
			zRot.Checked        = true;
			zScale.Checked      = true;

			xTrans.Value        = 0;
			yTrans.Value        = 0;
			zTrans.Value        = 0;

			xTrans.ForceUpdateOnLostFocus   = false;
			yTrans.ForceUpdateOnLostFocus   = false;
			zTrans.ForceUpdateOnLostFocus   = false;
			rotation.ForceUpdateOnLostFocus = false;
			scale.ForceUpdateOnLostFocus    = false;

			rotation.AllowAutoFocus         = false;
			scale.AllowAutoFocus            = false;
			xTrans.AllowAutoFocus           = false;
			yTrans.AllowAutoFocus           = false;
			zTrans.AllowAutoFocus           = false;
		}

		/// <summary>
		/// Replaces the designer's placeholder texts with localized strings and attaches one
		/// tooltip provider to every control. It is called once, from the constructor.
		/// </summary>
		private void SetText()
		{
			rotLbl.Text             = CommandStrings.UITriad_Rotation_Lbl;
			scaleLbl.Text           = CommandStrings.UITriad_Scale_Lbl;
			label1.Text             = CommandStrings.UITriad_Translation;
			absRelCheck.Text        = CommandStrings.UITriad_Absolute_Lbl;
			rotationLockCheck.Text  = CommandStrings.UIAdvTriad_RotSnap;
			natGizmoCheck.Text      = CommandStrings.UITriad_Natural_Lbl;
		
			IwToolTip tt = new IwToolTip();
			tt.SetToolTip(xTrans, CommandStrings.UITriad_MoveX_Tip);
			tt.SetToolTip(yTrans, CommandStrings.UITriad_MoveY_Tip);
			tt.SetToolTip(zTrans, CommandStrings.UITriad_MoveZ_Tip);
			tt.SetToolTip(rotation, CommandStrings.UITriad_Rotation_Tip);
			tt.SetToolTip(rotLbl, CommandStrings.UITriad_Rotation_Tip);
			tt.SetToolTip(xRot, CommandStrings.UITriad_Rotation_Tip);
			tt.SetToolTip(yRot, CommandStrings.UITriad_Rotation_Tip);
			tt.SetToolTip(zRot, CommandStrings.UITriad_Rotation_Tip);
			tt.SetToolTip(scale, CommandStrings.UITriad_Scale_Tip);
			tt.SetToolTip(scaleLbl, CommandStrings.UITriad_Scale_Tip);
			tt.SetToolTip(xScale, CommandStrings.UITriad_Scale_Tip);
			tt.SetToolTip(yScale, CommandStrings.UITriad_Scale_Tip);
			tt.SetToolTip(zScale, CommandStrings.UITriad_Scale_Tip);
			tt.SetToolTip(absRelCheck, CommandStrings.UITriad_Absolute_Tip);
			tt.SetToolTip(rotationLockCheck, CommandStrings.UITriad_RotationCheck);
			tt.SetToolTip(rotationLockNB, CommandStrings.UITriad_RotationDeg);
			tt.SetToolTip(natGizmoCheck, CommandStrings.UITriad_Natural_Tip);
		}
		/// <summary>
		/// Does nothing unless a VPGASubDObject with a non-empty selection is being edited. Auto
		/// focus is allowed only while the placement is applied.
		/// </summary>
		private void xTrans_ValueChanged(object sender, System.EventArgs e)
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;

			try
			{
				xTrans.AllowAutoFocus  = true;

				SetPlacement (IwAxisType.IW_XA);
			}
			finally
			{
				// In relative mode the box is cleared after applying, so each entry moves the
				// gizmo by that amount once. Selecting all the text lets the next typed value
				// replace it.
				if (!m_useAbsoluteTrans)
				{
					xTrans.Text = "0";
					xTrans.TextBox.ForceNextSetValue(0);
				}

				xTrans.TextBox.Select(0,xTrans.Text.Length);
				xTrans.AllowAutoFocus           = false;
			}
		}
		/// <summary>
		/// Same flow as xTrans_ValueChanged, for the Y axis.
		/// </summary>
		private void yTrans_ValueChanged(object sender, System.EventArgs e)
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;
			try
			{
				yTrans.AllowAutoFocus  = true;

				SetPlacement (IwAxisType.IW_YA);
			}
			finally
			{
				if (!m_useAbsoluteTrans)
				{
					yTrans.Text = "0";
					yTrans.TextBox.ForceNextSetValue(0);
				}

				yTrans.TextBox.Select(0,yTrans.Text.Length);
				yTrans.AllowAutoFocus           = false;
			}
		}
		/// <summary>
		/// Same flow as xTrans_ValueChanged, for the Z axis.
		/// </summary>
		private void zTrans_ValueChanged(object sender, System.EventArgs e)
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;
			try
			{
				zTrans.AllowAutoFocus  = true;

				SetPlacement (IwAxisType.IW_ZA);
			}
			finally
			{
				if (!m_useAbsoluteTrans)
				{
					zTrans.Text = "0";
					zTrans.TextBox.ForceNextSetValue(0);
				}

				zTrans.TextBox.Select(0,zTrans.Text.Length);
				zTrans.AllowAutoFocus           = false;
			}
		}
		/// <summary>
		/// Clears the translation and scale axis memory and the gizmo's last scale before rotating,
		/// so the rotation starts from an unscaled state.
		/// </summary>
		private void rotation_ValueChanged(object sender, System.EventArgs e)
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;
			
			m_transAxis = -1;
			m_scaleAxis = -1;

			scale.Value = 1;
			TransformGizmo gizmo = TransGizmo as TransformGizmo;
			if(gizmo!= null)
				gizmo.ResetLastScale();
					
			rotation.AllowAutoFocus         = true;

			// The previous flag value is restored in finally rather than cleared, so a nested call
			// leaves an outer guard in place.
			bool prevInsideValChanged = m_insideValChanged;
			bool updateRotOrigin = true;
			try
			{
				if (!m_insideValChanged && (gizmo != null))
				{
					m_insideValChanged = true;
					double d;
					if (Double.TryParse(rotation.Value.ToString(), out d))
					{
						// Only the change since the last applied value is rotated, because the
						// gizmo keeps the earlier rotation.
						double dOffset = d-m_origRot;
						m_origRot = d;

						IwAxis2Placement pl = gizmo.LocalPlacement;

						IwVector3d axis;
						// Rotation axes are checked in the order X, then Y. Z is used when zRot is
						// checked or when no rotation axis is checked.
						if (xRot.Checked)
						{
							if (m_rotAxis == 0)
								updateRotOrigin = false;
							m_rotAxis = 0;
							axis = pl.XAxis;
						}
						else if (yRot.Checked)
						{
							if (m_rotAxis == 1)
								updateRotOrigin = false;

							m_rotAxis = 1;
							axis = pl.YAxis;
						}
						else
						{
							if (m_rotAxis == 2)
								updateRotOrigin = false;

							m_rotAxis = 2;
							axis = pl.ZAxis;
						}

						// Rotates about the gizmo's own local axis, through its current origin.
						gizmo.RotateAboutAxis(dOffset,pl.Origin,axis);

						VPGASubObjectSelectionCmdMode cmd = Global.GetSelectionCmdMode();
						if (cmd != null)
						{
							cmd.UpdateTransformGizmo(gizmo.DisplayNode, gizmo, updateRotOrigin);
							cmd.SnapGizmoPlacementToSelection(false, false);
						
							SwUICallback.RefreshStatusBarText();
							UICallback.RepaintMainWindow();
						}
						
					}
				}
			}
			finally
			{
				m_insideValChanged = prevInsideValChanged;
				rotation.TextBox.Select(0,rotation.Text.Length);
				rotation.AllowAutoFocus         = false;
			}
		}

		/// <summary>
		/// Starts a scale edit by zeroing the rotation box, m_origRot and the gizmo's locked angle,
		/// so a later rotation is not measured from a stale angle.
		/// </summary>
		private void scale_ValueChanged(object sender, System.EventArgs e)
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;

			m_rotAxis = -1;
			m_transAxis = -1;

			rotation.Value = 0;
			m_origRot = 0;
			TransformGizmo gizmo = TransGizmo as TransformGizmo;
			if(gizmo != null)
				gizmo.lockedTotalAngle = 0;

			bool prevInsideValChanged = m_insideValChanged;
			bool updateScaleInitPlacement = true;
			try
			{
				if (!m_insideValChanged && (gizmo!= null))
				{
					m_insideValChanged = true;

					// Only the checked axes get the typed amount, and the others stay at 1.
					// Example: X and Z checked with 2 gives (2,1,2) and mask 0x05. With no axis
					// checked the scale stays (1,1,1) and the mask is 0.
					IwVector3d sc  = new IwVector3d(1,1,1);
					double d;
					if (Double.TryParse(scale.Value.ToString(), out d))
					{
						double scaleAmt = d;

						int axis = 0;

						if (xScale.Checked)
						{
							sc.x *= scaleAmt;
							axis |= 0x01;
						}
						if (yScale.Checked)
						{
							sc.y *= scaleAmt;
							axis |= 0x02;
						}
						if (zScale.Checked)
						{
							sc.z *= scaleAmt;
							axis |= 0x04;
						}
						// A repeated mask passes false to UpdateTransformGizmo. A new combination
						// passes true.
						if (m_scaleAxis == axis)
							updateScaleInitPlacement = false;
						m_scaleAxis = axis;
					}

					if (obj != null)
					{
						// A placement holding only the scale vector, applied to the gizmo as a
						// delta.
						IwAxis2Placement newPl  = new IwAxis2Placement(false);
						newPl.Scale             = sc;

						newPl.ForceScaling();

						gizmo.SetDeltaPlacement (newPl);
						
						obj.Invalidate (TeltaZo.Power.ValidationTypes.ALL_TYPES);

						VPGASubObjectSelectionCmdMode cmd = Global.GetSelectionCmdMode();
						if (cmd != null)
						{
							cmd.UpdateTransformGizmo(gizmo.DisplayNode, gizmo, updateScaleInitPlacement);
							cmd.SnapGizmoPlacementToSelection(false, false);
						}
						SwUICallback.RefreshStatusBarText();
						UICallback.RepaintMainWindow();
					}
				}
			}
			finally
			{
				m_insideValChanged = prevInsideValChanged;
			}
		}

		/// <summary>
		/// Copies the gizmo's state into the boxes. The guard flag keeps the resulting ValueChanged
		/// events from applying transforms. Auto focus goes to the boxes of the handles in use and
		/// is turned off again for all of them in finally.
		/// </summary>
		public void UpdatePlacement()
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;
			
			bool prevInsideValChanged = m_insideValChanged;

			try
			{
				TransformGizmo gizmo = TransGizmo as TransformGizmo;
				if (!m_insideValChanged && (gizmo != null))
				{
					m_insideValChanged = true;

					IwAxis2Placement pl = gizmo.LocalPlacement;

	#region Translation Values
					// In absolute mode the boxes show the gizmo origin in the importer's units. A
					// plane handle gives focus to both of its axes, for example xy gives focus to
					// X and Y.
					if (m_useAbsoluteTrans)
					{
						if (gizmo.xTransformSelected || gizmo.xyTransformSelected || gizmo.zxTransformSelected)
							xTrans.AllowAutoFocus = true;
						if (gizmo.yTransformSelected || gizmo.xyTransformSelected || gizmo.yzTransformSelected)
							yTrans.AllowAutoFocus = true;
						if (gizmo.zTransformSelected || gizmo.zxTransformSelected || gizmo.yzTransformSelected)
							zTrans.AllowAutoFocus = true;

						xTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(pl.Origin.x);
						yTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(pl.Origin.y);
						zTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(pl.Origin.z);
					}
					else
					{
						// In relative mode any translate handle first zeroes all three boxes. A
						// single-axis handle then shows totalAxisMove in its own box, and a plane
						// handle fills all three from totalDualAxisMove.
						if (gizmo.xTransformSelected || gizmo.yTransformSelected || gizmo.zTransformSelected ||
							gizmo.xyTransformSelected || gizmo.yzTransformSelected || gizmo.zxTransformSelected)
						{
							xTrans.Value = 0;
							yTrans.Value = 0;
							zTrans.Value = 0;
						}

						if (gizmo.xTransformSelected)
						{
							xTrans.AllowAutoFocus = true;
							xTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(gizmo.totalAxisMove);
						}
						if (gizmo.yTransformSelected)
						{
							yTrans.AllowAutoFocus = true;
							yTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(gizmo.totalAxisMove);
						}
						if (gizmo.zTransformSelected)
						{
							zTrans.AllowAutoFocus = true;
							zTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(gizmo.totalAxisMove);
						}

						if (gizmo.xyTransformSelected || gizmo.yzTransformSelected || gizmo.zxTransformSelected)
						{
							xTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(gizmo.totalDualAxisMove.x);
							yTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(gizmo.totalDualAxisMove.y);
							zTrans.Value = (decimal) SwUtilities.IwToSwUnitValConvert(gizmo.totalDualAxisMove.z);
						}
					}
	#endregion

	#region Scaling
					if (gizmo.xScaleSelected || gizmo.yScaleSelected || gizmo.zScaleSelected || 
						gizmo.xyzScaleSelected || gizmo.xyScaleSelected|| gizmo.yzScaleSelected || gizmo.zxScaleSelected)
						scale.AllowAutoFocus = true;

					// Axes whose scale changed since the last call become checked. Example: last
					// (1,1,1) and now (1.5,1,1.5) checks X and Z and shows 1.5. If nothing
					// changed, the current checks stay and the box takes no focus.
					IwVector3d sel = gizmo.GetLastScale();

					bool xscaleLocked = xScale.Checked;
					bool yscaleLocked = yScale.Checked;
					bool zscaleLocked = zScale.Checked;

					bool makeXScaleSelect = !IwMath.AreSame(m_lastScale.x, sel.x);
					bool makeYScaleSelect = !IwMath.AreSame(m_lastScale.y, sel.y);
					bool makeZScaleSelect = !IwMath.AreSame(m_lastScale.z, sel.z);
					if (!makeXScaleSelect && !makeZScaleSelect && !makeYScaleSelect)
					{
						makeXScaleSelect    = xscaleLocked;
						makeYScaleSelect    = yscaleLocked;
						makeZScaleSelect    = zscaleLocked;

						scale.AllowAutoFocus= false;
					}
					
					xScale.Checked          = makeXScaleSelect;
					yScale.Checked          = makeYScaleSelect;
					zScale.Checked          = makeZScaleSelect;

					m_lastScale             = sel;

					double scaleVal;
					// The shown value comes from the first checked axis in X, Y, Z order, and from
					// Z when none is checked.
					if(xScale.Checked)
						scaleVal = sel.x;
					else if(yScale.Checked)
						scaleVal = sel.y;
					else
						scaleVal = sel.z;

					// Zero, negative or near-zero scales are shown as 1.
					if(scaleVal < IwMath.EffectiveZeroSquareRoot)
						scaleVal = 1;

					scale.Value = (decimal) scaleVal;
	#endregion

	#region Rotation
					// The rotation checks follow the selected rotate handle. When no rotate handle
					// is selected, the current checks are kept.
					if (gizmo.xRotateSelected || gizmo.yRotateSelected || gizmo.zRotateSelected)
						rotation.AllowAutoFocus = true;

					bool xrotLocked = xRot.Checked;
					bool yrotLocked = yRot.Checked;
					bool zrotLocked = zRot.Checked;

					bool makeXRotSelect = gizmo.xRotateSelected;
					bool makeYRotSelect = gizmo.yRotateSelected;
					bool makeZRotSelect = gizmo.zRotateSelected;

					if (!makeXRotSelect && !makeYRotSelect && !makeZRotSelect)
					{
						makeXRotSelect          = xrotLocked;
						makeYRotSelect          = yrotLocked;
						makeZRotSelect          = zrotLocked;

						rotation.AllowAutoFocus = false;
					}

					xRot.Checked            = makeXRotSelect;
					yRot.Checked            = makeYRotSelect;
					zRot.Checked            = makeZRotSelect;

					// Shows the gizmo's locked total angle, not m_origRot.
					rotation.Value = (decimal) gizmo.lockedTotalAngle;
	#endregion
				}
			}
			finally
			{
				m_insideValChanged      = prevInsideValChanged;

				xTrans.AllowAutoFocus   = false;
				yTrans.AllowAutoFocus   = false;
				zTrans.AllowAutoFocus   = false;
				rotation.AllowAutoFocus = false;
				scale.AllowAutoFocus    = false;
			}
		}

		/// <summary>
		/// Applies a translation along one axis, after resetting the rotation and scale boxes,
		/// m_origRot and the gizmo's scale and angle history. All three boxes are parsed, but
		/// relative mode uses only the edited axis.
		/// </summary>
		private void SetPlacement(IwAxisType axis)
		{
			VPGASubDObject obj = Global.GetEditObject() as VPGASubDObject;
			if (obj == null || obj.AbsExecutive == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection == null || obj.AbsExecutive.CurrentSelection.GetSelectionCount() == 0)
				return;

			m_rotAxis = -1;
			m_scaleAxis = -1;

			scale.Value = 1;
			rotation.Value = 0;
			m_origRot = 0;

			TransformGizmo gizmo = TransGizmo as TransformGizmo;
			if(gizmo!= null)
			{
				gizmo.ResetLastScale();
				gizmo.lockedTotalAngle = 0;
			}

			bool prevInsideValChanged = m_insideValChanged;
			bool updateTransInitPlacement = true;
			try
			{
				if (!m_insideValChanged && (gizmo!= null))
				{
					m_insideValChanged = true;

					double x;
					if (Double.TryParse(xTrans.Value.ToString(), out x))
					{
						double y;
						if (Double.TryParse(yTrans.Value.ToString(), out y))
						{
							double z;
							if (Double.TryParse(zTrans.Value.ToString(), out z))
							{
								if (m_transAxis == (int) axis)
									updateTransInitPlacement = false;
								m_transAxis = (int) axis;

								// The move direction is the gizmo's local axis. Any axis other
								// than X or Y counts as Z.
								IwVector3d dir;
								if (axis == IwAxisType.IW_XA)
								{
									IwAxis2Placement pl = gizmo.LocalPlacement;
									dir = pl.GetXAxis();
								}								
								else if (axis == IwAxisType.IW_YA)
								{
									IwAxis2Placement pl = gizmo.LocalPlacement;
									dir = pl.GetYAxis();
								}
								else
								{
									dir = gizmo.LocalPlacement.GetZAxis();
								}

								IwVector3d newPos;
								// The target coordinates are converted to internal units and the
								// current origin is subtracted, so the delta moves the gizmo
								// exactly to the target. Example: origin (10,0,0) and target
								// (12,0,0) give a delta of (2,0,0).
								if (m_useAbsoluteTrans)
								{
									IwVector3d newAbsPos = new IwVector3d(
										SwUtilities.SwToIwUnitValConvert(x),
										SwUtilities.SwToIwUnitValConvert(y),
										SwUtilities.SwToIwUnitValConvert(z));

									IwAxis2Placement pl = gizmo.LocalPlacement;
									newPos =  newAbsPos - pl.Origin;
								}
								else
								{
									// The offset's length is laid along the local axis with the
									// offset's sign. Example: x = -5 gives a length of 5
									// (converted) times -1 times the local X axis. Values below
									// EffectiveZero count as negative.
									int direction = 1;
									IwVector3d dispVec = new IwVector3d(0,0,0);
									if (axis == IwAxisType.IW_XA)
									{
										dispVec.x = SwUtilities.SwToIwUnitValConvert(x);
										direction = x < IwMath.EffectiveZero ? -1 : 1;
									}
									else if (axis == IwAxisType.IW_YA)
									{
										dispVec.y = SwUtilities.SwToIwUnitValConvert(y);
										direction = y < IwMath.EffectiveZero ? -1 : 1;
									}
									else
									{
										dispVec.z = SwUtilities.SwToIwUnitValConvert(z);
										direction = z < IwMath.EffectiveZero ? -1 : 1;
									}

									newPos =  dispVec.Length() * dir * direction;
								}

								if (obj != null)
								{
									IwAxis2Placement newPl  = new IwAxis2Placement(newPos);
								
									gizmo.SetDeltaPlacement (newPl);
						
									obj.Invalidate (TeltaZo.Power.ValidationTypes.ALL_TYPES);

									VPGASubObjectSelectionCmdMode cmd = Global.GetSelectionCmdMode();
									if (cmd != null)
									{
										cmd.UpdateTransformGizmo(gizmo.DisplayNode, gizmo, updateTransInitPlacement);
										cmd.SnapGizmoPlacementToSelection(false, false);
									}
									UICallback.RepaintMainWindow();
									SwUICallback.RefreshStatusBarText();
								}
							}
						}
					}
				}
			}
			finally
			{
				m_insideValChanged = prevInsideValChanged;
			}
		}
	   
		/// <summary>
		/// Makes the rotation toggles behave like radio buttons, though all three may end up
		/// unchecked. Each change resets the rotation and scale boxes but keeps the translation.
		/// </summary>
		private void zRot_CheckedChanged(object sender, System.EventArgs e)
		{
			if (zRot.Checked == true)
			{
				xRot.Checked = false;
				yRot.Checked = false;
			}
			ResetNumberBoxes(false);
			
		}

		private void yRot_CheckedChanged(object sender, System.EventArgs e)
		{
			if (yRot.Checked == true)
			{
				xRot.Checked = false;
				zRot.Checked = false;
			}
			ResetNumberBoxes(false);
			
		}

		private void xRot_CheckedChanged(object sender, System.EventArgs e)
		{
			if (xRot.Checked == true)
			{
				yRot.Checked = false;
				zRot.Checked = false;
			}
			ResetNumberBoxes(false);
			
		}

		/// <summary>
		/// Scale toggles are independent, so any combination can be checked. A change only resets
		/// the rotation and scale boxes.
		/// </summary>
		private void xScale_CheckedChanged(object sender, System.EventArgs e)
		{
			ResetNumberBoxes(false);
		}

		private void yScale_CheckedChanged(object sender, System.EventArgs e)
		{
			ResetNumberBoxes(false);
		}

		private void zScale_CheckedChanged(object sender, System.EventArgs e)
		{
			ResetNumberBoxes(false);
		}

		/// <summary>
		/// Switching to relative mode zeroes the translation boxes. UpdatePlacement then refreshes
		/// all boxes, and in absolute mode that means showing the gizmo origin.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			m_useAbsoluteTrans = absRelCheck.Checked;
			
			if(!m_useAbsoluteTrans)
			{
				xTrans.Value    = 0;
				yTrans.Value    = 0;
				zTrans.Value    = 0;
			}
			
			UpdatePlacement();
		}

		/// <summary>
		/// The scale and rotation boxes are reset under the guard flag, so their handlers apply no
		/// transform. The translation boxes are written outside the guard.
		/// </summary>
		public void ResetNumberBoxes(bool resetTranslation = true)
		{
			if (resetTranslation)
			{
				xTrans.Value        = 0;
				yTrans.Value        = 0;
				zTrans.Value        = 0;
			}

			bool prevInsideValChanged = m_insideValChanged;
			try
			{
				m_insideValChanged  = true;
				scale.Value         = 1;
				rotation.Value      = 0;
			}
			finally
			{
				m_insideValChanged  = prevInsideValChanged;
			}

			// Clears the stored scale, angle and axis history, so the next edit on any axis passes
			// true to UpdateTransformGizmo.
			m_lastScale         = new IwVector3d(1,1,1);
			m_origRot           = 0;

			TransformGizmo gizmo  = TransGizmo as TransformGizmo;
			if(gizmo!= null)
			{
				gizmo.ResetLastScale();
				gizmo.lockedTotalAngle = 0;
			}

			m_transAxis         = -1;
			m_rotAxis           = -1;
			m_scaleAxis         = -1;
		}

		/// <summary>
		/// Clears the offsets only in relative mode, because absolute boxes hold coordinates. It
		/// then calls ResetMouseHeld on the active selection command mode, if there is one.
		/// </summary>
		public void ResetIfRelative()
		{
			if(!m_useAbsoluteTrans)
			{
				xTrans.Value    = 0; 
				yTrans.Value    = 0; 
				zTrans.Value    = 0;
			}

			VPGASubObjectSelectionCmdMode cmdMode = Global.GetSelectionCmdMode();
			if (cmdMode != null)
				cmdMode.ResetMouseHeld();
		}



		/// <summary>
		/// Pushes the snap angle to the selection mode's RotationLockDivide. Without a selection
		/// mode the value stays only in the box.
		/// </summary>
		private void rotationLockNB_ValueChanged(object sender, System.EventArgs e)
		{
			try
			{
		
				if(SelectionMode != null)
				{
					double d;
					Double.TryParse(rotationLockNB.Value.ToString(), out d);
					SelectionMode.RotationLockDivide = d;
				}
			}
			catch (System.Exception)
			{}
		
		
		}

		/// <summary>
		/// Switching snapping on restores the remembered angle to the box and the selection mode.
		/// Switching it off first stores the box's angle and then sets the box to 0, which reaches
		/// RotationLockDivide through rotationLockNB_ValueChanged. Example: with 15 in the box,
		/// unchecking stores 15 and rechecking restores 15.
		/// </summary>
		private void rotationLockCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			UsingRotationLock               = rotationLockCheck.Checked;
			rotationLockNB.Enabled          = UsingRotationLock;
			if(UsingRotationLock)
			{
				rotationLockNB.Value        = (decimal)m_lastRotSnap;
				if(SelectionMode != null)
				{ SelectionMode.RotationLockDivide  = m_lastRotSnap;}
			}
			else
			{
				double d;
				Double.TryParse(rotationLockNB.Value.ToString(), out d);
				m_lastRotSnap               = d;
				rotationLockNB.Value        = 0;
			}
		}

		/// <summary>
		/// Forwards the natural orientation choice to the selection mode. The choice is dropped
		/// when no selection mode is active.
		/// </summary>
		private void natGizmoCheck_CheckedChanged(object sender, System.EventArgs e)
		{
			if(SelectionMode != null)
			{SelectionMode.UseNaturalGizmoOrientation = natGizmoCheck.Checked;}
		}

		
	}
}
