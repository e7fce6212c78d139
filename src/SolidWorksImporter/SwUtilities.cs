/*
 * Unit and document helpers for the subdivision add-in working on the active SolidWorks document.
 * The conversion methods treat internal (Iw) lengths as meters and scale them to or from the
 * document's length unit. CheckUnits reads that unit from the active document, and the
 * one-argument converters build on it. The body helpers share one list,
 * Global.OpenContext.HiddenBodies, of persist references: the hide methods add to it, ShowBody
 * removes one entry, and ShowBodies unhides every entry and then resets it. RollBack records
 * whether the rollback bar moved, and RollForward needs that flag to move it back.
 */
using System;
using System.Linq;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo;
using TeltaZo.Platform;
using TeltaZo.IwGeometry;
using System.Windows.Forms;

namespace SolidWorksImporter
{
  public static partial class SwUtilities
  {
    /// <summary>
    /// Returns RH coordinate values
    /// </summary>
    public static double IwToSwUnitValConvert(double value,
      swLengthUnit_e swUnit,
      int sigFigs)
    {
      // The internal value is in meters, so each case multiplies by the number of target units per
      // meter and then rounds to sigFigs fractional digits. For example, 0.025 with swMM and 2
      // gives 25.0. Math.Round throws if sigFigs is outside 0 to 15.
      double result = 0.0;
      switch (swUnit)
      {
        case swLengthUnit_e.swMM:
          result = Math.Round(value * 1000.0, sigFigs);
          break;
        case swLengthUnit_e.swCM:
          result = Math.Round(value * 100.0, sigFigs);
          break;
        case swLengthUnit_e.swMETER:
          result = Math.Round(value, sigFigs);
          break;
        case swLengthUnit_e.swINCHES:
          result = Math.Round(value * 39.3701, sigFigs);
          break;
        case swLengthUnit_e.swFEET:
          result = Math.Round(value * 3.28084, sigFigs);
          break;
        case swLengthUnit_e.swFEETINCHES:
          // This case converts meters to inches and returns the length in feet, without rounding.
          // For example, 0.3048 gives about 12.0 inches, so the result is about 1.0.
          double tmp = (value * 39.3701);
          double ft = tmp / 12;
          double inch = tmp % 12;
          result = ft;
          break;
        case swLengthUnit_e.swANGSTROM:
          result = Math.Round(value * 10000000000.0, sigFigs);
          break;
        case swLengthUnit_e.swNANOMETER:
          result = Math.Round(value * 1000000000.0, sigFigs);
          break;
        case swLengthUnit_e.swMICRON:
          result = Math.Round(value * 1000000.0, sigFigs);
          break;
        case swLengthUnit_e.swMIL:
          result = Math.Round(value * 39370.07874015748, sigFigs);
          break;
        case swLengthUnit_e.swUIN:
          result = Math.Round(value * 39370.07874015748 * 1000.0, sigFigs);
          break;
        default:
          // An unknown unit yields 0, not the input value.
          result = 0.0;
          break;
      }

      // Every case except the unknown one passes through IwMath.CleanUpNoise before returning.
      return IwMath.CleanUpNoise(result);
    }

    /// <summary>
    /// Returns RH coordinate values
    /// </summary>
    public static double SwToIwUnitValConvert(double value,
      swLengthUnit_e swUnit,
      int sigFigs)
    {
      // This is the inverse of IwToSwUnitValConvert. The document-unit value is divided by the
      // units-per-meter factor to get meters, then rounded. For example, 25 with swMM and 2 gives
      // 0.03. Math.Round rounds away the third decimal, since 0.025 sits on a midpoint.
      double result = 0.0;
      switch (swUnit)
      {
        case swLengthUnit_e.swMM:
          result = Math.Round(value / 1000.0, sigFigs);
          break;
        case swLengthUnit_e.swCM:
          result = Math.Round(value / 100.0, sigFigs);
          break;
        case swLengthUnit_e.swMETER:
          result = Math.Round(value, sigFigs);
          break;
        case swLengthUnit_e.swINCHES:
          result = Math.Round(value / 39.3701, sigFigs);
          break;
        case swLengthUnit_e.swFEET:
          result = Math.Round(value / 3.28084, sigFigs);
          break;
        case swLengthUnit_e.swFEETINCHES:
          // Here the value is taken as feet: it is converted to inches and then to meters, without
          // rounding. For example, 1.0 gives 12 / 39.3701, about 0.3048.
          double ft = value * 12.0;
          result = ft / 39.3701;
          break;
        case swLengthUnit_e.swANGSTROM:
          result = Math.Round(value / 10000000000.0, sigFigs);
          break;
        case swLengthUnit_e.swNANOMETER:
          result = Math.Round(value / 1000000000.0, sigFigs);
          break;
        case swLengthUnit_e.swMICRON:
          result = Math.Round(value / 1000000.0, sigFigs);
          break;
        case swLengthUnit_e.swMIL:
          result = Math.Round(value / 39370.07874015748, sigFigs);
          break;
        case swLengthUnit_e.swUIN:
          result = Math.Round(value / (39370.07874015748 * 1000.0), sigFigs);
          break;
        default:
          result = 0.0;
          break;
      }

      return IwMath.CleanUpNoise(result);
    }

    public static double SwToIwUnitValConvert(double value)
    {
      // The document's unit is used, but its sigFigs is replaced by 15, the largest count
      // Math.Round accepts. Rounding then removes only floating-point noise, not display
      // precision.
      int sigFigs;
      swLengthUnit_e units;
      CheckUnits(out units, out sigFigs);
      sigFigs = 15;
      return SwToIwUnitValConvert(value, units, sigFigs);
    }
    public static double IwToSwUnitValConvert(double value)
    {
      int sigFigs;
      swLengthUnit_e units;
      // As in the reverse overload, only the unit comes from the document. Rounding is fixed at 15
      // digits.
      CheckUnits(out units, out sigFigs);
      sigFigs = 15;
      return IwToSwUnitValConvert(value, units, sigFigs);
    }
    /// <summary>
    /// Returns index value for the toolbar receiving the swUnit
    /// </summary>
    public static int GetUnitIndex(swLengthUnit_e swUnit)
    {
      // The indexes follow the order of the cases, 0 to 10. Any unit not listed maps to 3, the
      // inches entry.
      switch (swUnit)
      {
        case swLengthUnit_e.swMM:     return 0;
        case swLengthUnit_e.swCM:     return 1;
        case swLengthUnit_e.swMETER:  return 2;
        case swLengthUnit_e.swINCHES: return 3;
        case swLengthUnit_e.swFEET:   return 4;
        case swLengthUnit_e.swFEETINCHES: return 5;
        case swLengthUnit_e.swANGSTROM: return 6;
        case swLengthUnit_e.swNANOMETER: return 7;
        case swLengthUnit_e.swMICRON: return 8;
        case swLengthUnit_e.swMIL: return 9;
        case swLengthUnit_e.swUIN: return 10;
        default: return 3;
      }
    }
    /// <summary>
    /// Returns the name of the unit given the swLengthUnit_e type
    /// </summary>
    public static string GetUnitName(swLengthUnit_e swUnit)
    {
      // Feet and feet-inches share the label "ft". The angstrom label here is lowercase "a", while
      // GetUnitLabel returns "A". An unknown unit gives an empty string.
      switch(swUnit)
      {
        case swLengthUnit_e.swMM:     return "mm";
        case swLengthUnit_e.swCM:     return "cm";
        case swLengthUnit_e.swMETER:  return "m";
        case swLengthUnit_e.swINCHES: return "in";
        case swLengthUnit_e.swFEET:
        case swLengthUnit_e.swFEETINCHES: return "ft";
        case swLengthUnit_e.swANGSTROM:   return "a";
        case swLengthUnit_e.swNANOMETER:  return "nm";
        case swLengthUnit_e.swMICRON:     return "um";
        case swLengthUnit_e.swMIL:        return "mil";
        case swLengthUnit_e.swUIN:        return "uin";
        default: return "";
      }
    }
    
    /// <summary>
    /// Returns the name of the unit given the swLengthUnit_e type
    /// </summary>
    public static string GetUnitLabel(swLengthUnit_e swUnit)
    {
      // This matches GetUnitName except for the uppercase angstrom label. IwToSwUnitConvert uses
      // this one.
      switch (swUnit)
      {
        case swLengthUnit_e.swMM: return "mm";
        case swLengthUnit_e.swCM: return "cm";
        case swLengthUnit_e.swMETER: return "m";
        case swLengthUnit_e.swINCHES: return "in";
        case swLengthUnit_e.swFEET:
        case swLengthUnit_e.swFEETINCHES: return "ft";
        case swLengthUnit_e.swANGSTROM: return "A";
        case swLengthUnit_e.swNANOMETER: return "nm";
        case swLengthUnit_e.swMICRON: return "um";
        case swLengthUnit_e.swMIL: return "mil";
        case swLengthUnit_e.swUIN: return "uin";
        default: return "";
      }
    }

    /// <summary>
    /// Returns the active document's sig figs and length units.
    /// </summary>
    public static void CheckUnits(out swLengthUnit_e units, out int sigFigs)
    {
      // The unitSize result is computed and then dropped.
      int unitSize;
      CheckUnits(out units, out sigFigs, out unitSize);
    }

    /// <summary>
    /// Returns the active document's sig figs and length units.
    /// </summary>
    public static void CheckUnits(out swLengthUnit_e units, out int sigFigs, out int unitSize)
    {
      // These defaults, meters with 2 digits, hold when no document is active or GetUnits returns
      // null.
      units = swLengthUnit_e.swMETER;
      sigFigs = 2;
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        dynamic uObj = workDoc.GetUnits();
        if (uObj != null)
        {
          // Element 0 of the GetUnits array is the length unit, and element 3 is used as the digit
          // count.
          short[] unitInfo = (short[])uObj;
          units = (swLengthUnit_e)unitInfo[0];
          sigFigs = unitInfo[3];
        }
      }

      // Every unit not named below gets a unitSize of 1. Angstrom takes 100000 from the first if,
      // and none of the following else-if branches replace it.
      unitSize = 1;
      if (units == swLengthUnit_e.swANGSTROM)
        unitSize = 100000;
      if (units == swLengthUnit_e.swNANOMETER)
        unitSize = 10000;
      else if (units == swLengthUnit_e.swMICRON)
        unitSize = 1000;
      else if (units == swLengthUnit_e.swMM)
        unitSize = 100;
      else if (units == swLengthUnit_e.swCM)
        unitSize = 10;
      else if (units == swLengthUnit_e.swINCHES)
        unitSize = 10;
    }

    /// <summary>
    /// Returns value/units/label combination based on users currently set unit system
    /// </summary>
    public static string IwToSwUnitConvert(double value, swLengthUnit_e swUnit, int sigFigs)
    {
      // The number is formatted with ToString, so it uses the current culture, and the label is
      // appended with no space. For example, 0.025 with swMM and 2 gives "25mm".
      return IwToSwUnitValConvert(value, swUnit, sigFigs).ToString() + GetUnitLabel(swUnit);
    }

    /// <summary>
    /// Gets the feature manager width for the ActiveDoc.
    /// Useful for placing the dialog box with the mouse over the graphics area.
    /// </summary>
    public static int GetFeatureManagerWidth()
    {
      // The call is dynamic on the active document, so it needs a document to be open.
      dynamic workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      return workDoc.GetFeatureManagerWidth();
    }

    /// <summary>
    /// Hides all features in the tree
    /// Also stores all edit bodies in a list in order to add them back to the tree after
    /// </summary>
    public static void HideSWFeatures()
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc == null)
        return;

      dynamic fm = workDoc.FeatureManager;

      // All bodies are hidden first through the feature manager. The loop then hides each
      // feature's body on its own and records it, so ShowBodies can find it later.
      fm.HideBodies();
      dynamic features = fm.GetFeatures(true);
      if (features != null)
      {
        for (int x = 0; x < features.Length; x++)
        {
          Feature feat = features[x] as Feature;
          if (feat != null)
          {
            Body2 body = feat.GetBody();
            if (body != null)
            {
              byte[] pid = workDoc.Extension.GetPersistReference3(body);
              if (pid != null)
              {
                // A body whose reference is already in the list is skipped, so it is neither
                // hidden again nor added twice.
                if (!Global.OpenContext.HiddenBodies.Contains(pid))
                {
                  body.HideBody(true);
                  Global.OpenContext.HiddenBodies.Add(pid);
                }
              }
            }
          }
        }
      }
    }
    
    /// <summary>
    /// Shows all features not necessarily previously hidden since the import
    /// (call only when the TriFace dialog is closed by the user).
    /// </summary>
    static void ShowSWFeatures()
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc == null)
        return;

      FeatureManager fm = workDoc.FeatureManager;

      // This shows bodies through the feature manager only and leaves the HiddenBodies list as it
      // is.
      fm.ShowBodies();
    }

    /// <summary>
    /// Undo hide sw features call
    /// </summary>
    public static void ShowBodies()
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        int dum;

        // Each stored reference is resolved back to a body. A reference that no longer resolves is
        // skipped.
        foreach (var pid in Global.OpenContext.HiddenBodies)
        {
          dynamic body = workDoc.Extension.GetObjectByPersistReference3(pid, out dum);
          if (body != null)
            body.HideBody(false);
        }
        // The list is emptied only when a document is active. ShowSWFeatures runs in either case
        // and returns early by itself when there is none.
        Global.OpenContext.HiddenBodies.ReSet();
      }

      ShowSWFeatures();
    }

    /// <summary>
    /// Remove body from list of hidden bodies and unhide
    /// </summary>
    public static void ShowBody(Body2 body)
    {
      if (body != null)
      {
        // The body is unhidden even without an active document, but the list entry is removed only
        // when a document is open. This keeps a later ShowBodies from acting on it.
        body.HideBody(false);
        ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
        if (workDoc != null)
        {
          dynamic pid = workDoc.Extension.GetPersistReference3(body);
          Global.OpenContext.HiddenBodies.RemoveElement(pid);
        }
      }
    }

    /// <summary>
    /// Hides base body with the stored pid in the subd the subd.
    /// </summary>
    public static void HideBodyOfSubD(VPGASubDObject subd)
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        // Only the first stored PID of the subd is used. A subd whose PIDs is null or empty is
        // left alone.
        if (subd.PIDs != null && subd.PIDs.Size > 0)
        {
          byte[] pid = subd.PIDs[0];
          if (!Global.OpenContext.HiddenBodies.Contains(pid))
          {
            int dum1;
            // The body is hidden and recorded only if its reference is not yet listed and it still
            // resolves to a body.
            dynamic body = workDoc.Extension.GetObjectByPersistReference3(pid, out dum1);
            if (body != null)
            {
              body.HideBody(true);
              Global.OpenContext.HiddenBodies.Add(pid);
            }
          }
        }
      }
    }

    /// <summary>
    /// Hides selected body. Maintains list of hidden bodies.
    /// </summary>
    public static void HideSelectedBody()
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      Body2 body = GetSelectedBody(false);
      if (workDoc != null && body != null)
      {
        // The reference is added without checking whether it is already in the list.
        byte[] pid = workDoc.Extension.GetPersistReference3(body);
        body.HideBody(true);
        Global.OpenContext.HiddenBodies.Add(pid);
      }
    }

    /// <summary>
    /// Suppress selected sw sketches.  If a body or feature is also selected, the suppression order will
    /// be retained, otherwise (for example imported sketches) the sketch may suppress before the selected feature.
    /// </summary>
    public static void SuppressSelectedSketch()
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        SelectionMgr selMgr = workDoc.SelectionManager as SelectionMgr;
        // Mark -1 counts selections of any mark. Selection indexes start at 1, so passing count
        // picks the most recently selected object.
        int count = selMgr.GetSelectedObjectCount2(-1);
        if (count > 0)
        {
          object selObj = selMgr.GetSelectedObject6(count, -1);
          if (selObj != null)
          {
            swSelectType_e selType = (swSelectType_e)selMgr.GetSelectedObjectType3(count, -1);
            dynamic sketch = null;
            // Sketch segments and points resolve to their parent sketch. Any other selection type
            // leaves sketch null, and nothing is suppressed.
            switch (selType)
            {
              case swSelectType_e.swSelSKETCHES:
                sketch = selObj;
                break;
              case swSelectType_e.swSelSKETCHSEGS:
              case swSelectType_e.swSelEXTSKETCHSEGS:
                SketchSegment sketchSeg = selObj as SketchSegment;
                sketch = sketchSeg.GetSketch();
                break;
              case swSelectType_e.swSelSKETCHPOINTS:
              case swSelectType_e.swSelEXTSKETCHPOINTS:
                SketchPoint sketchPt = selObj as SketchPoint;
                sketch = sketchPt.GetSketch();
                break;
            }
            if (sketch != null)
            {
              // The selected object itself is suppressed when it is a feature. Otherwise the
              // sketch, cast to Feature, is used. If neither is a feature, the method returns
              // without changes.
              dynamic feat = selObj as Feature;
              if (feat == null)
              {
                feat = sketch as Feature;
                if (feat == null)
                  return;
              }
              string str = "";
              // Suppression applies only to the active configuration.
              feat.ISetSuppression2((int)swFeatureSuppressionAction_e.swSuppressFeature,
                (int)swInConfigurationOpts_e.swThisConfiguration, 0, ref str);
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns true on the first stored PID that SolidWorks reports as the same persistent ID.
    /// Returns false when no document is active. The caller must pass a subd with a non-null PIDs.
    /// </summary>
    public static bool HasPID(byte[] pid, VPGASubDObject obj)
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        for (int x = 0; x < obj.PIDs.Size; x++)
        {
          if (workDoc.Extension.IsSamePersistentID(pid, obj.PIDs[x]) == 1)
            return true;
        }
      }
      return false;
    }

    public static object[] GetBodies()
    {
      IwTArray<object> bodies = new IwTArray<object>();
      // This reads iSwApp.ActiveDoc directly rather than ActiveModDoc. A part gives its own
      // bodies. An assembly gives the bodies of the components returned by GetComponents(false).
      // Any other document leaves the list empty.
      PartDoc partDoc = SubdivisionEditor.Addin.iSwApp.ActiveDoc as PartDoc;
      if (partDoc != null)
      {
        object[] parts = (object[])partDoc.GetBodies2((int)swBodyType_e.swAllBodies, false);
        if (parts != null)
          bodies.Append(parts.ToIwTArray());
      }
      else
      {
        AssemblyDoc asmDoc = SubdivisionEditor.Addin.iSwApp.ActiveDoc as AssemblyDoc;

        if (asmDoc != null)
        {
          foreach (var id in (object[])asmDoc.GetComponents(false))
          {
            Component2 component2 = id as Component2;
            if (component2 != null)
            {
              // The visibility-state output is received and not used, so hidden bodies are
              // returned too.
              object[] parts = (object[])component2.GetBodies3((int)swBodyType_e.swAllBodies, out dynamic vVisStateArray);
              if (parts != null)
                bodies.Append(parts.ToIwTArray());
            }
          }
        }
      }
      // The size is set to the current element count before the backing data is returned as an
      // array.
      bodies.SetSizeExact(bodies.GetSize());

      return bodies.GetDataArray();
    }

    /// <summary>
    /// Roll back model to state of body
    /// </summary>
    /// <param name="editFeature">Optional feature used as an alternative to the first feature created by body</param>
    public static Body2 RollBack(Body2 body, Feature editFeature = null)
    {
      // The body's first feature decides the rollback point unless editFeature is given.
      // editFeature is considered only when the body has at least one feature.
      string name = "";
      object[] features = body.GetFeatures();
      if (features != null && features.Length > 0)
      {
        Feature feat = features[0] as Feature;
        if (editFeature != null)
          feat = editFeature;
        if (feat != null)
        {
          name = feat.Name;
          RollBack(name);

          // The body is fetched after rolling back, so it reflects the model state just before
          // that feature. The caller must call RollForward afterwards.
          return feat.GetBody();
        }
      }
      // A body with no features, or with a non-Feature first entry and no editFeature, trips the
      // assertion and returns null without rolling back.
      IwAssert.Fails();
      return null;
    }

    /// <summary>
    /// Roll back model to state of passed in feature.
    /// RollForward() must be called to reset to previous state.
    /// </summary>
    public static void RollBack(string featureName)
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        FeatureManager fm = workDoc.FeatureManager;
        if (fm != null)
          m_needToResetRollback = fm.EditRollback((int)swMoveRollbackBarTo_e.swMoveRollbackBarToBeforeFeature, featureName);
      }
    }

    /// <summary>
    /// Roll forward to the previous rollback position.
    /// </summary>
    public static void RollForward()
    {
      // When no rollback is recorded, nothing happens. The flag is cleared only after the bar is
      // sent back to its previous position.
      if (m_needToResetRollback)
      {
        ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
        if (workDoc != null)
        {
          FeatureManager fm = workDoc.FeatureManager;
          if (fm != null)
          {
            fm.EditRollback((int)swMoveRollbackBarTo_e.swMoveRollbackBarToPreviousPosition, "");
            m_needToResetRollback = false;
          }
        }
      }
    }

    public static string GetFeatureName(Body2 body)
    {
      // Returns the name of the body's first feature, or an empty string when the body has no
      // features or that entry is not a Feature.
      string name = "";
      object[] features = body.GetFeatures();
      if (features != null && features.Length > 0)
      {
        Feature feat = features[0] as Feature;
        if (feat != null)
        {
          name = feat.Name;
        }
      }
      return name;
    }

    /// <summary>
    /// Checks to see if subd is connected to a power body that is deleted.  Asks if the subd
    /// should be removed from the tree.
    /// </summary>
    public static void DeleteFeatureDeleteSubD(string featureName)
    {
      ModelDoc2 workDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (workDoc != null)
      {
        PartDoc partDoc = workDoc as PartDoc;
        if (partDoc != null)
        {
          dynamic swBody = partDoc.FeatureByName(featureName);
          if (swBody != null)
          {
            dynamic body = swBody.GetBody();
            if (body != null)
            {
              dynamic pid = workDoc.Extension.GetPersistReference3(body);
              
              // Subds are scanned in container order. The one currently being edited is skipped,
              // so its data is never offered for removal.
              for (int x = 0; x < Global.OpenContext.GraphicObjContainer.Children.Count; x++)
              {
                VPGASubDObject subd = Global.OpenContext.GraphicObjContainer.Children[x] as VPGASubDObject;
                if (subd != null && subd != TeltaZo.Platform.Global.GetEditObject() as VPGASubDObject)
                {
                  int dum;
                  foreach (byte[] pidTmp in subd.PIDs)
                  {
                    // The first subd holding a matching PID ends the method, whatever the answer.
                    // Because of this, removing that child during the index loop cannot shift a
                    // later iteration.
                    if (workDoc.Extension.IsSamePersistentID(pidTmp, pid) == 1)
                    {
                      // Only an answer equal to DialogResult.Yes removes the subd from the
                      // container and disposes it. Any other answer keeps it.
                      dum = ShowErrorMessage("Power Body delete detected (" + featureName + ").  Clear internal subD data?  Note that this is not undo-able and failing to do so can lead to file bloat.", true);
                        if (dum == (int)DialogResult.Yes)
                        {
                          Global.OpenContext.GraphicObjContainer.RemoveChild(subd);
                          subd.Dispose();
                        }
                      return;
                    }
                  }
                }
              }
            }
          }
        }
      }
    }
  }
}
