/*
 * A WinForms panel that turns surfaces read from SolidWorks into one polygon mesh and uses it as
 * the subdivision object's control mesh, with options stored per surface. SampleSurface loads the
 * surface records into m_surfData, copies the current options into records flagged for it, selects
 * the last record, builds a B-spline for each record and asks for an update. UpdateInternal swaps
 * in a fresh mesh and fills it, one grid of quads per surface. The controls edit the record at
 * position m_selectedIndex, and m_blockUpdate stops change handlers from writing back or
 * rebuilding while code itself sets the controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Poly;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.IwExec;
using TeltaZo.VPGA;
using TeltaZo.Solidworks;
using TeltaZo.Platform;

namespace SolidWorksImporter
{
  /// <summary>
  /// Summary description for UISurfaceConversion.
  /// </summary>
  public class UISurfaceConversion : UIPrimitiveBase
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.CheckBox boundaryKnotsCheck;
    private System.Windows.Forms.CheckBox approxCheck;
    private System.Windows.Forms.Label cpULabel;
    private System.Windows.Forms.Label cpVLabel;
    private System.Windows.Forms.NumericUpDown cpUNumberBox;
    private System.Windows.Forms.NumericUpDown cpVNumberBox;
    private System.Windows.Forms.CheckBox flipNormalsCheck;
    private System.Windows.Forms.CheckBox sewCheck;
    private System.Windows.Forms.CheckBox showBodyCheck;
    /// <summary>
    /// Records are keyed by face ID (see m_swFaceID lookups) but are mostly reached by position
    /// through ElementAt, so positions follow the dictionary's enumeration order.
    /// </summary>
    private Dictionary<int, SurfaceData> m_surfData = null;
    private bool m_addBoundaryKnots = false;
    private bool m_approximateSurface = false;
    private bool m_flipNormals = false;
    private bool m_sewResult = false;
    /// <summary>
    /// Lets SetCountsInUI fill the spin boxes once even while approximation is off.
    /// </summary>
    private bool m_hasInitCounts = false;
    /// <summary>
    /// Written in MakeSubDsFromIwSurfaces when a periodic direction raises its count; SetCountsInUI
    /// declares locals of the same names and does not read these fields.
    /// </summary>
    private int UCount;
    private int VCount;
    /// <summary>
    /// Last values taken from the spin boxes; SetDataFromUI and SetDataFromUIAtIndex copy them into
    /// records.
    /// </summary>
    private int approxUCount;
    private int approxVCount;
    /// <summary>
    /// Set around code that changes controls, so the change handlers neither write into records nor
    /// call UpdatePrimitive.
    /// </summary>
    private bool m_blockUpdate = false;
    /// <summary>
    /// Stays -1 until SampleSurface finds at least one record.
    /// </summary>
    private int m_selectedIndex = -1;
    private bool m_showBodyOnEdit = true;

    /// <summary>
    /// m_subD must be set before InitControls, which does nothing when it is null and otherwise
    /// samples surfaces and builds geometry during construction.
    /// </summary>
    public UISurfaceConversion(VPGASubDObject subD)
    {
      m_subD = subD;

      InitializeComponent();

      BackColor = SubdivisionEditor.Addin.backColor;

      this.InitControls();
      SetToolTips();
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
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
        this.boundaryKnotsCheck = new System.Windows.Forms.CheckBox();
        this.approxCheck = new System.Windows.Forms.CheckBox();
        this.cpULabel = new System.Windows.Forms.Label();
        this.cpVLabel = new System.Windows.Forms.Label();
        this.cpUNumberBox = new System.Windows.Forms.NumericUpDown();
        this.cpVNumberBox = new System.Windows.Forms.NumericUpDown();
        this.flipNormalsCheck = new System.Windows.Forms.CheckBox();
        this.sewCheck = new System.Windows.Forms.CheckBox();
        this.showBodyCheck = new System.Windows.Forms.CheckBox();
        ((System.ComponentModel.ISupportInitialize)(this.cpUNumberBox)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.cpVNumberBox)).BeginInit();
        this.SuspendLayout();
        // 
        // boundaryKnotsCheck
        // 
        this.boundaryKnotsCheck.AutoSize = true;
        this.boundaryKnotsCheck.Location = new System.Drawing.Point(4, 48);
        this.boundaryKnotsCheck.Name = "boundaryKnotsCheck";
        this.boundaryKnotsCheck.Size = new System.Drawing.Size(125, 17);
        this.boundaryKnotsCheck.TabIndex = 6;
        this.boundaryKnotsCheck.Text = "Add Boundary Points";
        this.boundaryKnotsCheck.UseVisualStyleBackColor = true;
        this.boundaryKnotsCheck.CheckedChanged += new System.EventHandler(this.boundaryKnotsCheck_CheckedChanged);
        // 
        // approxCheck
        // 
        this.approxCheck.AutoSize = true;
        this.approxCheck.Location = new System.Drawing.Point(4, 93);
        this.approxCheck.Name = "approxCheck";
        this.approxCheck.Size = new System.Drawing.Size(126, 17);
        this.approxCheck.TabIndex = 9;
        this.approxCheck.Text = "Create Approximation";
        this.approxCheck.UseVisualStyleBackColor = true;
        this.approxCheck.CheckedChanged += new System.EventHandler(this.approxCheck_CheckedChanged);
        // 
        // cpULabel
        // 
        this.cpULabel.AutoSize = true;
        this.cpULabel.Location = new System.Drawing.Point(4, 119);
        this.cpULabel.Name = "cpULabel";
        this.cpULabel.Size = new System.Drawing.Size(46, 13);
        this.cpULabel.TabIndex = 10;
        this.cpULabel.Text = "CP in U:";
        // 
        // cpVLabel
        // 
        this.cpVLabel.AutoSize = true;
        this.cpVLabel.Location = new System.Drawing.Point(4, 142);
        this.cpVLabel.Name = "cpVLabel";
        this.cpVLabel.Size = new System.Drawing.Size(45, 13);
        this.cpVLabel.TabIndex = 11;
        this.cpVLabel.Text = "CP in V:";
        // 
        // cpUNumberBox
        // 
        this.cpUNumberBox.Enabled = false;
        this.cpUNumberBox.Location = new System.Drawing.Point(56, 116);
        this.cpUNumberBox.Name = "cpUNumberBox";
        this.cpUNumberBox.Size = new System.Drawing.Size(71, 20);
        this.cpUNumberBox.TabIndex = 12;
        this.cpUNumberBox.ValueChanged += new System.EventHandler(this.cpUNumberBox_ValueChanged);
        // 
        // cpVNumberBox
        // 
        this.cpVNumberBox.Enabled = false;
        this.cpVNumberBox.Location = new System.Drawing.Point(56, 138);
        this.cpVNumberBox.Name = "cpVNumberBox";
        this.cpVNumberBox.Size = new System.Drawing.Size(71, 20);
        this.cpVNumberBox.TabIndex = 13;
        this.cpVNumberBox.ValueChanged += new System.EventHandler(this.cpVNumberBox_ValueChanged);
        // 
        // flipNormalsCheck
        // 
        this.flipNormalsCheck.AutoSize = true;
        this.flipNormalsCheck.Location = new System.Drawing.Point(4, 70);
        this.flipNormalsCheck.Name = "flipNormalsCheck";
        this.flipNormalsCheck.Size = new System.Drawing.Size(113, 17);
        this.flipNormalsCheck.TabIndex = 15;
        this.flipNormalsCheck.Text = "Flip SubD Normals";
        this.flipNormalsCheck.UseVisualStyleBackColor = true;
        this.flipNormalsCheck.CheckedChanged += new System.EventHandler(this.flipNormalsCheck_CheckedChanged);
        // 
        // sewCheck
        // 
        this.sewCheck.AutoSize = true;
        this.sewCheck.Location = new System.Drawing.Point(4, 25);
        this.sewCheck.Name = "sewCheck";
        this.sewCheck.Size = new System.Drawing.Size(82, 17);
        this.sewCheck.TabIndex = 16;
        this.sewCheck.Text = "Sew SubDs";
        this.sewCheck.UseVisualStyleBackColor = true;
        this.sewCheck.CheckedChanged += new System.EventHandler(this.sewCheck_CheckedChanged);
        // 
        // showBodyCheck
        // 
        this.showBodyCheck.AutoSize = true;
        this.showBodyCheck.Checked = true;
        this.showBodyCheck.CheckState = System.Windows.Forms.CheckState.Checked;
        this.showBodyCheck.Location = new System.Drawing.Point(4, 3);
        this.showBodyCheck.Name = "showBodyCheck";
        this.showBodyCheck.Size = new System.Drawing.Size(113, 17);
        this.showBodyCheck.TabIndex = 17;
        this.showBodyCheck.Text = "Show Body On Convert";
        this.showBodyCheck.UseVisualStyleBackColor = true;
        this.showBodyCheck.CheckedChanged += new System.EventHandler(this.showBodyCheck_CheckedChanged);
        // 
        // UISurfaceConversion
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.showBodyCheck);
        this.Controls.Add(this.sewCheck);
        this.Controls.Add(this.flipNormalsCheck);
        this.Controls.Add(this.cpVNumberBox);
        this.Controls.Add(this.cpUNumberBox);
        this.Controls.Add(this.cpVLabel);
        this.Controls.Add(this.cpULabel);
        this.Controls.Add(this.approxCheck);
        this.Controls.Add(this.boundaryKnotsCheck);
        this.Name = "UISurfaceConversion";
        this.Size = new System.Drawing.Size(200, 350);
        ((System.ComponentModel.ISupportInitialize)(this.cpUNumberBox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.cpVNumberBox)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
    #region UI and Initialization
    /// <summary>
    /// Resets the option flags, gives both spin boxes the range 4 to 1000 and starts with
    /// approximation off. The value 4 is set before Minimum, and it fits both the default range and
    /// the new one.
    /// </summary>
    private void InitControls()
    {
      if (m_subD != null)
      {
        m_addBoundaryKnots = false;
        m_approximateSurface = false;
        m_flipNormals = false;
        m_hasInitCounts = false;

        // The checkbox starts checked from the designer, so this normally starts as true.
        m_showBodyOnEdit = showBodyCheck.Checked;

        cpUNumberBox.Value = 4;
        cpUNumberBox.Minimum = 4;
        cpUNumberBox.Maximum = 1000;

        cpVNumberBox.Value = 4;
        cpVNumberBox.Minimum = 4;
        cpVNumberBox.Maximum = 1000;

        SetApproxVisibilityOptions(m_approximateSurface);

        // The resizer is created before SampleSurface, which triggers the first build.
        m_resizer = new ViewportResizer();
        SampleSurface();

        // Hides the SolidWorks features when the global option says the body is not shown by
        // default.
        if (GlobalOptionsWindow.SwBodyVisibleByDefault == false)
        {
            SwUtilities.HideSWFeatures();
        }
      }
    }

    private void SetToolTips()
    {
      // Each spin box and its label share one resource string.
      IwToolTip toolTip = new IwToolTip();
      toolTip.SetToolTip(this.cpUNumberBox, CommandStrings.UISurf_ApproxCPU);
      toolTip.SetToolTip(this.cpULabel, CommandStrings.UISurf_ApproxCPU);
      toolTip.SetToolTip(this.cpVNumberBox, CommandStrings.UISurf_ApproxCPV);
      toolTip.SetToolTip(this.cpVLabel, CommandStrings.UISurf_ApproxCPV);
      toolTip.SetToolTip(this.boundaryKnotsCheck, CommandStrings.UISurf_BoundaryKnots);
      toolTip.SetToolTip(this.approxCheck, CommandStrings.UISurf_Approx);
      toolTip.SetToolTip(this.flipNormalsCheck, CommandStrings.UISurf_FlipNormals);
      toolTip.SetToolTip(this.sewCheck, CommandStrings.UISurf_Sew);
      toolTip.SetToolTip(this.showBodyCheck, CommandStrings.UISurf_ShowBody);
    }

    /// <summary>
    /// Loads the selected record's approximation counts into the spin boxes. This happens when
    /// approximation is on, or once before the first fill. With no records it uses 4 by 4.
    /// </summary>
    private void SetCountsInUI()
    {
      if (m_approximateSurface || !m_hasInitCounts)
      {
        int UCount = 4;
        int VCount = 4;

        if (m_surfData != null && m_surfData.Count > 0)
        {
          UCount = m_surfData.ElementAt(m_selectedIndex).Value.m_UApprox;
          VCount = m_surfData.ElementAt(m_selectedIndex).Value.m_VApprox;
        }

        m_blockUpdate = true;
        // Counts below the box minimum are lifted; for example a record holding 2 shows as 4. The
        // block flag keeps these changes from being written back or starting a rebuild.
        cpUNumberBox.Value = Math.Max(UCount, cpUNumberBox.Minimum);
        cpVNumberBox.Value = Math.Max(VCount, cpVNumberBox.Minimum);
        m_blockUpdate = false;

        m_hasInitCounts = true;
      }
    }

    /// <summary>
    /// Enables or disables the option controls and the sketch page's green check together.
    /// </summary>
    private void EnableUI(bool enable = true)
    {
      boundaryKnotsCheck.Enabled = enable;
      approxCheck.Enabled = enable;
      showBodyCheck.Enabled = enable;
      // The count controls follow the approximation state, not the enable argument.
      SetApproxVisibilityOptions(m_approximateSurface);
      flipNormalsCheck.Enabled = enable;
      // Sewing needs at least two surfaces. In every other case the box is unchecked under the
      // block flag, and its handler still clears m_sewResult, because it assigns the value before
      // it checks the flag.
      if (enable && m_surfData != null && m_surfData.Count > 1)
      {
        sewCheck.Enabled = true;
      }
      else
      {
        m_blockUpdate = true;
        sewCheck.Checked = false;
        sewCheck.Enabled = false;
        m_blockUpdate = false;
      }

      SubdivisionEditor.Addin.sketchPage.SetGreenCheck(enable);
    }

    /// <summary>
    /// Shows and enables, or hides and disables, both spin boxes and their labels together.
    /// </summary>
    private void SetApproxVisibilityOptions(bool visible = true)
    {
      cpUNumberBox.Enabled = visible;
      cpVNumberBox.Enabled = visible;
      cpUNumberBox.Visible = visible;
      cpVNumberBox.Visible = visible;
      cpULabel.Visible = visible;
      cpVLabel.Visible = visible;
    }

    /// <summary>
    /// Disposes the old control mesh, attaches a new empty brep with unique IDs as the control
    /// mesh, then fills that same brep in place with the surface quads.
    /// </summary>
    protected override void UpdateInternal()
    {
      // The new brep uses IwMath.EffectiveZeroSquareRoot as its tolerance.
      IwPolyBrep totalPolyGeom = new IwPolyBrep(IwMath.EffectiveZeroSquareRoot);
      if (m_subD.SubDExec.ControlMesh != null)
      {
        m_subD.SubDExec.ControlMesh.Dispose();
        m_subD.SubDExec.ControlMesh = null;

      }

      if (m_subD.SubDExec.ControlMesh == null)
      {
        totalPolyGeom.IDMappersGenerateUniqueIDs();
        m_subD.SubDExec.ControlMesh = totalPolyGeom;

      }

      if (m_surfData != null)
      {
        CreateSingleBrepFromSurfaces(totalPolyGeom);
      }

      // Runs after the build, so counts that MakeSubDsFromIwSurfaces changed (a periodic minimum
      // or a forced approximation) reach the spin boxes.
      SetCountsInUI();

    }

    /// <summary>
    /// index is a position in m_surfData, not a face ID; it is turned into the key and then the
    /// record, whose options are loaded into the controls. ElementAt throws when the position is
    /// out of range.
    /// </summary>
    public void SetSelectedIndex(int index)
    {
      m_selectedIndex = index;
      SurfaceData data = m_surfData[m_surfData.ElementAt(m_selectedIndex).Key];
      SetUIFromData(data);
    }

    /// <summary>
    /// Copies the current options into the selected record. Only the spin box handlers pass true,
    /// which marks the cached approximation as stale; this method never clears that mark.
    /// </summary>
    private void SetDataFromUI(bool setUpdateApproxSurface = false)
    {
      if (!m_blockUpdate && m_surfData != null && m_surfData.Count > 0)
      {
        m_surfData.ElementAt(m_selectedIndex).Value.m_addBoundaryKnots = m_addBoundaryKnots;
        m_surfData.ElementAt(m_selectedIndex).Value.m_approx = m_approximateSurface;
        m_surfData.ElementAt(m_selectedIndex).Value.m_flipNormals = m_flipNormals;
        m_surfData.ElementAt(m_selectedIndex).Value.m_UApprox = approxUCount;
        m_surfData.ElementAt(m_selectedIndex).Value.m_VApprox = approxVCount;
        if (setUpdateApproxSurface)
        {
          m_surfData.ElementAt(m_selectedIndex).Value.m_updateApproxSurface = true;
        }
      }
    }

    /// <summary>
    /// Same copy as SetDataFromUI, but for a given position and without marking the approximation
    /// stale.
    /// </summary>
    private void SetDataFromUIAtIndex(int index)
    {
      if (!m_blockUpdate && m_surfData != null && m_surfData.Count > 0)
      {
        m_surfData.ElementAt(index).Value.m_addBoundaryKnots = m_addBoundaryKnots;
        m_surfData.ElementAt(index).Value.m_approx = m_approximateSurface;
        m_surfData.ElementAt(index).Value.m_flipNormals = m_flipNormals;
        m_surfData.ElementAt(index).Value.m_UApprox = approxUCount;
        m_surfData.ElementAt(index).Value.m_VApprox = approxVCount;
      }
    }

    /// <summary>
    /// Loads a record's options into the controls under the block flag. The checkbox handlers still
    /// update m_approximateSurface and the other flags, but they do not write back or rebuild. The
    /// record's counts must lie within the spin box range of 4 to 1000, because NumericUpDown
    /// rejects values outside it.
    /// </summary>
    private void SetUIFromData(SurfaceData data)
    {
      m_blockUpdate = true;

      // A forced approximation disables the checkbox, so the user cannot turn it off.
      if (data.m_forceApprox)
      {
        approxCheck.Enabled = false;
      }
      else
      {
        approxCheck.Enabled = true;
      }

      approxCheck.Checked = data.m_approx;
      boundaryKnotsCheck.Enabled = true;
      boundaryKnotsCheck.Checked = data.m_addBoundaryKnots;
      flipNormalsCheck.Enabled = true;
      flipNormalsCheck.Checked = data.m_flipNormals;
      // Set directly because ValueChanged does not fire when the box already holds the same value.
      approxUCount = data.m_UApprox;
      approxVCount = data.m_VApprox;
      cpUNumberBox.Value = data.m_UApprox;
      cpVNumberBox.Value = data.m_VApprox;
      SetApproxVisibilityOptions(data.m_approx);

      m_blockUpdate = false;
    }

    /// <summary>
    /// Used when there are no surfaces: clears the options, sets the counts back to 4 and disables
    /// the controls and green check.
    /// </summary>
    private void ResetUI()
    {
      m_blockUpdate = true;

      approxCheck.Checked = false;
      boundaryKnotsCheck.Checked = false;
      flipNormalsCheck.Checked = false;
      sewCheck.Checked = false;
      approxUCount = 4;
      approxVCount = 4;
      cpUNumberBox.Value = 4;
      cpVNumberBox.Value = 4;

      EnableUI(false);

      m_blockUpdate = false;
    }

    #endregion

    #region Update for Sampling
    //-----------
    public override void SampleSurface(int count = 1)
    {
      // Fills or replaces m_surfData by reference. Records flagged m_updateUI then take the
      // current control values.
      SwUtilities.GetSWSurfaceData(ref m_surfData);

      int surfCount = m_surfData.Count;
      for (int i = 0; i < surfCount; i++)
      {
        if (m_surfData.ElementAt(i).Value.m_updateUI)
        {
          SetDataFromUIAtIndex(i);
        }
      }

      if (m_surfData.Count > 0)
      {
        // Selects the last record; MakeSubDsFromIwSurfaces also loads only the last record's
        // forced options into the controls.
        m_selectedIndex = m_surfData.Count - 1;
      }

      CreateIwSurfacesFromSwSurfaceData();
      UpdatePrimitive(false);
    }
    /// <summary>
    /// Builds each record's base B-spline from its canonical data when it has none or is flagged
    /// for rebuild. With no records it resets the UI instead.
    /// </summary>
    private void CreateIwSurfacesFromSwSurfaceData()
    {
      if (m_surfData == null || m_surfData.Count == 0)
      {
        ResetUI();
        return;
      }

      EnableUI();

      int count = m_surfData.Count;

      for (int i = 0; i < count; i++)
      {
        SurfaceData surfData = m_surfData.ElementAt(i).Value;

        if (null == surfData.m_baseSurface || true == surfData.m_updateBaseSurface)
        {
          IwBSplineSurface surf = null;
          try
          {
            IwBSplineSurface.CreateCanonical(surfData.m_UOrder,
                                                surfData.m_VOrder,
                                                surfData.m_ptGrid,
                                                IwBSplineSurfaceForm.Nonuniform,
                                                surfData.m_UMults,
                                                surfData.m_VMults,
                                                surfData.m_UKnots,
                                                surfData.m_VKnots,
                                                IwKnotType.NonPeriodic,
                                                surfData.m_weightGrid,
                                                surfData.m_UVSurfDomain,
                                                out surf
                                                );
          }
          catch (Exception ex)
          {
            // A surface that fails to build is skipped and keeps whatever base surface it had
            // before.
            continue;
          }

          // Stored through the face ID key, which is the same record as surfData.
          m_surfData[surfData.m_swFaceID].SetBaseSurf(surf);
        }
      }

    }

    /// <summary>
    /// Copies the faces of every per-surface brep into the target. When sewing is on, it sews
    /// across surfaces at the target's tolerance; the size outputs are not used.
    /// </summary>
    private void CreateSingleBrepFromSurfaces(IwPolyBrep myTotalBrep)
    {
      IwTArray<IwPolyBrep> breps = MakeSubDsFromIwSurfaces();

      foreach (IwPolyBrep brep in breps)
      {
        myTotalBrep.CopyFacesFrom(brep, null, true, true);
      }

      int logicalSize = 0;
      int uniqueSize = 0;
      if (m_sewResult)
      {
        double tol = myTotalBrep.GetTolerance();
        myTotalBrep.Sew(tol, true, false, false, out logicalSize, out uniqueSize);
      }
    }

    /// <summary>
    /// Builds one polygon brep per record. It copies the base surface, picks an approximation if
    /// any, handles periodicity, can add knots near the borders, then makes one vertex per control
    /// point and one quad per grid cell. Any exception skips that record, so the result can have
    /// fewer entries than m_surfData.
    /// </summary>
    private IwTArray<IwPolyBrep> MakeSubDsFromIwSurfaces()
    {
      IwTArray<IwPolyBrep> myPolyBreps = new IwTArray<IwPolyBrep>();

      for (int i = 0; i < m_surfData.Count; i++)
      {
        try
        {
          SurfaceData surfData = m_surfData.ElementAt(i).Value;

          IwPolyBrep totalPolyGeom = new IwPolyBrep(IwMath.EffectiveZeroSquareRoot);
          // Works on a copy, so the stored base surface is not changed.
          IwBSplineSurface surf = new IwBSplineSurface(surfData.m_baseSurface);

          IwPolyShell pShell = null;

          bool isPeriodicU = false;
          bool isPeriodicV = false;

          // Throughout this method Min is paired with U and Max with V.
          isPeriodicU = surf.IsPeriodic(surfData.m_UVSurfDomain, IwSrfParamType.Min);
          isPeriodicV = surf.IsPeriodic(surfData.m_UVSurfDomain, IwSrfParamType.Max);

          int maxUInternalKnotMult = surf.GetMaxInternalKnotMulitplicity(IwSrfParamType.Min);
          int maxVInternalKnotMult = surf.GetMaxInternalKnotMulitplicity(IwSrfParamType.Max);

          if (surfData.m_approx)
          {
            try
            {
              // Reuses the cached approximation unless a spin box marked it stale.
              if (false == surfData.m_updateApproxSurface && null != surfData.m_approxSurface)
              {
                surf.Dispose();
                surf = null;
                surf = new IwBSplineSurface(surfData.m_approxSurface);
              }
              else
              {
                // A periodic direction gets at least 6 control points; for example a periodic U
                // with a count of 4 is raised to 6, both in the record and in UCount.
                int minSegCount = 6;

                if (isPeriodicU && surfData.m_UApprox < minSegCount)
                {
                  surfData.m_UApprox = minSegCount;
                  UCount = minSegCount;
                }
                if (isPeriodicV && surfData.m_VApprox < minSegCount)
                {
                  surfData.m_VApprox = minSegCount;
                  VCount = minSegCount;
                }

                IwBSplineSurface approxSurf;

                surf.ApproximateSurface(out approxSurf, surfData.m_UApprox, surfData.m_VApprox);
                surf = approxSurf;

                // Caches the result so later rebuilds can reuse it.
                m_surfData[surfData.m_swFaceID].SetApproxSurf(approxSurf);
              }

            }
            catch (Exception ex)
            {
              continue;
            }

          }
          else if (maxUInternalKnotMult > 1 || maxVInternalKnotMult > 1 || surf.IsRational())
          {
            // Internal knots with multiplicity above one, or a rational surface, force an
            // approximation of about 15 points along the longer UV side. For example a size of 10
            // by 4 gives 15 and (int)(15*4/10) = 6. A result below 5 becomes 8, so 10 by 2 gives
            // 15 and 8.
            IwVector2d approxUVSize;
            surf.ApproximateUVSize(out approxUVSize);

            int uApproxCount = 0;
            int vApproxCount = 0;
            if (approxUVSize.x > approxUVSize.y)
            {
              uApproxCount = 15;
              vApproxCount = (int)(15 * approxUVSize.y / approxUVSize.x);
              if (vApproxCount < 5)
              {
                vApproxCount = 8;
              }
            }
            else
            {
              vApproxCount = 15;
              uApproxCount = (int)(15 * approxUVSize.x / approxUVSize.y);
              if (uApproxCount < 5)
              {
                uApproxCount = 8;
              }
            }
            // Once marked as forced, the record also has m_approx set, so later rebuilds take the
            // user approximation path and reuse the cached surface.
            m_surfData[surfData.m_swFaceID].m_approx = true;
            m_surfData[surfData.m_swFaceID].m_forceApprox = true;
            m_surfData[surfData.m_swFaceID].m_UApprox = uApproxCount;
            m_surfData[surfData.m_swFaceID].m_VApprox = vApproxCount;

            int surfCount = m_surfData.Count;
            // Only the last record, which SampleSurface selects, is loaded into the controls.
            if (i == surfCount - 1)
            {
              SetUIFromData(m_surfData[surfData.m_swFaceID]);
            }

            try
            {
              IwBSplineSurface approxSurf;

              surf.ApproximateSurface(out approxSurf, uApproxCount, vApproxCount);
              surf = approxSurf;

              m_surfData[surfData.m_swFaceID].SetApproxSurf(approxSurf);
            }
            catch (Exception ex)
            {
              continue;
            }
          }

          // Reads basis periodicity from the surface in use, which may be the approximation.
          bool hasUPeriodicity = surf.GetNurbPointer().m_uBasis.IsPeriodic;
          bool hasVPeriodicity = surf.GetNurbPointer().m_vBasis.IsPeriodic;

          // When both bases are periodic, the geometric periodic flags are cleared.
          if (hasUPeriodicity == true)
          {
            if (hasVPeriodicity == true)
            {
              isPeriodicU = false;
              isPeriodicV = false;
            }
          }

          // A periodic basis counts as already unclamped. Otherwise a geometrically periodic
          // surface is unclamped, and the output says whether that happened.
          bool didUnclamp = false;
          if (hasUPeriodicity || hasVPeriodicity)
          {
            didUnclamp = true;
          }
          else if (isPeriodicU || isPeriodicV)
          {
            surf.UnClampSurfaceIfPeriodic(out didUnclamp);
          }

          // For each direction that is neither geometrically nor basis periodic, four knots are
          // inserted near the ends. With more than two distinct knots they go a quarter and a half
          // into the first and last spans, so knots 0,1,2,3 add 0.25, 0.5, 2.75 and 2.5. A single
          // span 0 to 1 gets 0.125, 0.25, 0.75 and 0.875.
          if (surfData.m_addBoundaryKnots)
          {
            IwTArray<int> opt_uMults = new IwTArray<int>();
            IwTArray<int> opt_vMults = new IwTArray<int>();
            IwTArray<double> opt_uCan_knots = new IwTArray<double>();
            IwTArray<double> opt_vCan_knots = new IwTArray<double>();

            if (isPeriodicU == false && hasUPeriodicity == false)
            {
              surf.GetKnots(IwSrfParamType.Min, opt_uCan_knots, opt_uMults);
              IwTArray<double> new_can_knots = new IwTArray<double>();

              if (opt_uMults.GetSize() > 2)
              {
                double diff = opt_uCan_knots[1] - opt_uCan_knots[0];
                new_can_knots.Add(opt_uCan_knots[0] + 0.25 * diff);
                new_can_knots.Add(opt_uCan_knots[0] + 0.5 * diff);

                int last = opt_uCan_knots.GetSize() - 1;
                double diff2 = opt_uCan_knots[last] - opt_uCan_knots[last - 1];
                new_can_knots.Add(opt_uCan_knots[last] - 0.25 * diff2);
                new_can_knots.Add(opt_uCan_knots[last] - 0.5 * diff2);
              }
              else
              {
                double diff = opt_uCan_knots[1] - opt_uCan_knots[0];
                new_can_knots.Add(opt_uCan_knots[0] + 0.125 * diff);
                new_can_knots.Add(opt_uCan_knots[0] + 0.25 * diff);
                new_can_knots.Add(opt_uCan_knots[0] + 0.75 * diff);
                new_can_knots.Add(opt_uCan_knots[0] + 0.875 * diff);
              }
              surf.InsertKnots(IwSrfParamType.Min, new_can_knots);
            }

            // Same knot insertion for V.
            if (isPeriodicV == false && hasVPeriodicity == false)
            {
              surf.GetKnots(IwSrfParamType.Max, opt_vCan_knots, opt_vMults);
              IwTArray<double> new_can_knots = new IwTArray<double>();

              if (opt_vMults.GetSize() > 2)
              {
                double diff = opt_vCan_knots[1] - opt_vCan_knots[0];
                new_can_knots.Add(opt_vCan_knots[0] + 0.25 * diff);
                new_can_knots.Add(opt_vCan_knots[0] + 0.5 * diff);

                int last = opt_vCan_knots.GetSize() - 1;
                double diff2 = opt_vCan_knots[last] - opt_vCan_knots[last - 1];
                new_can_knots.Add(opt_vCan_knots[last] - 0.25 * diff2);
                new_can_knots.Add(opt_vCan_knots[last] - 0.5 * diff2);
              }
              else
              {
                double diff = opt_vCan_knots[1] - opt_vCan_knots[0];
                new_can_knots.Add(opt_vCan_knots[0] + 0.125 * diff);
                new_can_knots.Add(opt_vCan_knots[0] + 0.25 * diff);
                new_can_knots.Add(opt_vCan_knots[0] + 0.75 * diff);
                new_can_knots.Add(opt_vCan_knots[0] + 0.875 * diff);
              }
              surf.InsertKnots(IwSrfParamType.Max, new_can_knots);
            }
          }

          IwTArray<IwVector3d> controlPoints = new IwTArray<IwVector3d>();
          IwTArray<int> uMults = new IwTArray<int>();
          IwTArray<int> vMults = new IwTArray<int>();
          IwTArray<double> optUKnots = new IwTArray<double>();
          IwTArray<double> optVKnots = new IwTArray<double>();
          IwTArray<double> optWeights = new IwTArray<double>();
          int udeg;
          int vdeg;
          IwBSplineSurfaceForm surfType;
          IwKnotType knotTypeU;

          // Reads the final surface as distinct knots with multiplicities, plus degrees and
          // control points.
          surf.GetCanonical(out udeg, out vdeg, controlPoints, out surfType, uMults, vMults, optUKnots, optVKnots, out knotTypeU, optWeights);

          int uCount = 0;
          int vCount = 0;

          IwTArray<double> newUKnots = new IwTArray<double>();
          IwTArray<double> newVKnots = new IwTArray<double>();
          // Expands the distinct knots by their multiplicities into full knot vectors and counts
          // them; for example knots 0,1 with multiplicities 4,4 give eight entries.
          for (int j = 0; j < uMults.GetSize(); j++)
          {
            int mult = uMults[j];

            for (int k = 0; k < mult; k++)
            {
              newUKnots.Add(optUKnots[j]);
            }

            uCount += mult;
          }

          for (int j = 0; j < vMults.GetSize(); j++)
          {
            int mult = vMults[j];

            for (int k = 0; k < mult; k++)
            {
              newVKnots.Add(optVKnots[j]);
            }

            vCount += mult;
          }

          // Scales the knots so that the average distinct span becomes 1; for example distinct
          // knots 0,2,4 have an average span of 2, so every entry is halved.
          double lastUKnot = 1.0;
          double avgUDiff = ((optUKnots.GetLast() - optUKnots.GetFirst()) / (optUKnots.GetSize() - 1));
          double avgVDiff = ((optVKnots.GetLast() - optVKnots.GetFirst()) / (optVKnots.GetSize() - 1));
          double ratioU = lastUKnot / avgUDiff;
          double ratioV = lastUKnot / avgVDiff;

          for (int j = 0; j < newUKnots.GetSize(); j++)
          {
            newUKnots[j] = newUKnots[j] * ratioU;
          }

          for (int j = 0; j < newVKnots.GetSize(); j++)
          {
            newVKnots[j] = newVKnots[j] * ratioV;
          }

          // Number of control points = knot count − (degree + 1); for example 8 − 4 = 4.
          uCount = uCount - (udeg + 1);
          vCount = vCount - (vdeg + 1);

          // An unclamped periodic direction loses a further degree − 1 points; for example with
          // degree 3 a count of 10 drops to 8.
          if (didUnclamp)
          {
            if (isPeriodicU == true || hasUPeriodicity == true)
            {
              uCount = uCount - (udeg - 1);
            }
            if (isPeriodicV == true || hasVPeriodicity == true)
            {
              vCount = vCount - (vdeg - 1);
            }
          }

          // The grid is indexed [u, v]. Each vertex is standalone and sits at a control point's
          // position, and the weight is not used.
          IwPolyVertex[,] vertGrid = new IwPolyVertex[uCount, vCount];
          int pointCounter = 0;
          for (int u = 0; u < uCount; u++)
          {
            for (int v = 0; v < vCount; v++)
            {
              IwVector3d pos;
              double weight;
              surf.GetControlPoint(IwControlPointFormType.Point, u, v, out pos, out weight);

              IwPolyVertex vert;
              totalPolyGeom.MakeStandalonePolyVertex(pos, IwMath.EffectiveZero, out vert);

              vertGrid[u, v] = vert;
              pointCounter++;

              // A quad is made when its fourth corner appears, so each cell from (u−1, v−1) to (u,
              // v) gets one face.
              if (u > 0 && v > 0)
              {
                int edgeCount = 0;
                // The knot vectors passed are the expanded and scaled ones, so each quad edge gets
                // its span length.
                TryToMakePoly(vertGrid, totalPolyGeom, pShell, u, v, out edgeCount, newUKnots, newVKnots);

              }

            }
          }

          int logicalSize = 0;
          int uniqueSize = 0;
          double tol = totalPolyGeom.GetTolerance();
          // Sews the standalone vertices of this surface's quads together at the brep's tolerance.
          totalPolyGeom.Sew(tol, true, false, false, out logicalSize, out uniqueSize);

          IwTArray<IwPolyFace> faces = new IwTArray<IwPolyFace>();
          totalPolyGeom.GetPolyFaces(faces);

          // Flipping reverses every face of this surface only.
          if (surfData.m_flipNormals)
          {
            foreach (IwPolyFace face in faces)
            {
              face.ReverseOrientation();
            }
          }

          myPolyBreps.Add(totalPolyGeom);
        }
        catch (Exception ex)
        {
          continue;
        }
      }
      return myPolyBreps;
    }

    /// <summary>
    /// Returns false for the first two indices and the last ones when a knot vector starts below
    /// zero. For example with 10 knots, order 4 and a first knot below zero, column 7 is not needed
    /// because 7 ≥ 6.
    /// </summary>
    public bool IsControlPointNeeded(int columnIndex, int rowIndex, IwTArray<double> optUKnots, IwTArray<double> optVKnots, int UOrder, int VOrder)
    {
      if ((optUKnots[0] < 0 && (columnIndex <= 1 || columnIndex >= optUKnots.GetSize() - UOrder))
        || (optVKnots[0] < 0 && (rowIndex <= 1 || rowIndex >= optVKnots.GetSize() - VOrder)))
        return false;

      return true;
    }

    /// <summary>
    /// Makes a quad from the four grid corners (c,r), (c−1,r), (c−1,r−1) and (c,r−1) when all four
    /// exist, and returns whether a face was created. Given knot vectors and a four-edge face, each
    /// edge gets a double attribute with id 326 holding the matching knot span.
    /// </summary>
    public bool TryToMakePoly(IwPolyVertex[,] vertGrid, IwPolyBrep myBrep, IwPolyShell pShell, int columnIndex, int rowIndex, out int edgeCount, IwTArray<double> optUKnots = null, IwTArray<double> optVKnots = null)
    {
      edgeCount = 0;
      if (null != vertGrid[columnIndex, rowIndex] && null != vertGrid[(columnIndex - 1), rowIndex] && null != vertGrid[(columnIndex - 1), (rowIndex - 1)]
          && null != vertGrid[columnIndex, (rowIndex - 1)])
      {
        IwTArray<IwPolyVertex> crnrPositions = new IwTArray<IwPolyVertex>();
        IwPolyFace myPoly;

        crnrPositions.Add(vertGrid[columnIndex, rowIndex]);
        crnrPositions.Add(vertGrid[(columnIndex - 1), rowIndex]);
        crnrPositions.Add(vertGrid[(columnIndex - 1), (rowIndex - 1)]);
        crnrPositions.Add(vertGrid[columnIndex, (rowIndex - 1)]);

        myBrep.CreateNGonFromVertices(pShell, crnrPositions, out myPoly);

        if (null != myPoly)
        {
          if (optUKnots != null && optVKnots != null)
          {
            IwTArray<IwPolyEdge> edges = myPoly.GetPolyEdges();

            int edgeIndex = 0;

            if (edges.GetSize() == 4)
            {
              while (edgeIndex < 4)
              {
                IwPolyEdge edge = edges[edgeIndex];
                IwDoubleAttribute attr = null;

                // Edges are matched by their end positions in either direction. The edge from
                // (c,r) to (c−1,r) takes the U span between entries c+2 and c+1; for example
                // column 3 reads entries 5 and 4.
                if ((edge.GetStartPoint() == vertGrid[columnIndex, rowIndex].Point || edge.GetStartPoint() == vertGrid[(columnIndex - 1), rowIndex].Point)
                  && (edge.GetEndPoint() == vertGrid[columnIndex, rowIndex].Point || edge.GetEndPoint() == vertGrid[(columnIndex - 1), rowIndex].Point))
                {
                  double delta = Math.Abs(optUKnots[columnIndex + 2] - optUKnots[(columnIndex - 1) + 2]);
                  attr = new IwDoubleAttribute(326, delta, IwAttributeBehaviorType.Transform);
                }
                else if ((edge.GetStartPoint() == vertGrid[(columnIndex - 1), rowIndex].Point || edge.GetStartPoint() == vertGrid[(columnIndex - 1), (rowIndex - 1)].Point)
                  && (edge.GetEndPoint() == vertGrid[(columnIndex - 1), rowIndex].Point || edge.GetEndPoint() == vertGrid[(columnIndex - 1), (rowIndex - 1)].Point))
                {
                  double delta = Math.Abs(optVKnots[rowIndex + 2] - optVKnots[(rowIndex - 1) + 2]);
                  attr = new IwDoubleAttribute(326, delta, IwAttributeBehaviorType.Transform);
                }
                else if ((edge.GetStartPoint() == vertGrid[(columnIndex - 1), (rowIndex - 1)].Point || edge.GetStartPoint() == vertGrid[columnIndex, (rowIndex - 1)].Point)
                  && (edge.GetEndPoint() == vertGrid[(columnIndex - 1), (rowIndex - 1)].Point || edge.GetEndPoint() == vertGrid[columnIndex, (rowIndex - 1)].Point))
                {
                  double delta = Math.Abs(optUKnots[(columnIndex - 1) + 2] - optUKnots[columnIndex + 2]);
                  attr = new IwDoubleAttribute(326, delta, IwAttributeBehaviorType.Transform);
                }
                else if ((edge.GetStartPoint() == vertGrid[columnIndex, (rowIndex - 1)].Point || edge.GetStartPoint() == vertGrid[columnIndex, rowIndex].Point)
                  && (edge.GetEndPoint() == vertGrid[columnIndex, (rowIndex - 1)].Point || edge.GetEndPoint() == vertGrid[columnIndex, rowIndex].Point))
                {
                  double delta = Math.Abs(optVKnots[(rowIndex - 1) + 2] - optVKnots[rowIndex + 2]);
                  attr = new IwDoubleAttribute(326, delta, IwAttributeBehaviorType.Transform);
                }
                edge.AddAttribute(attr);

                ++edgeIndex;
                ++edgeCount;
              }
            }
          }
          return true;
        }
      }

      return false;
    }

    private void DumpSurface()
    {
    }
    #endregion

    #region UI Callbacks

    /// <summary>
    /// The checkbox handlers store the flag, copy it into the selected record and rebuild; under
    /// the block flag they only store it.
    /// </summary>
    private void boundaryKnotsCheck_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox cb = sender as CheckBox;
      if (null != cb)
      {
        m_addBoundaryKnots = cb.Checked;
        SetDataFromUI();
        if (!m_blockUpdate) UpdatePrimitive(false);
      }
    }

    private void approxCheck_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox cb = sender as CheckBox;
      if (null != cb)
      {
        m_approximateSurface = cb.Checked;
        SetApproxVisibilityOptions(cb.Checked);
        SetDataFromUI();
        if (!m_blockUpdate) UpdatePrimitive(false);
      }

    }

    /// <summary>
    /// Passing true marks the cached approximation stale, so the next build approximates again with
    /// the new count.
    /// </summary>
    private void cpUNumberBox_ValueChanged(object sender, EventArgs e)
    {
      NumericUpDown up = sender as NumericUpDown;
      if (null != up)
      {
        approxUCount = (int)up.Value;
        SetDataFromUI(true);
        if (!m_blockUpdate) UpdatePrimitive(false);
      }
    }

    private void cpVNumberBox_ValueChanged(object sender, EventArgs e)
    {
      NumericUpDown up = sender as NumericUpDown;
      if (null != up)
      {
        approxVCount = (int)up.Value;
        SetDataFromUI(true);
        if (!m_blockUpdate) UpdatePrimitive(false);
      }
    }

    private void flipNormalsCheck_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox cb = sender as CheckBox;
      if (null != cb)
      {
        m_flipNormals = cb.Checked;
        SetDataFromUI();
        if (!m_blockUpdate) UpdatePrimitive(false);
      }
    }

    /// <summary>
    /// Sewing is kept on the panel, not in a record, and acts on the whole merged brep in
    /// CreateSingleBrepFromSurfaces.
    /// </summary>
    private void sewCheck_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox cb = sender as CheckBox;
      if (null != cb)
      {
        m_sewResult = cb.Checked;

        if (!m_blockUpdate) UpdatePrimitive(false);
      }
    }

    /// <summary>
    /// Does not rebuild; it only tells the sketch page whether to show the body when the green
    /// check is used.
    /// </summary>
    private void showBodyCheck_CheckedChanged(object sender, EventArgs e)
    {
      CheckBox cb = sender as CheckBox;
      if (null != cb)
      {
        m_showBodyOnEdit = cb.Checked;
        SubdivisionEditor.Addin.sketchPage.SetBodyShowOnGreenCheck(m_showBodyOnEdit);
      }
    }
    #endregion
  }
}
