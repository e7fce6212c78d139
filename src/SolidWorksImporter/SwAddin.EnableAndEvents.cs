using System;
using System.Collections.Generic;
using System.Linq;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo.Power.Platform.Resources.Strings;
using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary.MenuE;
using TeltaZo.Power.Errors;
using System.Windows.Forms;
using System.IO.Compression;
using Microsoft.Win32;
using System.Security.Cryptography.X509Certificates;
using SolidWorks.Interop.swpublished;
using SolidWorksTools;

namespace SolidWorksImporter
{
  public partial class SwAddin : ISwAddin
  {
    public static SubDObjectToSW SubDToSW = new SubDObjectToSW();

    /// <summary>
    /// Once a user has purchased power surfacing and been given their color, they should be able to run any version of SolidWorks.
    /// </summary>
    private static int ResellerDialogCount = 1;

    /// <summary>
    /// When we fail to upload a model to the Skybox, we can still take a snapshot of the control mesh.  (Because this is a likely customer faux-pas, we only do it once for each session.)
    /// </summary>
    public static bool UploadControlMeshOnFail = false;
    /// <summary>
    /// This variable gets set to true when we do the new menu-based import so that the sketch API knows where to put the model.
    /// </summary>
    public static bool ImportToCurrentDocument = false;
    private enum SWEnableMethod
    {
      DeselectAndDisable,
      DeselectAndEnable,
      SelectAndDisable,
      SelectAndEnable,
      NotSupported
    }

    public enum ProductVersion
    {
      Invalid = 0,
      PowerSurfacing = 4,
      PowerSurfacingRE = 8,
      PowerSurfacingNFRReseller = 128,
      PowerSurfacingEdu = 256
    }

    /// <summary>
    /// Sends the specified command to the EditSubD object.
    /// </summary>
    /// <param name="cmd">The command to execute.</param>
    public void ExecuteInterpolation(string cmd)
    {
      VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
      if (subDObj != null)
      {
        if (cmd == CommandLabels.AddInterpolation)
        {
          VPGAMeshObject refMesh = subDObj.ReferenceGeometry as VPGAMeshObject;
          if (refMesh != null)
          {
            var hasHiddenFaces = false;
            // Compares each flag for exact equality with eHidden, so a face with eHidden combined
            // with other bits is not counted as hidden.
            foreach (var bitFlag in refMesh.Mesh.FaceBitFlags)
            {
              if (bitFlag == ListNodeBitFlags.eHidden)
              {
                hasHiddenFaces = true;
                break;
              }
            }
            if (hasHiddenFaces)
            {
              var testReturn = SwUtilities.ShowErrorMessage(CommandStrings.UIRefMeshInterp_Warning_InvisibleFaces, true);
              // A return value of 3 from the warning dialog cancels the add; any other answer goes
              // on with the interpolation even though some faces are hidden.
              if (testReturn == 3)
              {
                return;
              }
            }
          }

          // An invisible SubD mesh is switched back to visible before the interpolation runs.
          if (subDObj.DisplayMode == DisplayMode.Invisible)
          {
            this.ExecuteCommand(CommandLabels.DisplaySubDMesh);
          }

          this.ExecuteCommand(cmd);
        }
        else if (cmd == CommandLabels.PreviewSelectedInterpolation && this.EnableFunction(cmd) == 1)
        {
          if (subDObj.DisplayMode == DisplayMode.Invisible)
          {
            this.ExecuteCommand(CommandLabels.DisplaySubDMesh);
          }

          this.ExecuteCommand(cmd);
        }
        else if (cmd == CommandLabels.BrepTweakRemoveAll)
        {
          this.ExecuteCommand(cmd);
        }
      }
    }

    /// <summary>
    /// Determines if the specified command is enabled.  
    /// </summary>
    /// <param name="cmd">Command to check for.  These are defined in CommandLabels.cs in CoreC++/PSModel</param>
    /// <returns>1 if it is enabled, 0 if not.</returns>
    public int EnableInterpolation(string cmd) //technically only the INTEROP version
    {
      VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
      if (subDObj != null)
      {
        // Interpolation commands are offered only to the RE and NFR reseller editions; every other
        // edition gets 0.
        if (this.PsVersion == ProductVersion.PowerSurfacingRE
          || this.PsVersion == ProductVersion.PowerSurfacingNFRReseller)
        {
          if (cmd == CommandLabels.AddInterpolation || cmd == CommandLabels.PreviewSelectedInterpolation)
          {
            // Preview shares the AddInterpolation enable state, so both are enabled together.
            if (EnableFunction(CommandLabels.AddInterpolation) == 1)
            {
              return 1;
            }
            return 0;
          }

          if (cmd == CommandLabels.BrepTweakRemoveAll &&
            EnableFunction(CommandLabels.BrepTweakRemoveAll) == 1)
          {
            return 1;
          }
        }
      }
      return 0;
    }

    public int EnableExtractReferenceMesh()
    {
      int enable = 0;
      // Outside editing, having any active document is enough; in editing mode a SubD object must
      // be under edit.
      if (this.IsNotEditingModeAndHasActiveDoc() == 1)
      {
        return 1;
      }

      else if (this.IsEditingMode() == 1)
      {
        VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
        if (subDObj == null)
        {
          enable = 0;
        }
        else
        {
          enable = 1;
        }
      }
      return enable;
    }

    /// <summary>
    /// Sends the given command to the EditSubD object.
    /// </summary>
    /// <param name="cmd">The command to execute.</param>
    public void ExecuteShader(string cmd)
    {
      VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
      if (subDObj != null)
      {
        if (cmd == CommandLabels.ShaderDisplayZebra)
        {
          // Choosing a style that is already active falls through to the default shader, so the
          // command toggles the style off.
          if (subDObj.ShaderDisplayStyle != ShaderDisplayStyle.Zebra)
          {
            // Zebra and default shading turn the control mesh back on, while curvature and
            // distance shading turn it off.
            this.EnableControlMesh();
            this.ExecuteCommand(CommandLabels.ShaderDisplayZebra);
            return;
          }
        }
        else if (cmd == CommandLabels.ShaderDisplayCurvature)
        {
          if (subDObj.ShaderDisplayStyle != ShaderDisplayStyle.Curvature)
          {
            this.DisableControlMesh();
            EditSubdPMPage page = Global.OpenContext.UserPage as EditSubdPMPage;
            this.ExecuteCommand(CommandLabels.ShaderDisplayCurvature);
            return;
          }
        }
        else if (cmd == CommandLabels.ShaderDisplayDistance)
        {
          if (subDObj.ShaderDisplayStyle != ShaderDisplayStyle.DistanceBetweenMeshes)
          {
            this.DisableControlMesh();
            
            this.ExecuteCommand(CommandLabels.ShaderDisplayDistance);

            // Only the distance shader refreshes the viewing panel after it runs.
            EditSubdPMPage page = Global.OpenContext.UserPage as EditSubdPMPage;
            if (page != null)
            {
              page.viewing.UpdateUI();
            }

            return;
          }
        }

        this.EnableControlMesh();
        this.ExecuteCommand(CommandLabels.ShaderDisplayDefault);
      }
    }

    private void DisableControlMesh()
    {
      EditSubdPMPage page = Global.OpenContext.UserPage as EditSubdPMPage;
      if (page != null)
      {
        page.viewing.DisableControlMesh();
      }
    }

    private void EnableControlMesh()
    {
      EditSubdPMPage page = Global.OpenContext.UserPage as EditSubdPMPage;
      if (page != null)
      {
        page.viewing.EnableControlMesh();
      }
    }

    /// <summary>
    /// Determines if the specified command is enabled.  
    /// </summary>
    /// <param name="cmd">Command to check for.  These are defined in CommandLabels.cs in CoreC++/PSModel</param>
    /// <returns>1 if it is enabled, 0 if not.</returns>
    public int EnableShader(string cmd) //technically only the INTEROP version
    {
      if (this.IsEditingMode() == 0)
      {
        return 0;
      }
      else
      {
        if (SubdivisionEditor.Addin.sketchPage != null)
        {
          if (SubdivisionEditor.Addin.sketchPage.IsCreating == true)
          {
            return 0;
          }
        }
      }
      
      {
        VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
        if (subDObj != null)
        {
          if (cmd == CommandLabels.ShaderDisplayZebra)
          {
            if (subDObj.ShaderDisplayStyle == ShaderDisplayStyle.Zebra)
            {
              // The returned int is an SWEnableMethod value, not a plain 0/1 flag: 3 means
              // selected and enabled, 1 means enabled but not selected, and 0 means disabled.
              return (int)SWEnableMethod.SelectAndEnable;
            }
            
            return (int)SWEnableMethod.DeselectAndEnable;
            
          }
          else if (cmd == CommandLabels.ShaderDisplayCurvature)
          {
            if (subDObj.ShaderDisplayStyle == ShaderDisplayStyle.Curvature)
            {
              return (int)SWEnableMethod.SelectAndEnable;
            }
            else
            {
              return (int)SWEnableMethod.DeselectAndEnable;
            }
          }
          else if (cmd == CommandLabels.ShaderDisplayDistance)
          {
            // Distance shading needs RE or NFR reseller, editing mode, and a reference geometry,
            // and below that a control mesh with at least one face.
            if (this.CanExecuteDistanceDisplay() == 0)
            {
              return (int)SWEnableMethod.DeselectAndDisable;
            }

            if (subDObj.SubDExec.ControlMesh.GetPolyFaces().Size == 0)
            {
              return (int)SWEnableMethod.DeselectAndDisable;
            }

            if (subDObj.ShaderDisplayStyle == ShaderDisplayStyle.DistanceBetweenMeshes)
            {
              return (int)SWEnableMethod.SelectAndEnable;
            }
            else
            {
              return (int)SWEnableMethod.DeselectAndEnable;
            }
          }
        }
      }

      // Reached outside the editing mode's shader commands or when no SubD object is being edited,
      // so an unknown command comes back unselected and disabled (0).
      return (int)SWEnableMethod.DeselectAndDisable;
    }

    public int EnableFunction(string cmd)
    {
      // No command is enabled while the sketch page is creating, and this check comes before the
      // Toggle Blocking and Undo cases.
      if (SubdivisionEditor.Addin.sketchPage != null)
      {
        if (SubdivisionEditor.Addin.sketchPage.IsCreating == true)
        {
          return 0;
        }
      }

      // We do this for the blocking toggle.
      if (cmd == "Toggle Blocking")
      {
        return 1;
      }

      // Normally these are handled by being in a mode.
      if (cmd == "Undo" || cmd == "CommandStackPlayer")
      {
        if (SubDEditor != null)
        {
          // Undo and command playback are enabled only when the command mode stack holds just the
          // base mode, meaning no nested command is active.
          if (this.IsSelectionMode() == false)
          {
            return 0;
          }
          return 1;
        }
      }

      if (Global.OpenContext != null)
      {
        if (Global.OpenContext.IsEditingMode == true)
        {
          // The cached enable flags for every command in CmdDictionary are refreshed in one pass
          // only when the executive marks icons stale; later calls read the cache until the flag
          // is set again.
          if (AbstractExecutive.IconsNeedUpdate)
          {
            var cmdList = SubDEditor.CmdDictionary.Keys.ToIwTArray();
            for (int i = 0, size = cmdList.GetSize(); i < size; ++i)
            {
              if (UICallback.CanExecuteUICommand(cmdList[i]))
              {
                SubDEditor.CmdDictionary[cmdList[i]] = 1;
              }
              else
              {
                SubDEditor.CmdDictionary[cmdList[i]] = 0;
              }
            }
            if (Global.OpenContext.UserPage != null)
            {
              (Global.OpenContext.UserPage as EditSubdPMPage).UpdateUndoRedo();
            }

            // Cleared only after every entry is rewritten, so a throw inside the loop leaves the
            // flag set and forces a full refresh on the next call.
            AbstractExecutive.IconsNeedUpdate = false;
          }

          // A command missing from CmdDictionary falls through and is reported as disabled.
          if (SubDEditor.CmdDictionary.ContainsKey(cmd) == true)
          {
            return SubDEditor.CmdDictionary[cmd];
          }
        }
      }

      return 0;
    }

    public int EnableFunctionRetopo(string cmd)
    {
      // Retopology commands apply only to the RE and NFR reseller editions; for those the normal
      // enable rules follow.
      if (this.PsVersion != ProductVersion.PowerSurfacingRE
        && this.PsVersion != ProductVersion.PowerSurfacingNFRReseller)
      {
        return 0;
      }
      return this.EnableFunction(cmd);
    }

    public bool IsSelectionMode()
    {
      if (Global.OpenContext == null || Global.OpenContext.CMController == null)
      {
        return false;
      }
      // The guard checks OpenContext.CMController, but the mode is read from
      // Global.CommandModeController.
      AbstractTopLevelCommandMode currentCommandMode = Global.CommandModeController.CurrentCommandMode;
      var cmd = currentCommandMode as VPGACommandModeDistributor;
      // A stack count of exactly 1 means only the distributor itself is on the stack; any pushed
      // sub-mode makes this false.
      if (cmd != null && cmd.CommandModeMgr != null && cmd.CommandModeMgr.CommandModeStack.Count == 1)
      {
        return true;
      }
      return false;
    }

    public int DisableFunction(string cmd)
    {
      // Tests for the SWEnableMethod.DeselectAndEnable value (1), the same value EnableFunction
      // returns for an enabled command, so an enabled command maps to 0 here and anything else
      // maps to 1.
      if (this.EnableFunction(cmd) == (int)SWEnableMethod.DeselectAndEnable)
      {
        return 0;
      }

      return 1;
    }

    /// <summary>
    /// Determines if the command is enabled.  
    /// </summary>
    /// <returns>1 if it is enabled, 0 if not.</returns>
    public int EnablePMP()
    {
      if (SubdivisionEditor.Addin.iSwApp.ActiveDoc != null)
      {
        return 1;
      }
      else
        return 0;
    }

    public int IsNotEditingMode()
    {
      if (this.ActiveModDoc != null)
      {
        ISketchManager sketchManager = this.ActiveModDoc.SketchManager;
        if (sketchManager != null)
        {
          // Any active ordinary sketch counts as editing, which stops the model from getting
          // highlighting in a plain sketch.
          Sketch activeSketch = sketchManager.ActiveSketch as Sketch;
          if (activeSketch != null)
          {
            // PSModel will just be confused if we recieve any predictive highlighting
            // in a normal sketch environment. 
            return 0;
          }
        }
      }

      if (SubdivisionEditor.Addin != null)
      {
        if (SubdivisionEditor.Addin.SubDEditor != null)
        {
          if (SubdivisionEditor.Addin.SubDEditor.IsEditingMode ||
            (SubdivisionEditor.IsInPreEditing))
          {
            return 0;
          }
        }
        else if (SubdivisionEditor.IsInPreEditing)
        {
          return 0;
        }

      }
      return 1;
    }

    public int HasSurfaceSelected()
    {
      var swDoc = SubdivisionEditor.Addin.ActiveModDoc;
      if (swDoc != null)
      {
        var stuff = swDoc.SelectionManager as SelectionMgr;
        // Only the last selected object, at index equal to the count, is checked for being a face;
        // earlier selections are ignored.
        int selected = stuff.GetSelectedObjectCount2(-1);
        if (selected > 0)
        {
          object obj = (object)stuff.GetSelectedObject6(selected, -1);
          if (obj != null)
          {
            var selType = (swSelectType_e)stuff.GetSelectedObjectType3(selected, -1);
            if (selType == swSelectType_e.swSelFACES)
            {
              return 1;
            }
          }
        }

      }
      return 0;
    }

    /// <summary>
    /// Determines if SW can also consider the document open, other than when in editing mode.  
    /// (Should we extract, for example).
    /// </summary>
    /// <returns></returns>
    public int IsNotEditingModeAndHasActiveDoc()
    {
      ModelDoc2 swDoc = this.ActiveModDoc;
      if (swDoc == null)
      {
        return 0;
      }

      return this.IsNotEditingMode();
    }

    public int CanExecuteDistanceDisplay()
    {
      ModelDoc2 swDoc = this.ActiveModDoc;
      if (swDoc == null)
      {
        return 0;
      }

      if (this.IsNotEditingMode() == 1)
      {
        return 0;
      }

      if (this.PsVersion != ProductVersion.PowerSurfacingRE
        && this.PsVersion != ProductVersion.PowerSurfacingNFRReseller)
      {
        return 0;
      }

      VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
      if (subDObj != null && subDObj.ReferenceGeometry != null)
      {
        return 1;
      }
      return 0;
    }

    public int IsEditingModeAndHasReferenceMesh()
    {
      ModelDoc2 swDoc = this.ActiveModDoc;
      if (swDoc == null)
      {
        return 0;
      }
      if (this.IsNotEditingMode() == 1)
      {
        return 0;
      }

      // Needs an active document, editing mode, RE or NFR reseller, the base selection mode, and
      // reference geometry on the edited object.
      if (this.PsVersion != ProductVersion.PowerSurfacingRE
        && this.PsVersion != ProductVersion.PowerSurfacingNFRReseller)
      {
        return 0;
      }

      if (this.IsSelectionMode() == false)
      {
        return 0;
      }

      VPGASubDObject subDObj = Global.GetEditObject() as VPGASubDObject;
      if (subDObj != null && subDObj.ReferenceGeometry != null)
      {
        return 1;
      }
      return 0;
    }

    #region UI Methods
    /// <summary>
    /// This is the event handler that SolidWorks will call when they wish to connect
    /// our addin.
    /// </summary>
    /// <returns>true if load succeeded</returns>
    public bool AttachEventHandlers()
    {
      AttachSwEvents();
      AttachEventsToAllDocuments();
      return true;
    }

    /// <summary>
    /// Attach model doc events for any other open documents.  
    /// </summary>
    public void AttachEventsToAllDocuments()
    {
      ModelDoc2 modDoc = (ModelDoc2)iSwApp.GetFirstDocument();
      while (modDoc != null)
      {
        // Documents already in openDocs are skipped, so calling this again from load, open or new
        // events adds no second handler.
        if (!openDocs.Contains(modDoc))
        {
          this.AttachModelDocEventHandler(modDoc);
        }

        modDoc = (ModelDoc2)modDoc.GetNext();
      }
    }

    public void AttachEventsToCurrentDocument(bool connectRender = true, bool connectMouse = true,
      bool connectKeyboard = true)
    {
      ModelDoc2 swDoc = this.ContextDocMgr.ActivePartDoc;
      // When no part is active yet but SolidWorks has an active document, the document change is
      // run first so the context manager picks up the part.
      if (swDoc == null &&
          this.SwApp.ActiveDoc != null)
      {
        this.OnDocChange();
        swDoc = this.ContextDocMgr.ActivePartDoc;
      }
      if (swDoc != null && openDocs.Contains(swDoc))
      {
        DocumentEventHandler handler = (DocumentEventHandler)openDocs[swDoc];
        if (handler != null)
        {
          handler.ConnectModelViews(connectRender, connectMouse, connectKeyboard);
        }
      }
    }

    /// <summary>
    /// Attaches SW events to the specified model document.  
    /// </summary>
    /// <param name="modDoc">The document to attach events to.</param>
    /// <returns>True on success, false on failure.</returns>
    public bool AttachModelDocEventHandler(ModelDoc2 modDoc)
    {
      if (modDoc == null)
      {
        return false;
      }

      DocumentEventHandler docHandler = null;
      if (!openDocs.Contains(modDoc))
      {
        // Only part and assembly documents get handlers; every other document type returns false
        // and is not tracked.
        switch ((swDocumentTypes_e)modDoc.GetType())
        {
          case swDocumentTypes_e.swDocPART:
            docHandler = new PartEventHandler(modDoc, this);
            break;
          case swDocumentTypes_e.swDocASSEMBLY:
            docHandler = new AssemblyEventHandler(modDoc, this);
            break;
          default:
            return false;
        }
        if (docHandler != null)
        {
          docHandler.AttachEventHandlers();
          // The handler is added to openDocs only after its events are attached.
          openDocs.Add(modDoc, docHandler);
        }
      }


      return true;
    }

    /// <summary>
    /// Detaches SW events to the specified model document.  
    /// </summary>
    /// <param name="modDoc">The document to detach events from.</param>
    /// <returns>True on success, false on failure.</returns>
    public bool DetachModelEventHandler(ModelDoc2 modDoc)
    {
      // Only removes the map entry; the handler's events are not detached here.
      DocumentEventHandler handle = (DocumentEventHandler)openDocs[modDoc];
      openDocs.Remove(modDoc);
      modDoc = null;
      return true;
    }

    /// <summary>
    /// This is the event that SolidWorks calls when it wants to disconnect our addin.
    /// </summary>
    /// <returns>true if it succeeds.</returns>
    public bool DetachEventHandlers()
    {
      DetachSwEvents();

      DocumentEventHandler handle;
      int cnt = openDocs.Count;
      object[] keyArray = new object[cnt];
      // Keys are copied first so the map is not walked directly while each handler detaches.
      openDocs.Keys.CopyTo(keyArray, 0);

      //Clean up document event handlers
      foreach (ModelDoc2 mdTemp in keyArray)
      {
        handle = (DocumentEventHandler)openDocs[mdTemp];
        handle.DetachEventHandlers();
        handle = null;
      }

      return true;
    }

    #endregion

    #region Event Methods
    // Event methods for every event that has a list defined in SolidWorks
    public int OnDocChange()
    {
      if (SubDEditor == null)
      {
        // The editor is created lazily on the first document change, before the active document is
        // set.
        SubDEditor = new SubdivisionEditor(this.SwApp, this);
      }
      this.ContextDocMgr.SetActiveDocument(this.SwApp.ActiveDoc as ModelDoc2);
      return 0;
    }

    //This method adds event handlers for documents that were added when editing a part from an assembly so they will also
    //participate in the edit (for example a drag operation).
    public int OnDocLoad(string docTitle, string docPath)
    {
      this.AttachEventsToAllDocuments();
      return 0;
    }

    // FileName: fully qualified document name
    private int FileOpenPostNotify(string FileName)
    {
      this.AttachEventsToAllDocuments();
      return 0;
    }

    public int OnFileNew(object newDoc, int docType, string templateName)
    {
      this.AttachEventsToAllDocuments();
      this.ContextDocMgr.RegisterSwDocument(newDoc as ModelDoc2);
      return 0;
    }

    public int OnModelChange()
    {
      if (Global.OpenContext != null)
      {
        if (Global.OpenContext.IsEditingMode == true)
        {
          EditSubdPMPage page = Global.OpenContext.UserPage as EditSubdPMPage;
          if (page != null)
          {
            page.UpdateUI(false);
          }
        }
      }
      return 0;
    }

    /// <summary>
    /// Handle for the SolidWorks Destroy event
    /// </summary>
    /// <param name="destroyType">Type of destroy event</param>
    /// <returns>0</returns>
    public int OnClose(int destroyType)
    {
      if (this.ModelessMsgBox != null)
      {
        this.ModelessMsgBox.Close();
      }
      IwgfxInterface.OnClose();
      // SubDEditor is used without a null check, so this throws if no document change ever created
      // the editor.
      this.SubDEditor.InvalidateAllGraphicObjects();
      if (Global.OpenContext != null)
      {
        // Editing mode is cleared before the active document check, so it is reset even when no
        // document is open.
        Global.OpenContext.IsEditingMode = false;
      }
      ModelDoc2 swDoc = this.ActiveModDoc;
      if (swDoc == null)
      {
        return 0;
      }
      if (Global.OpenContext != null)
      {
        ContextDocMgr.ActivePartContext.ClearCurrentContext(true);
      }
      // Runs only when a document is active, because the early return above skips it.
      ContextDocMgr.SetActivePartDocument(null);
      
      return 0;
    }

    public int DisplayModeChangePostNotify()
    {
      ModelDoc2 activeDoc = this.ActiveModDoc;
      if (activeDoc == null)
      {
        return 0;
      }
      ModelDocExtension swModExt = activeDoc.Extension;
      object objval;
      Array array;

      DisplayStateSetting swDispStateSetting = swModExt.GetDisplayStateSetting((int)swDisplayStateOpts_e.swSpecifyDisplayState);
      swDispStateSetting.Option = ((int)swDisplayStateSetting_e.swDisplayStateComponentMode);
      objval = swModExt[swDispStateSetting];
      array = (Array) objval;

        // Only a single-entry result is handled; other array lengths change nothing.
        if (array.Length == 1)
        {
            int result = (int) array.GetValue(0);

            var subDObj = Global.GetEditObject() as VPGASubDObject;

            switch (result)
            {
                // Lightweight, resolved and hide-option states all show the SubD mesh; large shows
                // the cage; suppressed shows the control mesh.
                case (int) swComponentDisplaySetting_e.swComponentLightweight:
                    this.ExecuteCommand(CommandLabels.DisplaySubDMesh);
                    break;

                case (int) swComponentDisplaySetting_e.swComponentResolved:
                    this.ExecuteCommand(CommandLabels.DisplaySubDMesh);
                    break;

                case (int) swComponentDisplaySetting_e.swComponentHideOpt:
                    this.ExecuteCommand(CommandLabels.DisplaySubDMesh);
                    break;

                case (int) swComponentDisplaySetting_e.swComponentLarge:
                    this.ExecuteCommand(CommandLabels.DisplaySubDCage);
                    break;

                case (int) swComponentDisplaySetting_e.swComponentSuppressed:
                    this.ExecuteCommand(CommandLabels.DisplayControlMesh);
                    break;
            }
        }
        return 0;
    }
    #endregion
  }
}
