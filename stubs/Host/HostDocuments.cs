// Stand-in for the CAD host's documents: a part with its reference planes, features and bodies, its
// extension (persistent ids, selection by name, options, camera, undo object), feature manager, selection,
// sketch manager, one model view with its mouse, third-party storage streams kept in memory, and Edit > Undo of
// an add-in's API undo object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using SolidWorks.Interop.sldworks;
using SolidWorks.Interop.swconst;
using SolidWorks.Interop.swpublished;

namespace Host
{
    /// <summary>A feature: a body feature, a reference plane or a sketch.</summary>
    public class HostFeature : Feature
    {
        public HostFeature(HostPartDocument part, string name, string typeName)
        {
            Part = part;
            Name = name;
            TypeName = typeName;
        }

        public HostPartDocument Part { get; private set; }
        public string Name { get; set; }
        public string TypeName { get; private set; }
        public HostBody Body { get; set; }

        /// <summary>The plane of a reference plane feature.</summary>
        public HostRefPlane Plane { get; set; }

        /// <summary>The sketch of a sketch feature.</summary>
        public HostSketch Sketch { get; set; }

        public bool Suppressed { get; private set; }

        public string GetTypeName2() { return TypeName; }
        public Body2 GetBody() { return Body; }

        /// <summary>
        /// The applyUserIds argument is ignored here; only the body's link back to this feature is
        /// set, and the old body's link is cleared.
        /// </summary>
        public void SetBody2(Body2 body, bool applyUserIds)
        {
            HostBody hostBody = body as HostBody;
            if (Body != null)
            {
                Body.Feature = null;
            }

            Body = hostBody;
            if (hostBody != null)
            {
                hostBody.Feature = this;
            }
        }

        public object GetFaces() { return Body != null ? Body.GetFaces() : null; }

        public dynamic GetSpecificFeature2() { return (object)Plane ?? (object)Sketch ?? Body; }

        public void Select2(bool append, int mark) { Part.Selection.Add(this, append); }

        public void SetSuppression(int suppressState)
        {
            Suppressed = suppressState == (int)swFeatureSuppressionAction_e.swSuppressFeature;
        }

        /// <summary>
        /// The configuration arguments are ignored, so the state applies to the feature as a whole,
        /// unlike the host, which applies it only in the configurations named.
        /// </summary>
        public void ISetSuppression2(int suppressState, int config, int arraySize, ref string configNames)
        {
            SetSuppression(suppressState);
        }
    }

    /// <summary>A reference plane with its placement.</summary>
    public class HostRefPlane : RefPlane
    {
        public HostRefPlane(MathTransform transform)
        {
            Transform = transform;
        }

        public MathTransform Transform { get; private set; }
    }

    /// <summary>The feature tree of a part.</summary>
    public class HostFeatureManager : FeatureManager
    {
        private readonly HostPartDocument m_part;

        public HostFeatureManager(HostPartDocument part)
        {
            m_part = part;
        }

        /// <summary>The name of the feature the rollback bar sits before, or null (at the end).</summary>
        public string RollbackBefore { get; private set; }

        /// <summary>
        /// The topLevelOnly argument is ignored in this stub. Both the count and the list are the
        /// part's flat feature list, so they are the same whether or not subfeatures are asked for.
        /// </summary>
        public int GetFeatureCount(bool topLevelOnly) { return m_part.Features.Count; }
        public object[] GetFeatures(bool topLevelOnly) { return m_part.Features.Cast<object>().ToArray(); }

        public bool EditRollback(int position, string featureName)
        {
            if (position == (int)swMoveRollbackBarTo_e.swMoveRollbackBarToBeforeFeature)
            {
                if (m_part.Features.All(f => f.Name != featureName))
                {
                    return false;
                }

                RollbackBefore = featureName;
                return true;
            }

            // Every position other than before-a-feature puts the bar at the end in this stub.
            // This includes after-a-feature and back-to-previous-position, which the host handles
            // as moves of their own.
            RollbackBefore = null;
            return true;
        }

        public void ShowBodies()
        {
            foreach (HostFeature feature in m_part.Features.Where(f => f.Body != null))
            {
                feature.Body.HideBody(false);
            }
        }

        public void HideBodies()
        {
            foreach (HostFeature feature in m_part.Features.Where(f => f.Body != null))
            {
                feature.Body.HideBody(true);
            }
        }

        public bool IsNameUsed(int type, string name)
        {
            if (type == (int)swNameType_e.swBodyName)
            {
                return m_part.Bodies().Any(b => b.Name == name);
            }

            return m_part.Features.Any(f => f.Name == name);
        }
    }

    /// <summary>Selection data (no options are read).</summary>
    public class HostSelectData : SelectData
    {
    }

    /// <summary>The selection of a document: objects with their selection types.</summary>
    public class HostSelectionMgr : SelectionMgr
    {
        public HostSelectionMgr()
        {
            Items = new List<object>();
        }

        public List<object> Items { get; private set; }

        public void Add(object item, bool append)
        {
            if (!append)
            {
                Items.Clear();
            }

            Items.Add(item);
        }

        public static swSelectType_e TypeOf(object item)
        {
            if (item is HostFace) return swSelectType_e.swSelFACES;
            if (item is HostEdge) return swSelectType_e.swSelEDGES;
            if (item is HostVertex) return swSelectType_e.swSelVERTICES;
            if (item is HostBody) return ((HostBody)item).BodyType == swBodyType_e.swSolidBody ? swSelectType_e.swSelSOLIDBODIES : swSelectType_e.swSelSURFACEBODIES;
            HostFeature feature = item as HostFeature;
            if (feature != null && feature.Sketch != null) return swSelectType_e.swSelSKETCHES;
            if (feature != null) return feature.Plane != null ? swSelectType_e.swSelDATUMPLANES : swSelectType_e.swSelBODYFEATURES;
            return swSelectType_e.swSelUNSUPPORTED;
        }

        /// <summary>
        /// The mark argument is ignored here and in the two getters below. The stub keeps no marks,
        /// so every selected object counts. The host filters by mark unless -1 is passed.
        /// </summary>
        public int GetSelectedObjectCount2(int mark) { return Items.Count; }

        public object GetSelectedObject6(int index, int mark)
        {
            return index >= 1 && index <= Items.Count ? Items[index - 1] : null;
        }

        public int GetSelectedObjectType3(int index, int mark)
        {
            return index >= 1 && index <= Items.Count ? (int)TypeOf(Items[index - 1]) : (int)swSelectType_e.swSelNOTHING;
        }

        public SelectData CreateSelectData() { return new HostSelectData(); }

        public void AddSelectionListObject(object dispatch, ISelectData data) { Items.Add(dispatch); }
    }

    /// <summary>The sketches of a document: no sketch is being edited in the stand-in.</summary>
    public class HostSketchManager : ISketchManager
    {
        public object ActiveSketch { get { return null; } }
    }

    /// <summary>A display-state setting.</summary>
    public class HostDisplayStateSetting : DisplayStateSetting
    {
        public int Option { get; set; }
    }

    /// <summary>The mouse of a view; the stand-in has no pointer, so its events fire only when a run raises them.</summary>
    public class HostMouse : Mouse
    {
        public event DMouseEvents_MouseLBtnDblClkNotifyEventHandler MouseLBtnDblClkNotify;
        public event DMouseEvents_MouseLBtnDownNotifyEventHandler MouseLBtnDownNotify;
        public event DMouseEvents_MouseLBtnUpNotifyEventHandler MouseLBtnUpNotify;
        public event DMouseEvents_MouseMoveNotifyEventHandler MouseMoveNotify;
        public event DMouseEvents_MouseRBtnDownNotifyEventHandler MouseRBtnDownNotify;
        public event DMouseEvents_MouseRBtnUpNotifyEventHandler MouseRBtnUpNotify;

        /// <summary>Number of handlers attached to the mouse events.</summary>
        public int HandlerCount
        {
            get
            {
                return Count(MouseLBtnDblClkNotify) + Count(MouseLBtnDownNotify) + Count(MouseLBtnUpNotify)
                    + Count(MouseMoveNotify) + Count(MouseRBtnDownNotify) + Count(MouseRBtnUpNotify);
            }
        }

        private static int Count(Delegate d)
        {
            return d == null ? 0 : d.GetInvocationList().Length;
        }

        /// <summary>A left click at a point of the view: the button goes down, then up.</summary>
        public void Click(int x, int y)
        {
            if (MouseLBtnDownNotify != null)
            {
                MouseLBtnDownNotify(x, y, 0);
            }

            if (MouseLBtnUpNotify != null)
            {
                MouseLBtnUpNotify(x, y, 0);
            }
        }
    }

    /// <summary>A view of a document: no window, a mouse, and its redraw count.</summary>
    public class HostModelView : ModelView
    {
        public HostModelView()
        {
            Mouse = new HostMouse();
            EnableGraphicsUpdate = true;
        }

        public HostMouse Mouse { get; private set; }
        public int RedrawCount { get; private set; }
        public bool EnableGraphicsUpdate { get; set; }

        public event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;
        public event DModelViewEvents_DisplayModeChangePostNotifyEventHandler DisplayModeChangePostNotify;

        public long GetViewHWndx64() { return 0; }
        public object GetMouse() { return Mouse; }
        public ModelView GetNext() { return null; }

        private bool m_drawing;

        /// <summary>
        /// Counts the redraw and fires the buffer swap, as drawing a frame does. A redraw asked for while the
        /// frame's handlers run, or while graphics updates are off, is counted only.
        /// </summary>
        public void GraphicsRedraw(object rectangle)
        {
            RedrawCount++;
            if (BufferSwapNotify == null || m_drawing || !EnableGraphicsUpdate)
            {
                return;
            }

            m_drawing = true;
            try
            {
                BufferSwapNotify();
            }
            finally
            {
                m_drawing = false;
            }
        }
    }

    /// <summary>The camera of a view: position, target and angles as set.</summary>
    public class HostCamera : Camera
    {
        public HostCamera()
        {
            TargetPointPosition = new HostMathPoint(new double[3]);
            FieldOfViewAngle = Math.PI / 6;
            AspectRatio = 1;
            Position = new double[] { 0, 0, 1 };
        }

        public double[] Position { get; private set; }
        public double FieldOfViewAngle { get; set; }
        public double AspectRatio { get; set; }
        public MathPoint TargetPointPosition { get; set; }
        public int PositionType { get; set; }

        public MathVector GetViewVector()
        {
            double[] t = TargetPointPosition.ArrayData;
            return new HostMathVector(t[0] - Position[0], t[1] - Position[1], t[2] - Position[2]);
        }

        /// <summary>The world Y axis made square to the view direction (world -Z when looking along Y).</summary>
        public MathVector GetUpVector()
        {
            double[] v = GetViewVector().ArrayData;
            double length = Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
            double[] up = { 0, 1, 0 };
            if (length > 0)
            {
                double along = v[1] / length;
                up = new[] { -along * v[0] / length, 1 - along * v[1] / length, -along * v[2] / length };
            }

            double upLength = Math.Sqrt(up[0] * up[0] + up[1] * up[1] + up[2] * up[2]);
            if (upLength < 1e-9)
            {
                return new HostMathVector(0, 0, -1);
            }

            return new HostMathVector(up[0] / upLength, up[1] / upLength, up[2] / upLength);
        }

        public double GetPointOfInterestDistance()
        {
            double[] v = GetViewVector().ArrayData;
            return Math.Sqrt(v[0] * v[0] + v[1] * v[1] + v[2] * v[2]);
        }

        public void SetPositionCartesian(double X, double Y, double Z) { Position = new[] { X, Y, Z }; }
    }

    /// <summary>More document functions: persistent ids, selection by name, options, camera, visible box, undo object.</summary>
    public class HostModelDocExtension : ModelDocExtension
    {
        private readonly HostPartDocument m_part;

        public HostModelDocExtension(HostPartDocument part)
        {
            m_part = part;
            Camera = new HostCamera();
            Toggles = new Dictionary<int, bool>();
            Cameras = new List<HostCamera>();
        }

        public HostCamera Camera { get; private set; }
        public List<HostCamera> Cameras { get; private set; }
        public Dictionary<int, bool> Toggles { get; private set; }
        public double[] VisibleBox { get; private set; }
        public object UndoObject { get; private set; }
        public string UndoName { get; private set; }

        /// <summary>The display settings of the document's components: a part has none, so the list is empty.</summary>
        public object this[DisplayStateSetting setting]
        {
            get { return new object[0]; }
        }

        public byte[] GetPersistReference3(object dispatch) { return m_part.PersistId(dispatch); }

        public int GetPersistReferenceCount3(object dispatch) { return m_part.PersistId(dispatch).Length; }

        public object GetObjectByPersistReference3(object persistId, out int errorCode)
        {
            object found = m_part.ObjectByPersistId(persistId as byte[]);
            errorCode = found != null ? 0 : 1;
            return found;
        }

        public int IsSamePersistentID(object persistId1, object persistId2)
        {
            byte[] a = persistId1 as byte[], b = persistId2 as byte[];
            bool same = a != null && b != null && a.SequenceEqual(b);
            return (int)(same ? swObjectEquality_e.swObjectSame : swObjectEquality_e.swObjectNotSame);
        }

        /// <summary>
        /// Only the name is used. The type, point, mark, callout and option are ignored, and only
        /// features are found. The host can also select bodies, faces, edges and other entities by
        /// name, type or point.
        /// </summary>
        public bool SelectByID2(string name, string type, double x, double y, double z, bool append, int mark, object callout, int selectOption)
        {
            HostFeature feature = m_part.Features.FirstOrDefault(f => f.Name == name);
            if (feature == null)
            {
                return false;
            }

            m_part.Selection.Add(feature, append);
            return true;
        }

        public void DeleteSelection2(int deleteOptions) { m_part.DeleteSelection(false); }

        /// <summary>
        /// A toggle that was never set reads as false in this stub, whereas the host answers with
        /// its current setting for that preference.
        /// </summary>
        public bool GetUserPreferenceToggle(int userPreferenceValue, int userPreferenceOption)
        {
            bool value;
            return Toggles.TryGetValue(userPreferenceValue, out value) && value;
        }

        public void SetUserPreferenceToggle(int userPreferenceValue, int userPreferenceOption, bool value)
        {
            Toggles[userPreferenceValue] = value;
        }

        public ICamera GetCameraDefinition() { return Camera; }

        public object InsertCamera()
        {
            HostCamera camera = new HostCamera();
            Cameras.Add(camera);
            return camera;
        }

        public void SetVisibleBox(MathPoint maxPoint, MathPoint minPoint)
        {
            VisibleBox = minPoint.ArrayData.Concat(maxPoint.ArrayData).ToArray();
        }

        public void RemoveVisibleBox() { VisibleBox = null; }

        public void SetApiUndoObject(object undoHandler, string undoName)
        {
            UndoObject = undoHandler;
            UndoName = undoName;
        }

        public DisplayStateSetting GetDisplayStateSetting(int option) { return new HostDisplayStateSetting(); }
    }

    /// <summary>
    /// A third-party storage stream of a document (an IStream over a byte buffer kept by the document).
    /// </summary>
    public class HostStorageStream : IStream
    {
        private readonly List<byte> m_data;
        private int m_position;

        public HostStorageStream(List<byte> data)
        {
            m_data = data;
        }

        public void Read(byte[] pv, int cb, IntPtr pcbRead)
        {
            int count = Math.Max(0, Math.Min(cb, m_data.Count - m_position));
            m_data.CopyTo(m_position, pv, 0, count);
            m_position += count;
            if (pcbRead != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcbRead, count);
            }
        }

        public void Write(byte[] pv, int cb, IntPtr pcbWritten)
        {
            for (int i = 0; i < cb; i++)
            {
                if (m_position < m_data.Count)
                {
                    m_data[m_position] = pv[i];
                }
                else
                {
                    m_data.Add(pv[i]);
                }

                m_position++;
            }

            if (pcbWritten != IntPtr.Zero)
            {
                Marshal.WriteInt32(pcbWritten, cb);
            }
        }

        /// <summary>
        /// A move to before the start is clamped to position 0 here. A standard IStream rejects
        /// such a seek with an error and leaves the seek pointer where it was.
        /// </summary>
        public void Seek(long dlibMove, int dwOrigin, IntPtr plibNewPosition)
        {
            long basePosition = dwOrigin == 1 ? m_position : dwOrigin == 2 ? m_data.Count : 0;
            m_position = (int)Math.Max(0, basePosition + dlibMove);
            if (plibNewPosition != IntPtr.Zero)
            {
                Marshal.WriteInt64(plibNewPosition, m_position);
            }
        }

        public void SetSize(long libNewSize)
        {
            if (libNewSize < m_data.Count)
            {
                m_data.RemoveRange((int)libNewSize, m_data.Count - (int)libNewSize);
            }

            while (m_data.Count < libNewSize)
            {
                m_data.Add(0);
            }
        }

        public void Stat(out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg, int grfStatFlag)
        {
            pstatstg = new System.Runtime.InteropServices.ComTypes.STATSTG { cbSize = m_data.Count, type = 2 };
        }

        /// <summary>
        /// The clone shares the same byte buffer but starts at position 0, unlike a standard
        /// IStream clone, which begins at the original's seek pointer.
        /// </summary>
        public void Clone(out IStream ppstm) { ppstm = new HostStorageStream(m_data); }
        /// <summary>
        /// A standard IStream copies bytes from this stream into the target stream; this stub
        /// throws instead.
        /// </summary>
        public void CopyTo(IStream pstm, long cb, IntPtr pcbRead, IntPtr pcbWritten) { throw new NotSupportedException("CopyTo"); }
        public void Commit(int grfCommitFlags) { }
        public void Revert() { }
        public void LockRegion(long libOffset, long cb, int dwLockType) { }
        public void UnlockRegion(long libOffset, long cb, int dwLockType) { }
    }

    /// <summary>
    /// A part document: reference planes, features with bodies, selection, one view, and named
    /// third-party storage streams.
    /// </summary>
    public class HostPartDocument : ModelDoc2, PartDoc
    {
        private readonly Dictionary<object, byte[]> m_ids = new Dictionary<object, byte[]>();
        private int m_nextId = 1;

        public HostPartDocument(HostApplication app, string title, string path)
        {
            App = app;
            Title = title;
            PathName = path;
            Features = new List<HostFeature>();
            Storage = new Dictionary<string, List<byte>>();
            Selection = new HostSelectionMgr();
            View = new HostModelView();
            ExtensionObject = new HostModelDocExtension(this);
            FeatureManagerObject = new HostFeatureManager(this);
            Units = new short[] { (short)swLengthUnit_e.swMM, 0, 0, 0, 2 };
            FeatureManagerWidth = 300;

            AddPlane("Front Plane", new double[] { 1, 0, 0 }, new double[] { 0, 1, 0 }, new double[] { 0, 0, 1 });
            AddPlane("Top Plane", new double[] { 1, 0, 0 }, new double[] { 0, 0, -1 }, new double[] { 0, 1, 0 });
            AddPlane("Right Plane", new double[] { 0, 0, -1 }, new double[] { 0, 1, 0 }, new double[] { 1, 0, 0 });
        }

        public HostApplication App { get; private set; }
        public string Title { get; private set; }
        public string PathName { get; set; }
        public List<HostFeature> Features { get; private set; }

        /// <summary>Third-party storage streams by name.</summary>
        public Dictionary<string, List<byte>> Storage { get; private set; }

        public HostSelectionMgr Selection { get; private set; }
        public HostModelView View { get; private set; }
        public HostModelDocExtension ExtensionObject { get; private set; }
        public HostFeatureManager FeatureManagerObject { get; private set; }
        public short[] Units { get; set; }
        public int FeatureManagerWidth { get; private set; }
        public int BlockingState { get; private set; }
        public bool Dirty { get; private set; }
        public int RedrawCount { get; private set; }
        public int UndoListClears { get; private set; }
        public double[] ZoomBox { get; private set; }

        public event DPartDocEvents_DestroyNotifyEventHandler DestroyNotify;
        public event DPartDocEvents_DestroyNotify2EventHandler DestroyNotify2;
        public event DPartDocEvents_DeleteItemPreNotifyEventHandler DeleteItemPreNotify;
        public event DPartDocEvents_FeatureEditPreNotifyEventHandler FeatureEditPreNotify;
        public event DPartDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;
        public event DPartDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;
        public event DPartDocEvents_UserSelectionPostNotifyEventHandler UserSelectionPostNotify;
        public event DPartDocEvents_UserSelectionPreNotifyEventHandler UserSelectionPreNotify;
        public event DPartDocEvents_ViewNewNotify2EventHandler ViewNewNotify2;

        private void AddPlane(string name, double[] x, double[] y, double[] z)
        {
            HostFeature plane = new HostFeature(this, name, "RefPlane");
            plane.Plane = new HostRefPlane(HostMathTransform.FromAxes(x, y, z, new double[3]));
            Features.Add(plane);
        }

        /// <summary>The bodies of the part's features.</summary>
        public IEnumerable<HostBody> Bodies()
        {
            return Features.Where(f => f.Body != null).Select(f => f.Body);
        }

        /// <summary>Adds a body with a new feature named after the feature type.</summary>
        public HostFeature AddBodyFeature(HostBody body, string typeName)
        {
            int count = Features.Count(f => f.TypeName == typeName) + 1;
            HostFeature feature = new HostFeature(this, typeName + count, typeName);
            feature.SetBody2(body, true);
            if (string.IsNullOrEmpty(body.Name))
            {
                body.Name = "Body" + (Bodies().Count());
            }

            Features.Add(feature);
            Dirty = true;
            return feature;
        }

        /// <summary>The persistent id of an object of this document (made on first request).</summary>
        public byte[] PersistId(object item)
        {
            if (item == null)
            {
                return null;
            }

            byte[] id;
            if (!m_ids.TryGetValue(item, out id))
            {
                id = BitConverter.GetBytes(m_nextId++);
                m_ids[item] = id;
            }

            return id;
        }

        /// <summary>The object with this persistent id, when it is still in the document.</summary>
        public object ObjectByPersistId(byte[] id)
        {
            if (id == null)
            {
                return null;
            }

            foreach (KeyValuePair<object, byte[]> pair in m_ids)
            {
                if (pair.Value.SequenceEqual(id) && Contains(pair.Key))
                {
                    return pair.Key;
                }
            }

            return null;
        }

        private bool Contains(object item)
        {
            HostFeature feature = item as HostFeature;
            if (feature != null)
            {
                return Features.Contains(feature);
            }

            HostBody body = item as HostBody;
            if (body != null)
            {
                return Bodies().Contains(body);
            }

            HostFace face = item as HostFace;
            if (face != null)
            {
                return Bodies().Contains(face.Body);
            }

            return true;
        }

        /// <summary>Fires the save notification (the add-in writes its streams).</summary>
        public void RaiseSaveToStorage()
        {
            if (SaveToStorageNotify != null)
            {
                SaveToStorageNotify();
            }

            Dirty = false;
        }

        /// <summary>Fires the load notification (the add-in reads its streams).</summary>
        public void RaiseLoadFromStorage()
        {
            if (LoadFromStorageNotify != null)
            {
                LoadFromStorageNotify();
            }
        }

        /// <summary>Asks the add-in whether a pick of this type may be made: false when a handler refuses (non-zero).</summary>
        public bool RaiseUserSelectionPre(int selType)
        {
            if (UserSelectionPreNotify == null)
            {
                return true;
            }

            foreach (DPartDocEvents_UserSelectionPreNotifyEventHandler handler in UserSelectionPreNotify.GetInvocationList())
            {
                if (handler(selType) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>Tells the add-in that the user picked something.</summary>
        public void RaiseUserSelectionPost()
        {
            if (UserSelectionPostNotify != null)
            {
                UserSelectionPostNotify();
            }
        }

        /// <summary>The feature or body with this name, or null.</summary>
        public object FindByName(string name)
        {
            object feature = Features.FirstOrDefault(f => f.Name == name);
            return feature ?? Bodies().FirstOrDefault(b => b.Name == name);
        }

        /// <summary>Fires the view-added notification for the document's view.</summary>
        public void RaiseViewNew()
        {
            if (ViewNewNotify2 != null)
            {
                ViewNewNotify2(View);
            }
        }

        /// <summary>
        /// Edit > Undo: the API undo object an add-in put on top of the undo list is taken off it and its
        /// DoUndo called. Answers false when there is none.
        /// </summary>
        public bool Undo()
        {
            ISwUndoAPIHandler handler = ExtensionObject.UndoObject as ISwUndoAPIHandler;
            if (handler == null)
            {
                return false;
            }

            ExtensionObject.SetApiUndoObject(null, null);
            handler.DoUndo();
            return true;
        }

        /// <summary>Fires the destroy notifications.</summary>
        public void RaiseDestroy()
        {
            if (DestroyNotify2 != null)
            {
                DestroyNotify2(0);
            }

            if (DestroyNotify != null)
            {
                DestroyNotify();
            }
        }

        // ModelDoc2

        public ModelDocExtension Extension { get { return ExtensionObject; } }
        public FeatureManager FeatureManager { get { return FeatureManagerObject; } }
        public SelectionMgr SelectionManager { get { return Selection; } }
        public ISketchManager SketchManager { get { return new HostSketchManager(); } }

        public new int GetType() { return (int)swDocumentTypes_e.swDocPART; }
        public short[] GetUnits() { return (short[])Units.Clone(); }
        public object GetNext() { return App.NextDocument(this); }
        public void ClearSelection2(bool all) { Selection.Items.Clear(); }

        public void DeleteSelection(bool confirm)
        {
            foreach (object item in Selection.Items.ToList())
            {
                HostFeature feature = item as HostFeature;
                HostBody body = item as HostBody;
                if (body != null)
                {
                    feature = body.Feature;
                }

                if (feature != null && feature.Plane == null)
                {
                    if (DeleteItemPreNotify != null)
                    {
                        DeleteItemPreNotify((int)swSelectType_e.swSelBODYFEATURES, feature.Name);
                    }

                    Features.Remove(feature);
                }
            }

            Selection.Items.Clear();
        }

        public void EditDelete() { DeleteSelection(false); }
        public void ClearUndoList() { UndoListClears++; }
        public void SetSaveFlag() { Dirty = true; }
        public void GraphicsRedraw2() { RedrawCount++; View.GraphicsRedraw(null); }
        public int GetBlockingState() { return BlockingState; }
        public void SetBlockingState(int stateIn) { BlockingState = stateIn; }
        public void ResetBlockingState() { BlockingState = 0; }
        public int GetFeatureManagerWidth() { return FeatureManagerWidth; }
        public void SetFeatureManagerWidth(int width) { FeatureManagerWidth = width; }
        public ModelView GetFirstModelView() { return View; }
        public ModelView IGetFirstModelView() { return View; }
        public void ViewZoomTo2(double x1, double y1, double z1, double x2, double y2, double z2) { ZoomBox = new[] { x1, y1, z1, x2, y2, z2 }; }

        public void ViewZoomtofit2()
        {
            ZoomBox = HostBody.Box(Bodies().SelectMany(b => b.Vertices).Select(v => v.Point));
        }

        public object IGet3rdPartyStorage(string streamName, bool isStoring)
        {
            List<byte> data;
            if (isStoring)
            {
                data = new List<byte>();
                Storage[streamName] = data;
            }
            else if (!Storage.TryGetValue(streamName, out data))
            {
                return null;
            }

            return new HostStorageStream(data);
        }

        /// <summary>
        /// This does nothing in the stub, since the streams here hold only the document's in-memory
        /// byte lists.
        /// </summary>
        public void IRelease3rdPartyStorage(string streamName)
        {
        }

        // PartDoc

        public object CreateNewBody() { return new HostBody(this); }

        public object FeatureByName(string name) { return Features.FirstOrDefault(f => f.Name == name); }

        public object GetBodies2(int bodyType, bool visibleOnly)
        {
            return Bodies()
                .Where(b => bodyType == (int)swBodyType_e.swAllBodies || (int)b.BodyType == bodyType)
                .Where(b => !visibleOnly || !b.Hidden)
                .Cast<object>()
                .ToArray();
        }

        public object GetPartBox(bool noUpdate)
        {
            return HostBody.Box(Bodies().SelectMany(b => b.Vertices).Select(v => v.Point));
        }
    }
}
