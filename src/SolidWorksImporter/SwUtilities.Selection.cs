/*
 * Turns the open SolidWorks model and its current selection into the objects the subdivision
 * editor works with. GetPartDocument yields a part document: for other documents it either inserts
 * a new virtual part into the assembly or, on reconversion, finds the component whose body matches
 * a stored persistent ID and enters edit-part mode on it. The editor's graphics updates are held
 * off during that assembly work. The selection helpers all read the selection manager of
 * Addin.ActiveModDoc: GetSelectedFeature and GetSelectedBody look only at the last selected item,
 * while GetSelectedBodies visits every item. PreSelectSWReferenceEntities works the other way,
 * adding to the selection the entities named by the edit object's B-rep constraint tags.
 */
using static SolidWorksImporter.SubdivisionEditor;
using System;
using TeltaZo.IwGeometry;

#pragma warning disable 0618 // Considered Obsolete

namespace SolidWorksImporter
{
  public static partial class SwUtilities
  {
    /// <summary>
    /// Gets the given model document as a SolidWorks.Interop.sldworks.PartDoc object. For an assembly, a virtual part is inserted or, on reconversion, located.
    /// </summary>
    /// <returns>The PartDoc object or null.</returns>
    public static SolidWorks.Interop.sldworks.PartDoc GetPartDocument(SolidWorks.Interop.sldworks.IModelDoc2 modDoc, bool isReconversion, byte[] recyclePID)
    {
      // When modDoc is already a part, this cast succeeds and it is returned unchanged, and
      // everything below runs only for documents that are not parts.
      SolidWorks.Interop.sldworks.PartDoc partDoc = modDoc as SolidWorks.Interop.sldworks.PartDoc;

      if (partDoc == null)
      {
        // Graphics updates stay off while components are created or searched, and are switched
        // back on once either branch has finished.
        Addin.SubDEditor.EnableGraphicsUpdate = false;
        SolidWorks.Interop.sldworks.SelectionMgr selMgr = modDoc.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr;
        // The code below treats the document as an assembly, since insertion and the component
        // search both go through assDoc.
        SolidWorks.Interop.sldworks.AssemblyDoc assDoc = modDoc as SolidWorks.Interop.sldworks.AssemblyDoc;

        if (!isReconversion)
        {
          // A fresh conversion selects the front plane, which is then used as the placement plane
          // for the new virtual part.
          modDoc.Extension.SelectByID2("Front Plane", "PLANE", 0, 0, 0, false, 0, null, 0);

          // Passing false as the append flag above replaced any earlier selection, so item 1 with
          // mark -1 is the plane that was just selected.
          SolidWorks.Interop.sldworks.Feature selectedFeature = (SolidWorks.Interop.sldworks.Feature)selMgr.GetSelectedObject6(1, -1);
          SolidWorks.Interop.sldworks.RefPlane inPlacePlane = (SolidWorks.Interop.sldworks.RefPlane)selectedFeature.GetSpecificFeature2();

          SolidWorks.Interop.sldworks.Component2 newComp;
          // newComp comes back null if no virtual part was inserted, and in that case partDoc
          // stays null and null is returned.
          assDoc.InsertNewVirtualPart(inPlacePlane, out newComp);

          if (newComp != null)
          {
            var modelDoc2 = (SolidWorks.Interop.sldworks.ModelDoc2)newComp.GetModelDoc2();
            partDoc = (SolidWorks.Interop.sldworks.PartDoc)modelDoc2;

            // The mate is deleted only when it can be selected by that name, and if selection
            // fails nothing is deleted.
            if (modDoc.Extension.SelectByID2("InPlace1", "MATE", 0, 0, 0, false, 0, null, 0))
              modDoc.EditDelete();
          }

          // Clears the plane or mate selection so later selection-based helpers do not pick it up.
          modDoc.ClearSelection2(true);
        }
        else
        {
          // A reconversion must come with a recycle persistent ID, and a fresh conversion must not
          // have one.
          IwAssert.IsTrue(isReconversion == (recyclePID != null));

          // Passing false asks for components at every level of the assembly, not only top-level
          // ones.
          object[] comps = assDoc.GetComponents(false);
          bool found = false;
          for (int i = 0; i < comps.Length; i++)
          {
            SolidWorks.Interop.sldworks.Component2 comp = comps[i] as SolidWorks.Interop.sldworks.Component2;
            if (comp != null)
            {
              object assocIBodies;
              // swAllBodies covers both solid and surface bodies, and a component without bodies
              // yields null and is skipped.
              object[] bodies = (object[])comp.GetBodies3((int)SolidWorks.Interop.swconst.swBodyType_e.swAllBodies, out assocIBodies);
              if (bodies != null)
              {
                for (int j = 0; j < bodies.Length; j++)
                {
                  var bod = bodies[j] as SolidWorks.Interop.sldworks.Body2;
                  // A return of 1 means this body's persistent reference matches recyclePID, and
                  // the first matching body in component order wins.
                  if (modDoc.Extension.IsSamePersistentID(recyclePID, modDoc.Extension.GetPersistReference3(bod)) == 1)
                  {
                    SolidWorks.Interop.sldworks.ModelDoc2 compModDoc = (SolidWorks.Interop.sldworks.ModelDoc2)comp.GetModelDoc2();
                    // Selecting the component and then calling EditPart2 puts the assembly into
                    // in-context editing of that part before its document is returned.
                    comp.Select(false);
                    int status = 0;
                    assDoc.EditPart2(true, true, ref status);
                    partDoc = (SolidWorks.Interop.sldworks.PartDoc)compModDoc;
                    found = true;
                    break;
                  }
                }
                // Also leaves the component loop once a match is found, and if nothing matches
                // partDoc stays null.
                if (found)
                  break;
              }
            }
          }
        }

        Addin.SubDEditor.EnableGraphicsUpdate = true;
      }

      return partDoc;
    }

    public static void ClearSelection()
    {
      // Does nothing when no document is active.
      SolidWorks.Interop.sldworks.ModelDoc2 modDoc = Addin.ActiveModDoc;
      if (modDoc != null)
        modDoc.ClearSelection2(true);
    }

    /// <summary>
    /// Preselect SwBrep edges/Faces/Entities
    /// </summary>
    public static void PreSelectSWReferenceEntities(out IwTArray<String> preSelection)
    {
      // preSelection is always a new array, so it is empty when no tag resolves to an entity.
      preSelection = new IwTArray<String>();

      SolidWorks.Interop.sldworks.ModelDoc2 modDoc = (SolidWorks.Interop.sldworks.ModelDoc2)Addin.ActiveModDoc;
      SolidWorks.Interop.sldworks.SelectionMgr selMgr = modDoc.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr;
      var subD = TeltaZo.Platform.Global.GetEditObject() as TeltaZo.Platform.VPGASubDObject;
      IwTArray<String> brepTagStrings = new IwTArray<String>();
      // Gathers distinct, non-empty tag strings from every B-rep constraint, so each entity is
      // looked up and selected only once.
      foreach (TeltaZo.SubdivisionLibrary.BrepConstraintAttribute attrib in subD.SubDExec.GetAllBrepConstraints())
      {

        if (attrib.TagString != null && attrib.TagString.Length > 0)
        {

          brepTagStrings.AddUnique(attrib.TagString);

        }
      }
      foreach (String str in brepTagStrings)
      {
        // Tags that resolve to null are skipped and not reported back in preSelection.
        var entity = GetObjectFromString(Addin.SwApp, modDoc, str);
        if (entity != null)
        {
          // Each entity gets its own fresh select data and is appended to the current selection,
          // not put in its place.
          SolidWorks.Interop.sldworks.ISelectData swSelectData = selMgr.CreateSelectData();
          selMgr.AddSelectionListObject(entity, swSelectData);
          preSelection.AddUnique(str);
        }
      }
    }

    public static SolidWorks.Interop.sldworks.Feature GetSelectedFeature(bool checkNullBody = false)
    {
      SolidWorks.Interop.sldworks.Feature feature = null;

      SolidWorks.Interop.sldworks.ModelDoc2 modDoc = (SolidWorks.Interop.sldworks.ModelDoc2)Addin.ActiveModDoc;
      SolidWorks.Interop.sldworks.SelectionMgr selMgr = modDoc.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr;

      // Mark -1 counts selected items whatever their mark.
      int count = selMgr.GetSelectedObjectCount2(-1);
      if (count > 0)
      {
        // Selection indexes start at 1, so count is the last selected item, e.g. with three items
        // selected, item 3 is read.
        object entity = selMgr.GetSelectedObject6(count, -1);

        if (entity != null)
        {
          // Each supported selection type is mapped to a feature that owns it, and any other type
          // returns null at once.
          switch ((SolidWorks.Interop.swconst.swSelectType_e)selMgr.GetSelectedObjectType3(count, -1))
          {
            case SolidWorks.Interop.swconst.swSelectType_e.swSelBODYFEATURES:
            case SolidWorks.Interop.swconst.swSelectType_e.swSelREFSURFACES:
            {
              feature = entity as SolidWorks.Interop.sldworks.Feature;
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelFACES:
            {
              SolidWorks.Interop.sldworks.Face2 face = entity as SolidWorks.Interop.sldworks.Face2;
              feature = face.GetFeature();
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelEDGES:
            {
              SolidWorks.Interop.sldworks.Edge edge = entity as SolidWorks.Interop.sldworks.Edge;
              // An edge is mapped through its body to the first feature that body lists.
              SolidWorks.Interop.sldworks.Body2 body = (SolidWorks.Interop.sldworks.Body2)edge.GetBody();
              object[] Features = (object[])body.GetFeatures();
              if (Features != null && Features.Length > 0)
                feature = Features[0] as SolidWorks.Interop.sldworks.Feature;
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelVERTICES:
            {
              SolidWorks.Interop.sldworks.Vertex vrt = entity as SolidWorks.Interop.sldworks.Vertex;
              object[] edges = (object[])vrt.GetEdges();
              // A vertex is reached through its first edge, and that edge's body supplies the
              // feature.
              SolidWorks.Interop.sldworks.Body2 body = (SolidWorks.Interop.sldworks.Body2)((SolidWorks.Interop.sldworks.Edge)edges[0]).GetBody();
              object[] Features = (object[])body.GetFeatures();
              if (Features != null && Features.Length > 0)
                feature = Features[0] as SolidWorks.Interop.sldworks.Feature;
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelSURFACEBODIES:
            case SolidWorks.Interop.swconst.swSelectType_e.swSelSOLIDBODIES:
            {
              SolidWorks.Interop.sldworks.Body2 body2 = entity as SolidWorks.Interop.sldworks.Body2;
              object[] features = (object[])body2.GetFeatures();
              if (features != null && features.Length > 0)
                feature = features[0] as SolidWorks.Interop.sldworks.Feature;
            }
            break;

            default:
              return null;
          }
        }
      }

      return feature;
    }

    public static SolidWorks.Interop.sldworks.Body2 GetSelectedBody(bool checkNullBody = false)
    {
      SolidWorks.Interop.sldworks.Body2 body = null;

      SolidWorks.Interop.sldworks.ModelDoc2 modDoc = (SolidWorks.Interop.sldworks.ModelDoc2)Addin.ActiveModDoc;
      SolidWorks.Interop.sldworks.SelectionMgr selMgr = modDoc.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr;

      int count = selMgr.GetSelectedObjectCount2(-1);
      if (count > 0)
      {
        object entity = selMgr.GetSelectedObject6(count, -1);

        if (entity != null)
        {
          // Mirrors the mapping in GetSelectedFeature, but each case yields the owning body in
          // place of a feature.
          switch ((SolidWorks.Interop.swconst.swSelectType_e)selMgr.GetSelectedObjectType3(count, -1))
          {
            case SolidWorks.Interop.swconst.swSelectType_e.swSelBODYFEATURES:
            case SolidWorks.Interop.swconst.swSelectType_e.swSelREFSURFACES:
            {
              var feature = entity as SolidWorks.Interop.sldworks.Feature;
              body = feature.GetBody() as SolidWorks.Interop.sldworks.Body2;
              // With checkNullBody set, a feature that has no direct body falls back to the body
              // of its first face.
              if (body == null && checkNullBody == true)
              {
                object[] faces = (object[])feature.GetFaces();
                if (faces != null)
                {
                  object firstFace = faces[0];
                  SolidWorks.Interop.sldworks.Face2 fff = firstFace as SolidWorks.Interop.sldworks.Face2;
                  if (fff != null)
                  {
                    body = (SolidWorks.Interop.sldworks.Body2)fff.GetBody();
                  }
                }
              }
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelFACES:
            {
              SolidWorks.Interop.sldworks.Face2 face = entity as SolidWorks.Interop.sldworks.Face2;
              body = face.GetBody() as SolidWorks.Interop.sldworks.Body2;
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelEDGES:
            {
              SolidWorks.Interop.sldworks.Edge edge = entity as SolidWorks.Interop.sldworks.Edge;
              body = (SolidWorks.Interop.sldworks.Body2)edge.GetBody();
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelVERTICES:
            {
              SolidWorks.Interop.sldworks.Vertex vrt = entity as SolidWorks.Interop.sldworks.Vertex;
              object[] edges = (object[])vrt.GetEdges();
              body = (SolidWorks.Interop.sldworks.Body2)((SolidWorks.Interop.sldworks.Edge)edges[0]).GetBody();
            }
            break;

            case SolidWorks.Interop.swconst.swSelectType_e.swSelSURFACEBODIES:
            case SolidWorks.Interop.swconst.swSelectType_e.swSelSOLIDBODIES:
            {
              body = entity as SolidWorks.Interop.sldworks.Body2;
            }
            break;

            default:
              return null;
          }
        }
      }

      return body;
    }

    public static IwTArray<SolidWorks.Interop.sldworks.Body2> GetSelectedBodies(bool checkNullBody = false)
    {
      IwTArray<SolidWorks.Interop.sldworks.Body2> allBodies = new IwTArray<SolidWorks.Interop.sldworks.Body2>();
      SolidWorks.Interop.sldworks.Body2 body = null;

      SolidWorks.Interop.sldworks.ModelDoc2 modDoc = (SolidWorks.Interop.sldworks.ModelDoc2)Addin.ActiveModDoc;
      SolidWorks.Interop.sldworks.SelectionMgr selMgr = modDoc.SelectionManager as SolidWorks.Interop.sldworks.SelectionMgr;

      int count = selMgr.GetSelectedObjectCount2(-1);
      if (count > 0)
      {
        for (int i = 0; i < count; i++)
        {
          // The loop index is 0-based while selection indexes are 1-based, so i = 0 reads item 1
          // and i = count - 1 reads item count.
          object entity = selMgr.GetSelectedObject6(i + 1, -1);

          if (entity != null)
          {
            switch ((SolidWorks.Interop.swconst.swSelectType_e)selMgr.GetSelectedObjectType3(i + 1, -1))
            {
              case SolidWorks.Interop.swconst.swSelectType_e.swSelBODYFEATURES:
              case SolidWorks.Interop.swconst.swSelectType_e.swSelREFSURFACES:
              {
                var feature = entity as SolidWorks.Interop.sldworks.Feature;
                body = feature.GetBody() as SolidWorks.Interop.sldworks.Body2;
                // Same fallback as in GetSelectedBody: the body of the feature's first face is
                // used when the feature reports none.
                if (body == null && checkNullBody == true)
                {
                  object[] faces = (object[])feature.GetFaces();
                  if (faces != null)
                  {
                    object firstFace = faces[0];
                    SolidWorks.Interop.sldworks.Face2 fff = firstFace as SolidWorks.Interop.sldworks.Face2;
                    if (fff != null)
                    {
                      body = (SolidWorks.Interop.sldworks.Body2)fff.GetBody();
                    }
                  }
                }
              }
              break;

              case SolidWorks.Interop.swconst.swSelectType_e.swSelFACES:
              {
                SolidWorks.Interop.sldworks.Face2 face = entity as SolidWorks.Interop.sldworks.Face2;
                body = face.GetBody() as SolidWorks.Interop.sldworks.Body2;
              }
              break;

              case SolidWorks.Interop.swconst.swSelectType_e.swSelEDGES:
              {
                SolidWorks.Interop.sldworks.Edge edge = entity as SolidWorks.Interop.sldworks.Edge;
                body = (SolidWorks.Interop.sldworks.Body2)edge.GetBody();
              }
              break;

              case SolidWorks.Interop.swconst.swSelectType_e.swSelVERTICES:
              {
                SolidWorks.Interop.sldworks.Vertex vrt = entity as SolidWorks.Interop.sldworks.Vertex;
                object[] edges = (object[])vrt.GetEdges();
                body = (SolidWorks.Interop.sldworks.Body2)((SolidWorks.Interop.sldworks.Edge)edges[0]).GetBody();
              }
              break;

              case SolidWorks.Interop.swconst.swSelectType_e.swSelSURFACEBODIES:
              case SolidWorks.Interop.swconst.swSelectType_e.swSelSOLIDBODIES:
              {
                body = entity as SolidWorks.Interop.sldworks.Body2;
              }
              break;

              default:
                // One unsupported item anywhere in the selection makes the whole call return null,
                // discarding bodies already gathered, not a partial list.
                return null;
            }
          }
          // Add does not check for repeats, so a body appears once per selected face, edge or
          // vertex that belongs to it.
          if (body != null)
            allBodies.Add(body);
        }
      }

      return allBodies;
    }
  }
}
#pragma warning restore 0618 // Considered Obsolete
