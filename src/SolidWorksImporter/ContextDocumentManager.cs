/*
 * Binds SolidWorks part and assembly documents to subdivision-editing PlatformContext objects and
 * swaps the global open context as the user switches documents. ContextDocumentManager keeps one
 * PartContextDocument per standalone part and one AssemblyContextDocument per assembly, and each
 * assembly record holds a PartContextDocument for every part registered under it. Activating a
 * document first pauses whatever Global.OpenContext holds, then installs the context stored for
 * the newly active part and resumes its paused command mode. PartContextDocument owns the context
 * itself: it creates, loads or merges it from a serialized stream, clears it, and snapshots the
 * edit object with BinaryFormatter so an edit can be rolled back.
 */
using TeltaZo.Platform;
using TeltaZo.Power;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using SolidWorks.Interop.sldworks;

namespace SolidWorksImporter
{ 
    /// <summary>
    /// The class encapsulates binding SubDEditing OpenContexts to
    /// Solidworks document bodies and tracking their current active doc
    /// </summary>
    public class ContextDocumentManager
    {
        /// <summary>
        /// The currently active SolidWorks part document
        /// </summary>
        /// <value>Part document whose context is currently attached</value>
        public SolidWorks.Interop.sldworks.ModelDoc2 ActivePartDoc { get; private set; }

        /// <summary>
        /// Record of the last part activated. It is not reset when activation clears or fails, so
        /// it can still refer to an earlier part while ActivePartDoc is null.
        /// </summary>
        public PartContextDocument ActivePartContext { get; private set; }

        // root-level SW assemblies mapped to their individual part context documents
        private Dictionary<SolidWorks.Interop.sldworks.AssemblyDoc, AssemblyContextDocument> m_assemContextMap;
        // Mapping individual SW part documents to SubD OpenContexts
        private Dictionary<SolidWorks.Interop.sldworks.PartDoc, PartContextDocument> m_partContextMap;

        /// <summary>
        /// When set, part activation looks the part up in this assembly's own map instead of
        /// m_partContextMap. A part shown inside an assembly therefore gets a context separate from
        /// the same part opened on its own.
        /// </summary>
        private SolidWorks.Interop.sldworks.AssemblyDoc m_activeAssembly;

        public ContextDocumentManager()
        {
            m_activeAssembly = null;
            m_partContextMap = new Dictionary<SolidWorks.Interop.sldworks.PartDoc, PartContextDocument>();
            m_assemContextMap = new Dictionary<SolidWorks.Interop.sldworks.AssemblyDoc, AssemblyContextDocument>();
        }


        /// <summary>
        /// Store/Convert document to the context manager indicating to which context 
        /// the document belongs to and what its relative position with other contexts
        /// </summary>
        /// <param name="newDoc">The document to register</param>
        public void RegisterSwDocument(SolidWorks.Interop.sldworks.ModelDoc2 newDoc)
        {
            // Only part and assembly documents are stored and any other ModelDoc2 kind is ignored.
            // A document that is already registered keeps its existing context record.
            if (newDoc is SolidWorks.Interop.sldworks.PartDoc)
            {
                if (!m_partContextMap.ContainsKey((SolidWorks.Interop.sldworks.PartDoc)newDoc))
                {
                    m_partContextMap.Add((SolidWorks.Interop.sldworks.PartDoc)newDoc, new PartContextDocument(newDoc));
                }
            }
            else if( newDoc is SolidWorks.Interop.sldworks.AssemblyDoc)
            {
                if(!m_assemContextMap.ContainsKey((SolidWorks.Interop.sldworks.AssemblyDoc)newDoc))
                {
                    m_assemContextMap.Add((SolidWorks.Interop.sldworks.AssemblyDoc)newDoc, new AssemblyContextDocument(newDoc));
                }
            }
        }

        /// <summary>
        /// Method to register parts with assemblies (if it is the case)
        /// </summary>
        /// <param name="assemb">The assembly document to which the part belongs</param>
        /// <param name="part">The part document</param>
        public void RegisterPartToAssembly(SolidWorks.Interop.sldworks.AssemblyDoc assemb, SolidWorks.Interop.sldworks.PartDoc part)
        {
            // Precondition: assemb must already be registered through RegisterSwDocument or
            // SetActiveDocument, or the indexer throws KeyNotFoundException. Registering the same
            // part twice throws ArgumentException from Dictionary.Add.
            m_assemContextMap[assemb].AddPart(part);
        }

        /// <summary>
        /// Detaches the current global context so the next document can install its own. The
        /// command is ended before the reference is cleared. IsPaused marks the context so
        /// SetActivePartDocument knows to resume its command mode when that context returns.
        /// </summary>
        private void PauseContext()
        {
            // Pause current context if there is one
            if (Global.OpenContext != null)
            {
                SubdivisionEditor.Addin.SubDEditor.EndCurrentCommand(false);
                Global.OpenContext.IsEditingMode = false;
                Global.OpenContext.IsPaused = true;
                Global.OpenContext = null; // Clear
            }
        }
         

        /// <summary>
        /// Runs when the active SolidWorks document changes. Both the part and the assembly
        /// selection are reset first, so a part activated here always takes the standalone branch
        /// of SetActivePartDocument.
        /// </summary>
        public void SetActiveDocument(SolidWorks.Interop.sldworks.ModelDoc2 modDoc)
        {
            // Pause current context if there is one
            PauseContext();

            // Update to new active document
            ActivePartDoc = null;
            m_activeAssembly = null;
            if (modDoc is SolidWorks.Interop.sldworks.PartDoc)
            {
                // The PauseContext call inside finds Global.OpenContext already null and does
                // nothing.
                SetActivePartDocument(modDoc as SolidWorks.Interop.sldworks.PartDoc);
                
            }
            else if (modDoc is SolidWorks.Interop.sldworks.AssemblyDoc)
            {
                // Activating an assembly installs no context, so Global.OpenContext stays null
                // until a part within it is activated. Registering the assembly here keeps the
                // m_assemContextMap lookup in SetActivePartDocument from throwing.
                m_activeAssembly = modDoc as SolidWorks.Interop.sldworks.AssemblyDoc;
                if (!m_assemContextMap.ContainsKey((SolidWorks.Interop.sldworks.AssemblyDoc)modDoc))
                {
                    m_assemContextMap.Add((SolidWorks.Interop.sldworks.AssemblyDoc)modDoc, new AssemblyContextDocument(modDoc));
                }
            }
        }

        /// <summary>
        /// Installs the context that belongs to part. Example: with no active assembly, the first
        /// call for a part creates a record whose OpenContext is null, so Global.OpenContext stays
        /// null until BindContextToModelDoc or a load method gives the record a context. A later
        /// call reinstalls that same context.
        /// </summary>
        public void SetActivePartDocument(SolidWorks.Interop.sldworks.PartDoc part)
        {
            // Pause current context if there is one
            PauseContext();

            // Update to new active document
            ActivePartDoc = null;

            // A null part leaves the previous context paused and no part active.
            if (part == null)
                return;
            

            if (m_activeAssembly == null)
            {
                if (!m_partContextMap.ContainsKey(part))
                {
                    // Document was not registered yet, so register

                    m_partContextMap.Add(part, new PartContextDocument(part as SolidWorks.Interop.sldworks.ModelDoc2));
                }

                ActivePartDoc = part as SolidWorks.Interop.sldworks.ModelDoc2;

                // Global.OpenContext takes the record's context as it is, which may be null.
                ActivePartContext = m_partContextMap[part];  

                // Restore context in connection with this document if one is stored
                Global.OpenContext = ActivePartContext.OpenContext;

            }
            else
            {
                // Inside an assembly, records are not created on demand. A part never added with
                // RegisterPartToAssembly yields null here, which leaves ActivePartDoc and
                // Global.OpenContext null.
                PartContextDocument contextPart = m_assemContextMap[m_activeAssembly].GetPartContextDoc(part);
                if (contextPart != null)
                {
                    Global.OpenContext = contextPart.OpenContext;

                    ActivePartDoc = part as SolidWorks.Interop.sldworks.ModelDoc2;


                    ActivePartContext = contextPart;

                }
            }

            if (Global.OpenContext != null)
            {
                if (Global.OpenContext.UserPage != null)
                {
                    // Reapplies the transparency flag saved on this part's record, since another
                    // document's context may have changed it.
                    bool state = ActivePartContext.TransparencyEnabled;
                    IwgfxInterface.EnableTransparency(state, false);
                }

                // Only a context paused by PauseContext is resumed; a freshly created or loaded
                // context skips this step.
                if (Global.OpenContext.IsPaused)
                {
                    Global.OpenContext.IsPaused = false;
                    VPGACommandModeDistributor distCommandMode = Global.OpenContext.CMController.CurrentCommandMode as VPGACommandModeDistributor;

                    if (distCommandMode != null)
                    {
                        CommandModeManager cmMgr = distCommandMode.CommandModeMgr;


                        // Editing mode is restored and the property grid shown only when the
                        // current mode is a distributor with an active inner command mode. In
                        // every other case the context is just unpaused.
                        if (cmMgr != null && cmMgr.CurrentCommandMode != null)
                        {
                            Global.OpenContext.IsEditingMode = true; // Hack: editing mode is not being set by popUCommandMode variable..
                            TeltaZo.SubdivisionLibrary.GlobalFramework.UICallback.SetPropertyGridObject(cmMgr.CurrentCommandMode, cmMgr.CurrentCommandMode.ToString(), true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// This class will be used to restore contexts in an assembly setting
    /// </summary>
    public class AssemblyContextDocument
    {
        /// <summary>
        /// Parts of this assembly mapped to their own records, kept separate from
        /// ContextDocumentManager's standalone map.
        /// </summary>
        private Dictionary<SolidWorks.Interop.sldworks.PartDoc, PartContextDocument> m_partContextMap;
        private SolidWorks.Interop.sldworks.ModelDoc2 m_modDoc;

        public AssemblyContextDocument(SolidWorks.Interop.sldworks.ModelDoc2 modDoc)
        {
            m_modDoc = modDoc;
            m_partContextMap = new Dictionary<SolidWorks.Interop.sldworks.PartDoc, PartContextDocument>();
        }

        /// <summary>
        /// Throws ArgumentException if the part is already present.
        /// </summary>
        public void AddPart(SolidWorks.Interop.sldworks.PartDoc part)
        {
            m_partContextMap.Add(part, new PartContextDocument(part as SolidWorks.Interop.sldworks.ModelDoc2));
        }

        /// <summary>
        /// Returns null rather than throwing when the part was never added.
        /// </summary>
        public PartContextDocument GetPartContextDoc(SolidWorks.Interop.sldworks.PartDoc part)
        {
            if (m_partContextMap.ContainsKey(part))
            {
                return m_partContextMap[part];
            }

            return null; 
        }
    }

    /// <summary>
    /// This class is to keep track of IWVPGA Contexts with SolidWorks ModelDocs
    /// </summary>
    public class PartContextDocument
    {
        #region HELPER CLASSES
        /// <summary>
        /// Serialization binder that writes each requested type name to the debug output before
        /// resolving it. With All, every type is printed; with Poly, only type names containing a
        /// fixed namespace substring are printed. Resolution uses Type.GetType on "typeName,
        /// assemblyName", which returns null when the type cannot be found.
        /// </summary>
        private sealed class SerializationDebugPrintout : SerializationBinder
        {
            public enum PrintOutType
            {
                All,
                Poly
            }

            PrintOutType m_print;

            public SerializationDebugPrintout(PrintOutType printType)
                : base()
            {
                m_print = printType;
            }
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (m_print == PrintOutType.All)
                {
                    System.Diagnostics.Debug.WriteLine(String.Format("assemblyName = {0}, typeName = {1}", assemblyName, typeName));
                }
                else if (m_print == PrintOutType.Poly)
                {
                    if (typeName.Contains("TeltaZo.Poly"))
                    {
                        System.Diagnostics.Debug.WriteLine(String.Format("assemblyName = {0}, typeName = {1}", assemblyName, typeName));
                    }
                }

                // Construct the type using the given class name and assembly.
                System.Type typeToDeserialize = System.Type.GetType(String.Format(
                    "{0}, {1}", typeName, assemblyName));

                return typeToDeserialize;
            }
        }
        #endregion
        
        // --- Member variables ---
        static int s_contextCounter = 0;
        PlatformContext m_context;
        /// <summary>
        /// Snapshot taken by the parameterless SaveEditObjectState. The parameterless
        /// RollbackEditObjectToPreviousState consumes it, closing it and setting it back to null.
        /// </summary>
        MemoryStream m_stateBeforeEditing;
        SolidWorks.Interop.sldworks.ModelDoc2 m_modDoc;
        #region Properties
        /// <summary>
        /// This is to map the part document with open context and visa versa
        /// </summary>
        public PlatformContext OpenContext
        {
            get
            {
                return m_context;
            }
            private set
            {
                m_context = value;
            }
        }
        public bool SwShadowsAreEnabledByUser { get; set; }

        /// <summary>
        /// Read by SetActivePartDocument to restore transparency and by ClearCurrentContext to
        /// switch it off. Nothing in this class sets it.
        /// </summary>
        public bool TransparencyEnabled{ get; set; }
        #endregion

        public PartContextDocument(SolidWorks.Interop.sldworks.ModelDoc2 modDoc)
        {
            m_modDoc = modDoc;
            OpenContext = null;
        }

        #region Context Interactions

        /// <summary>
        /// Gives this record a context if it has none. The load call comes first, and m_context is
        /// checked again afterwards; a temporary context is created only if it is still null. Its
        /// name comes from the static counter shared by all records, so successive fresh contexts
        /// are named "SolidWorks Platform0", "SolidWorks Platform1" and so on.
        /// </summary>
        public void BindContextToModelDoc()
        {
            if(m_context == null)
            {
                // SubD Editor didn't open prior to part doc, open
                // SubD edit, create context bound to edit, bind 
                // context to the given document in the middle of a 
                // document viewing session
                SubdivisionEditor.Addin.LoadContextFromSWDocument();

                if (m_context == null)
                {
                    // model had no context to load, create a fresh one
                    m_context = new PlatformContext("SolidWorks Platform" + s_contextCounter++.ToString(), Global.OpenContextContainer);
                    m_context.UserPage = new EditSubdPMPage();
                    m_context.IsTempContext = true; // Keeps track of a context created before an edit object could be started
                    IwgfxInterface.EnableTransparency(false, false);
                }
                
            }
        }

        /// <summary>
        /// Load a contexts serialzation into a PartContext object and acts accordingly if one exists
        /// </summary>
        /// <param name="stream">The object stream to deserialize</param>
        public void LoadContextFromExternalStream(Stream stream)
        {
            // Deserialization errors are not caught here and reach the caller. A stream whose root
            // is not a PlatformContext gives null through the as cast.
            BinaryFormatter brfFormat = new BinaryFormatter { Binder = new ContextSerializationBinder() };

            PlatformContext newContext = brfFormat.Deserialize(stream) as PlatformContext;


            // The stored context is adopted whole only when this record has none yet. It then
            // becomes the global context, its hidden bodies are reset, a property page is supplied
            // if missing, and it is added to the global context container.
            if (m_context == null)
            {
                
                //This is the first time a TemporaryContext has been made
                //Omit the IO and just copy the workspace

                m_context = newContext;
                Global.OpenContext = m_context;

                Global.OpenContext.HiddenBodies.ReSet();
                if (m_context.UserPage == null)
                {
                    m_context.UserPage = new EditSubdPMPage();
                }

                Global.OpenContextContainer.AddChild(m_context);

            }
            else
            {
                //One TemporaryContext already exist.
                //Work on merging the two.
                TeltaZo.IwGeometry.IwTArray<Node> nodeList = new TeltaZo.IwGeometry.IwTArray<Node>();
                // In the merge path the deserialized context is discarded and only its top-level
                // graphic nodes are moved. They are added to Global.OpenContext's container rather
                // than m_context's, so this relies on this record's context being the one
                // currently open.
                PlatformContext tempContext = newContext as PlatformContext;
                tempContext.GraphicObjContainer.GetArrayOfChildren(nodeList);

                foreach (Node iNode in nodeList)
                {
                    Global.OpenContext.GraphicObjContainer.AddChild(iNode);
                }

            }
        }

        /// <summary>
        /// Works like the first branch of LoadContextFromExternalStream. A record that already has
        /// a context returns before reading anything from the stream.
        /// </summary>
        public void LoadNewContextFromExternalStream(Stream stream)
        {
            BinaryFormatter brfFormat = new BinaryFormatter { Binder = new ContextSerializationBinder() };

            if (m_context != null)
            {
                return;
            }

            PlatformContext newContext = brfFormat.Deserialize(stream) as PlatformContext;


            m_context = newContext;
            Global.OpenContext = m_context;

            Global.OpenContext.HiddenBodies.ReSet();
            if (m_context.UserPage == null)
            {
                m_context.UserPage = new EditSubdPMPage();
            }

            Global.OpenContextContainer.AddChild(m_context);
        }

        /// <summary>
        /// Tears down this record's context. The global edit object is removed and disposed first.
        /// The context is then dropped from the global container only when it is temporary, when
        /// forceClear is true, or when removing the edit object left no graphic objects. Example: a
        /// context holding two objects keeps its place after the edit object goes, while one whose
        /// only object was the edit object is removed.
        /// </summary>
        public void ClearCurrentContext(bool forceClear = false)
        {
            if (OpenContext != null)
            {
                // TransparencyEnabled itself is left unchanged, so SetActivePartDocument turns
                // transparency back on if this context is activated again.
                if (OpenContext.UserPage != null && TransparencyEnabled)
                {
                    IwgfxInterface.EnableTransparency(false, true);
                }

                bool removeContext = false;
                VPGASubDObject tempEditObj = Global.GetEditObject() as VPGASubDObject;
                if (tempEditObj != null)
                {
                    OpenContext.GraphicObjContainer.RemoveChild(tempEditObj);
                    OpenContext.GraphicObjContainer.EditObject = null;
                    tempEditObj.Dispose();

                    if(OpenContext.GraphicObjContainer.Children.Count == 0)
                    {
                        removeContext = true;
                    }
                }

                // Only this branch nulls both OpenContext and Global.OpenContext; in every other
                // case the context survives for later reactivation.
                if(OpenContext.IsTempContext || forceClear || removeContext)
                {
                    Global.OpenContextContainer.RemoveChild(OpenContext);

                    if (Global.OpenContextContainer.Children.Count != 0)
                    {
                        // HACK: will be catching something elsewhere that will remove the Edit
                        // context from the active context to make it invalid
                        SubdivisionEditor.Addin.SubDEditor.DisableEditing();
                    }

                    OpenContext = null;
                    Global.OpenContext = null;
                }
                else if (Global.OpenContextContainer.Children.Count != 0)
                {
                    // HACK: will be catching something elsewhere that will remove the Edit
                    // context from the active context to make it invalid
                    SubdivisionEditor.Addin.SubDEditor.DisableEditing();
                }
            }
        }

        /// <summary>
        /// Replaces any earlier snapshot held in m_stateBeforeEditing.
        /// </summary>
        public void SaveEditObjectState()
        {
            SaveEditObjectState(ref m_stateBeforeEditing);
        }

        /// <summary>
        /// Always assigns a new MemoryStream to stream. With no VPGASubDObject edit object, the
        /// result is an empty stream at position 0. On any exception the stream is closed and
        /// stream becomes null, so a null result means there is no snapshot.
        /// </summary>
        public void SaveEditObjectState(ref MemoryStream stream)
        {
            try
            {
                stream = new MemoryStream();
                BinaryFormatter brfFormat = new BinaryFormatter();

                VPGASubDObject vpgaEditObject = Global.GetEditObject() as VPGASubDObject;

                if (vpgaEditObject != null)
                {
                    // BinaryFormatter serializes every object reachable from the root. Parent,
                    // container and material links are therefore detached first to keep the
                    // snapshot to the edit object itself.
                    var oldParent = vpgaEditObject.Parent;
                    var oldContainer = vpgaEditObject.Container;
                    var oldExecContainer = vpgaEditObject.SubDExec.Container;
                    // Materials are copied with ToList before Clear so the same entries can be
                    // added back in their original order.
                    var oldMaterials = vpgaEditObject.Materials.ToList();

                    vpgaEditObject.Parent = null;
                    vpgaEditObject.Container = null;
                    vpgaEditObject.SubDExec.Container = null;

                    vpgaEditObject.Materials.Clear();

                    // The finally reattaches the links even if Serialize throws, and it runs
                    // before the outer catch discards the stream.
                    try
                    {
                        brfFormat.Serialize(stream, vpgaEditObject);
                    }
                    finally
                    {
                        vpgaEditObject.Parent = oldParent;
                        vpgaEditObject.Container = oldContainer;
                        vpgaEditObject.SubDExec.Container = oldExecContainer;
                        vpgaEditObject.Materials.AddRange(oldMaterials);
                    }
                }
                stream.Flush();
                // Rewound so a rollback can deserialize from the start.
                stream.Position = 0;
            }
            catch(Exception)
            {
                stream.Close();
                stream = null;
            }
        }

        /// <summary>
        /// Always closes the snapshot, so each saved state can be rolled back only once.
        /// </summary>
        public void RollbackEditObjectToPreviousState(bool clearOldSubD = true)
        {
            RollbackEditObjectToPreviousState(ref m_stateBeforeEditing, true, clearOldSubD);
        }

        /// <summary>
        /// Restores the edit object from stream. An empty stream, as left by SaveEditObjectState
        /// when there was no edit object, makes Deserialize throw; the exception is swallowed and
        /// only the finally runs. With closeStream false the stream is rewound instead of closed,
        /// so the same snapshot can be replayed.
        /// </summary>
        public void RollbackEditObjectToPreviousState(ref MemoryStream stream, bool closeStream, bool clearOldSubD = true,bool fromScriptPlayer = false)
        {
            if (stream != null)
            {
                try
                {
                    BinaryFormatter brfFormat = new BinaryFormatter();

                    System.Object deserializedObject = brfFormat.Deserialize(stream);

                    VPGASubDObject vpgaSubdObj = deserializedObject as VPGASubDObject;
                    
                    if (vpgaSubdObj != null)
                    {
                        // Script playback swaps the restored object into the slot of the current
                        // edit object and makes it the edit object. The old object is not
                        // disposed, and clearOldSubD is ignored. Nothing changes when the
                        // UniqueIds differ.
                        if(fromScriptPlayer)
                        {
                            VPGASubDObject oldobj = Global.GetEditObject() as VPGASubDObject;
                            if (oldobj != null)
                            {
                                if (oldobj.UniqueId == vpgaSubdObj.UniqueId)
                                {
                                    // The swap keeps the restored object at the old child-list
                                    // position and in the ID-mapper entry keyed by UniqueId, so
                                    // lookups by index or by ID find it.
                                    int uniqueIndex = Global.OpenContext.GraphicObjContainer.Children.IndexOf(oldobj);

                                    Global.OpenContext.GraphicObjContainer.Children[uniqueIndex] = vpgaSubdObj;
                                    Global.OpenContext.GraphicObjContainer.ContainerIDMapper.ObjectArray[vpgaSubdObj.UniqueId] = vpgaSubdObj;
                                    vpgaSubdObj.Parent = Global.OpenContext.GraphicObjContainer;

                                    oldobj = null;
                                    Global.OpenContext.GraphicObjContainer.EditObject = vpgaSubdObj;
                                }
                            }
                        }
                        else
                        {
                            // When the restored object's PIDs array is empty, the current edit
                            // object is removed and the restored object is not inserted.
                            if (clearOldSubD && vpgaSubdObj.PIDs.GetSize() == 0)
                            {
                                Global.OpenContext.GraphicObjContainer.RemoveChild(Global.GetEditObject());
                            }
                            else if (clearOldSubD)
                            {
                                // Otherwise the restored object replaces the current one in place,
                                // as in the script path, and the old object is disposed. A
                                // UniqueId mismatch leaves the container unchanged.
                                VPGASubDObject oldobj = Global.GetEditObject() as VPGASubDObject;

                                if (oldobj != null)
                                {
                                    if (oldobj.UniqueId == vpgaSubdObj.UniqueId)
                                    {
                                        int uniqueIndex = Global.OpenContext.GraphicObjContainer.Children.IndexOf(oldobj);

                                        Global.OpenContext.GraphicObjContainer.Children[uniqueIndex] = vpgaSubdObj;
                                        Global.OpenContext.GraphicObjContainer.ContainerIDMapper.ObjectArray[vpgaSubdObj.UniqueId] = vpgaSubdObj;
                                        vpgaSubdObj.Parent = Global.OpenContext.GraphicObjContainer;

                                        oldobj.Dispose();
                                    }
                                }
                            }

                            Global.OpenContext.GraphicObjContainer.EditObject = null; // Hack: Let the platform add it to the container and set edit object

                            // Like the EditObject reset above, this runs whenever a VPGASubDObject
                            // was restored outside script playback, even when clearOldSubD is
                            // false.
                            Global.OpenContext.GizmoObjContainer.Clear();
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    // The finally also runs after a swallowed exception, so a non-null stream is
                    // always either closed or rewound.
                    if (closeStream)
                    {
                        stream.Close();
                        stream = null;
                    }
                    else
                    {
                        stream.Position = 0;
                    }
                }
            }
            else if (clearOldSubD)
            {
                // With no snapshot, the current edit object is removed only if its PIDs array is
                // empty. The EditObject reference is cleared in either case.
                VPGASubDObject oldobj = Global.GetEditObject() as VPGASubDObject;

                if (oldobj != null)
                {
                    if (oldobj.PIDs.GetSize() == 0)
                    {
                        Global.OpenContext.GraphicObjContainer.RemoveChild(oldobj);    
                    }
                }

                Global.OpenContext.GraphicObjContainer.EditObject = null; // Let the platform add it to the container and set edit object
            }
        }
        #endregion
    }
}
