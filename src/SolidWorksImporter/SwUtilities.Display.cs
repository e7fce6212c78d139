/* Integration Platform - Integration with Solidworks Assemblies and Parts */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using Microsoft.CSharp;
using System.Windows;
using SolidWorks;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using GeometricApplications.Geometry;
using static SolidWorksImporter.SubdivisionEditor;

namespace SolidWorksImporter
{
    public static partial class SwUtilities
    {
        // SolidWorks API values used by the routines below
        private const int SwNoBlockingState = 0;
        private const int SwSelectOnlyBlockingState = 2;
        private const int SwOriginDisplayToggle = 6;
        private const int SwEdgeDisplayDuringDragToggle = 126;
        private const int SwAmbientShadowsToggle = 131;
        private const int SwMouseDragFaceMode = 6;
        private const int SwMouseDragEdgeMode = 5;
        private const int SwMouseDragVertexMode = 7;
        private const int SwMouseDragSketchMode = 8;
        private const int SwMouseDragPointMode = 10;
        private const int SwMouseDragComponentMode = 11;
        private const int SwDefaultPartTemplatePreference = 8;
        private const int SwNewDocumentPaperSize = 9;

        /* SafeSetBlockingState  - in general, the platform and internal routines of subdivision do not
         * play well with the blocking state that is built into solidworks.  We manage the blocking state
         * whenever possible/need to avoid unwanted results */
        public static void SafeSetBlockingState(bool block = true)
        {
            ModelDoc2 mDoc = Addin.ActiveModDoc;
            if (mDoc != null)
            {
                int blockingState = mDoc.GetBlockingState();

                // Blocking is only set when nothing else holds it, so a different state set by the
                // host or another caller is never overwritten.
                if ( block && !GlobalOptionsWindow.DisableSolidworksBlocking)
                {
                    if (blockingState == SwNoBlockingState)
                    {
                        mDoc.SetBlockingState(SwSelectOnlyBlockingState);
                    }
                }
                else if (blockingState == SwSelectOnlyBlockingState)
                {
                    mDoc.ResetBlockingState();
                }
            }
        }

        public static void SetSWOriginDisplay(bool show=true)
        {
            IModelDoc2 mDoc = Addin.ActiveModDoc;
            if (mDoc != null)
            {
                bool b = mDoc.Extension.GetUserPreferenceToggle(SwOriginDisplayToggle, 0);
                // The toggle is written only when it differs, which avoids a needless change to
                // the document's settings.
                if (b != show)
                {
                    mDoc.Extension.SetUserPreferenceToggle(SwOriginDisplayToggle, 0, show);
                }
            }
        }

        public static void SetIwColorsFromSwSettings()
        {
            var app = Addin.iSwApp;
            var colorTable = (ColorTable)app.GetColorTable();

            int nColorStandards = 0;
            string itemName = null;
            int itemColorRef = 0;

            if (colorTable != null)
            {
                nColorStandards = colorTable.GetStandardCount();

                // Colours not named in the branches below are read and ignored; a table with no
                // standards leaves the current settings as they are.
                for (int i = 0; i <= (nColorStandards - 1); i++)
                {
                    itemName = colorTable.GetNameAtIndex(i);
                    if (!String.IsNullOrEmpty(itemName))
                    {
                        itemColorRef = colorTable.GetColorRefAtIndex(i);

                        // A colour ref packs red in its lowest byte, then green, then blue; on a
                        // little-endian machine GetBytes puts them at indexes 0, 1 and 2. For
                        // 0x00FF8000 this gives red 0, green 128, blue 255.
                        byte[] colorBytes = BitConverter.GetBytes(itemColorRef);
                        // Alpha is always 255 here, so host colours are taken as fully opaque.
                        var iwColor = new IwColor(255,colorBytes[0], colorBytes[1], colorBytes[2]);

                        if (itemName == "Dynamic Highlight")
                        {
                            Global.PlatformSettings.HoverColor = iwColor;
                        }
                        else if (itemName == "Selected Item 1")
                        {
                            Global.PlatformSettings.SubObjHighlightColor = iwColor;
                        }
                        else if (itemName == "Edges in Shaded With Edges Mode")
                        {
                            // When the host does not show edges during a drag, edges are drawn
                            // black rather than in the shaded-edge colour.
                            var useEdgeDisplay = (bool)app.GetUserPreferenceToggle(SwEdgeDisplayDuringDragToggle);
                            if(useEdgeDisplay)
                                Global.PlatformSettings.EdgeStandardColor = iwColor;
                            else
                                Global.PlatformSettings.EdgeStandardColor = new IwColor(255,0, 0, 0);
                        }
                    }
                }
            }
        }

        public static bool IsSWMouseModeSet()
        {
            // check to see if solidworks mouse mode is set so that we can inject our own selection with the mouse
            int modeType = 0;

            // Face Mode
            modeType = SwMouseDragFaceMode;
            // The checks stop at the first active drag mode; the order does not change the result,
            // only how many calls are made.
            if ((bool)Addin.iSwApp.GetMouseDragMode(modeType) == true)  // toggle to true if mouse type is one of our modes
                return true;

            // Edge Mode
            modeType = SwMouseDragEdgeMode;
            if ((bool)Addin.iSwApp.GetMouseDragMode(modeType) == true)  // toggle to true if mouse type is one of our modes
                return true;
            
            // Vertex Mode
            modeType = SwMouseDragVertexMode;
            if ((bool)Addin.iSwApp.GetMouseDragMode(modeType) == true)  // toggle to true if mouse type is one of our modes
                return true;

            // Sketch Mode
            modeType = SwMouseDragSketchMode;
            if ((bool)Addin.iSwApp.GetMouseDragMode(modeType) == true)  // toggle to true if mouse type is one of our modes
                return true;
            
            // Point Mode
            modeType = SwMouseDragPointMode;
            if ((bool)Addin.iSwApp.GetMouseDragMode(modeType) == true)  // toggle to true if mouse type is one of our modes
                return true;
            
            // Component Mode
            modeType = SwMouseDragComponentMode;
            if ((bool)Addin.iSwApp.GetMouseDragMode(modeType) == true)  // toggle to true if mouse type is one of our modes
                return true;

            // none of our specified types are valid
            return false;
        }

        public static void DisableSwShadows()
        {
            // we cannot draw to the screen (at the same time) while the shadows are enabled.
            bool shadowisenabled = (bool)Addin.iSwApp.GetUserPreferenceToggle(SwAmbientShadowsToggle);

            // The user's shadow setting is recorded before turning shadows off, so
            // RestoreSwShadows and RefreshSwShadows can put back only what was on.
            Addin.ContextDocMgr.ActivePartContext.SwShadowsAreEnabledByUser = shadowisenabled;

            if (shadowisenabled)
            {
                // Shadows stay off until RestoreSwShadows runs, because the editor cannot draw
                // while they are on.
                Addin.iSwApp.SetUserPreferenceToggle(SwAmbientShadowsToggle, false);
            }
        }

        public static void RestoreSwShadows()
        {
            // dont restore them unless we had to initially disable the shadows
            if (Addin.ContextDocMgr.ActivePartContext.SwShadowsAreEnabledByUser)
            {
                Addin.iSwApp.SetUserPreferenceToggle(SwAmbientShadowsToggle, true);
            }
        }

        public static void RefreshSwShadows()
        {
            // forces shadows off and back on again.  This is sometimes necessary because
            // when the undo list is applied back to the part geometry it looks like there
            // is a hidden delayed toggle of the visibility of all bodies.
            bool shadowvalue = Addin.ContextDocMgr.ActivePartContext.SwShadowsAreEnabledByUser;

            if(shadowvalue)
            {
                // The redraw between the two toggles is what lets the host pick up the off state
                // before shadows come back.
                Addin.iSwApp.SetUserPreferenceToggle(SwAmbientShadowsToggle, false);
                Addin.SubDEditor.Redraw();
                Addin.iSwApp.SetUserPreferenceToggle(SwAmbientShadowsToggle, true);
            }

            return;
        }

        public static void SetSWUndoObject()
        {
            ModelDoc2 mDoc = Addin.ActiveModDoc;

            if (mDoc == null)
                return;

            ModelDocExtension mde  = mDoc.Extension;

            // A new undo handler is made on each call and tied to the current editor, so later
            // undo steps use the editor active at that time.
            var undoHandler = new IwUndoAPIHandler(Addin.SubDEditor);
            mde.SetApiUndoObject(undoHandler, "Power Surfacing Undo");
        }

        // Get the IwAffineTransform to use to place the body node on the canvas in the correct place
        public static void CalculateBodyNodePlacement(byte[] currentPID, out IwVector3d xVec, out IwVector3d yVec, out IwVector3d translationVec)
        {
            // The outputs start as the identity placement and are returned unchanged when there is
            // no assembly, no body matches the id, or the active document is a part.
            translationVec = new IwVector3d(0, 0, 0);
            xVec = new IwVector3d(1, 0, 0);
            yVec = new IwVector3d(0, 1, 0);

            var mDoc = Addin.iSwApp.ActiveDoc as ModelDoc2;
            var assemblyDoc = mDoc as AssemblyDoc;

            if (assemblyDoc != null)
            {
                var comps = (object[])assemblyDoc.GetComponents(false);

                bool locatedBody = false;
                for (int i = 0; i < comps.Length; i++)
                {
                    var comp = comps[i] as Component2;

                    if (comp != null)
                    {
                        object vBodies = null;
                        object[] bodies = (object[])comp.GetBodies3((int)swBodyType_e.swAllBodies, out vBodies);

                        if (bodies != null)
                        {
                            for (int ii = 0; ii < bodies.Length; ii++)
                            {
                                var b = bodies[ii] as Body2;
                                // A body is matched by its persistent reference, not by object
                                // identity, since the same body can come back as a different COM
                                // object.
                                if (mDoc.Extension.IsSamePersistentID(currentPID, mDoc.Extension.GetPersistReference3(b)) == 1)
                                {
                                    /* Define a local variable xVec, and yVec to determine rotation and the translation vector. */
                                    MathTransform compTransform = comp.Transform2;
                                    var transform = (double[])(compTransform.ArrayData);

                                    // ArrayData is read as a rotation block in elements 0-8, then
                                    // translation in 9-11; only the first two rotation rows are
                                    // taken here.
                                    xVec.x = transform[0];
                                    xVec.y = transform[1];
                                    xVec.z = transform[2];

                                    yVec.x = transform[3];
                                    yVec.y = transform[4];
                                    yVec.z = transform[5];

                                    // Elements 9-11 hold the component's offset in the assembly,
                                    // so a component moved 2 along x gives translationVec (2, 0,
                                    // 0).
                                    translationVec.x = transform[9];
                                    translationVec.y = transform[10];
                                    translationVec.z = transform[11];

                                    locatedBody = true;
                                    break;
                                }
                            }
                            // The inner break only leaves the body loop, so this check is what
                            // stops the search at the first component holding the body.
                            if (locatedBody)
                            {
                                return; // can return the transform
                            }
                        }
                    }
                }
                /* else the body was not at the context of an assembly which is exception because this
                 * is intended to be an assembly only function.  SubD handles Part bodies. */
            }
        }

        // return an SW doc bounding box in the curr unit spec
        public static bool GetModelDocBoundingBox(out IwExtent3d bBox)
        {
            // The extent starts empty, so the two corner points alone set its bounds.
            bBox = new IwExtent3d(true);
            double[] value = new double[6]; // it returns a 6 element double array

            ModelDoc2 mDoc = (ModelDoc2)Addin.ActiveModDoc;
            if (mDoc == null)
                return false;

            // get the values for a box
            if (mDoc is PartDoc)
            {

                var mPartDoc = mDoc as PartDoc;
                // GetPartBox gives two opposite corners as six values, min x, y, z then max x, y,
                // z.
                object vBox = mPartDoc.GetPartBox(true);

                value = vBox as double[];

                var corner1 = new IwVector3d();
                corner1.x = value[0];
                corner1.y = value[1];
                corner1.z = value[2];

                var corner2 = new IwVector3d();
                corner2.x = value[3];
                corner2.y = value[4];
                corner2.z = value[5];

                bBox.AddPoint3d(corner1);
                bBox.AddPoint3d(corner2);

                // if the bounding box is zero length, return false
                if (bBox.GetSize().Length() < IwMath.EffectiveZero)
                    return false;

                return true;
            }
            // Assemblies and drawings are not measured; only part documents give a box.
            return false;
        }

        // set sw visible bounds to arg box and scene floor box
        public static void SetVisibleBounds(IwExtent3d bBox)
        {
            bBox.Evaluate(.5, .5, .5);

            ModelDoc2 mDoc = (ModelDoc2)Addin.ActiveModDoc;
            if (mDoc == null)
                return;

            ModelDocExtension mde = mDoc.Extension;

            // we work only in inches because thats what iw uses and we check/convert values along the way
            var xSize = Math.Abs(bBox.Max.x - bBox.Min.x);
            var ySize = Math.Abs(bBox.Max.y - bBox.Min.y);
            var zSize = Math.Abs(bBox.Max.z - bBox.Min.z);
            // The sizes are converted with three decimals; the visible box below is still set from
            // the unconverted corners.
            xSize = SwToIwUnitValConvert(xSize, swLengthUnit_e.swINCHES, 3);
            ySize = SwToIwUnitValConvert(ySize, swLengthUnit_e.swINCHES, 3);
            zSize = SwToIwUnitValConvert(zSize, swLengthUnit_e.swINCHES, 3);

            double[] DVBMax = { bBox.Max.x, bBox.Max.y, bBox.Max.z };
            double[] DVBMin = { bBox.Min.x, bBox.Min.y, bBox.Min.z };

            // The host takes its visible box as two math points, max first, then min.
            MathPoint sWVisBoxMax = (MathPoint)(Addin.iSwApp.GetMathUtility() as MathUtility).CreatePoint(DVBMax);
            MathPoint sWVisBoxMin = (MathPoint)(Addin.iSwApp.GetMathUtility() as MathUtility).CreatePoint(DVBMin);

            mde.SetVisibleBox(sWVisBoxMax, sWVisBoxMin);
        }

        public static IModelDoc2 GetModDoc()
        {
            IModelDoc2 mDoc = null;

            // Always create a new part if ImportingFromFile [on startup] is true
            // Otherwise, the behavior is to check if reference is invalid / nonexistent
            // then create a new part so that we can manage a global reference to the part:
            if ((Addin.iSwApp.ActiveDoc == null) || (Addin.ImportingFromFile && !(SwAddin.ImportToCurrentDocument)))  // if no ref to doc - create one
            {
                // part template for a new part:
                string docTemplate = Addin.iSwApp.GetUserPreferenceStringValue(SwDefaultPartTemplatePreference);

                // A null or empty template path means no default part template is set, and a new
                // document cannot be made without one.
                if ((docTemplate != null) && (docTemplate != ""))
                {
                    mDoc = (IModelDoc2)Addin.iSwApp.NewDocument(docTemplate, SwNewDocumentPaperSize, 0, 0);
                }
                else
                {
                    // Callers must handle this exception; it is thrown instead of returning null.
                    throw new Exception("Unable to locate default part template. Please specify a default template in \"System Options > Default Templates.\"");
                }
            }
            else
            {
                mDoc = Addin.iSwApp.ActiveDoc;
            }

            return mDoc;
        }
    }
}
