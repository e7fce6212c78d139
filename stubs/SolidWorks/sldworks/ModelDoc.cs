// Stand-in declarations of the CAD host's document API (sldworks): documents, their extension, features,
// selections, views and mouse, as far as the add-in calls them.
namespace SolidWorks.Interop.sldworks
{
    /// <summary>A document (part or assembly) as the add-in calls it.</summary>
    public interface IModelDoc2
    {
        /// <summary>More document functions.</summary>
        ModelDocExtension Extension { get; }

        /// <summary>The feature tree.</summary>
        FeatureManager FeatureManager { get; }

        /// <summary>The current selection.</summary>
        SelectionMgr SelectionManager { get; }

        /// <summary>The sketches.</summary>
        ISketchManager SketchManager { get; }

        /// <summary>The document's kind (swDocumentTypes_e).</summary>
        int GetType();

        /// <summary>Units: length unit (swLengthUnit_e), angle unit, fraction base, fraction value, decimals.</summary>
        short[] GetUnits();

        /// <summary>The next open document, or null.</summary>
        object GetNext();

        /// <summary>Clears the selection.</summary>
        void ClearSelection2(bool all);

        /// <summary>Deletes the selected items.</summary>
        void DeleteSelection(bool confirm);

        /// <summary>Deletes the selected items as Edit > Delete does.</summary>
        void EditDelete();

        /// <summary>Clears the undo list.</summary>
        void ClearUndoList();

        /// <summary>Marks the document as changed.</summary>
        void SetSaveFlag();

        /// <summary>Redraws the document's views.</summary>
        void GraphicsRedraw2();

        /// <summary>The blocking state of the document.</summary>
        int GetBlockingState();

        /// <summary>Sets the blocking state.</summary>
        void SetBlockingState(int stateIn);

        /// <summary>Resets the blocking state.</summary>
        void ResetBlockingState();

        /// <summary>Width of the feature manager panel.</summary>
        int GetFeatureManagerWidth();

        /// <summary>Sets the width of the feature manager panel.</summary>
        void SetFeatureManagerWidth(int width);

        /// <summary>The first view of the document.</summary>
        ModelView GetFirstModelView();

        /// <summary>The first view of the document.</summary>
        ModelView IGetFirstModelView();

        /// <summary>Zooms the view to a box.</summary>
        void ViewZoomTo2(double x1, double y1, double z1, double x2, double y2, double z2);

        /// <summary>Zooms the view to fit the model.</summary>
        void ViewZoomtofit2();

        /// <summary>A named stream kept with the document (an IStream), or null.</summary>
        object IGet3rdPartyStorage(string streamName, bool isStoring);

        /// <summary>Releases a stream got with IGet3rdPartyStorage.</summary>
        void IRelease3rdPartyStorage(string streamName);
    }

    /// <summary>A document.</summary>
    public interface ModelDoc2 : IModelDoc2
    {
    }

    /// <summary>A part document: bodies and features.</summary>
    public interface PartDoc
    {
        /// <summary>A new empty body to build surfaces on.</summary>
        object CreateNewBody();

        /// <summary>A feature by its name, or null.</summary>
        object FeatureByName(string name);

        /// <summary>The part's bodies of a kind (swBodyType_e).</summary>
        object GetBodies2(int bodyType, bool visibleOnly);

        /// <summary>Box of the part: min x, y, z, max x, y, z.</summary>
        object GetPartBox(bool noUpdate);

        /// <summary>The part is being destroyed.</summary>
        event DPartDocEvents_DestroyNotifyEventHandler DestroyNotify;

        /// <summary>The part is being destroyed, with the kind of destruction.</summary>
        event DPartDocEvents_DestroyNotify2EventHandler DestroyNotify2;

        /// <summary>An item is about to be deleted.</summary>
        event DPartDocEvents_DeleteItemPreNotifyEventHandler DeleteItemPreNotify;

        /// <summary>A feature is about to be edited.</summary>
        event DPartDocEvents_FeatureEditPreNotifyEventHandler FeatureEditPreNotify;

        /// <summary>The part loads its third-party storage.</summary>
        event DPartDocEvents_LoadFromStorageNotifyEventHandler LoadFromStorageNotify;

        /// <summary>The part saves its third-party storage.</summary>
        event DPartDocEvents_SaveToStorageNotifyEventHandler SaveToStorageNotify;

        /// <summary>The user selected something.</summary>
        event DPartDocEvents_UserSelectionPostNotifyEventHandler UserSelectionPostNotify;

        /// <summary>The user is about to select something.</summary>
        event DPartDocEvents_UserSelectionPreNotifyEventHandler UserSelectionPreNotify;

        /// <summary>A view was added.</summary>
        event DPartDocEvents_ViewNewNotify2EventHandler ViewNewNotify2;
    }

    /// <summary>An assembly document: components.</summary>
    public interface AssemblyDoc
    {
        /// <summary>The components of the assembly.</summary>
        object[] GetComponents(bool topLevelOnly);

        /// <summary>Inserts a new virtual part placed on a plane.</summary>
        void InsertNewVirtualPart(object plane, out Component2 component);

        /// <summary>Edits the selected part in context.</summary>
        void EditPart2(bool silent, bool allowReadOnly, ref int information);

        /// <summary>Returns from editing a part to the assembly.</summary>
        void EditAssembly();

        /// <summary>Updates the assembly's box.</summary>
        void UpdateBox();

        /// <summary>The assembly is being destroyed.</summary>
        event DAssemblyDocEvents_DestroyNotifyEventHandler DestroyNotify;

        /// <summary>A component's display state changed.</summary>
        event DAssemblyDocEvents_ComponentDisplayStateChangeNotifyEventHandler ComponentDisplayStateChangeNotify;

        /// <summary>A component's state changed.</summary>
        event DAssemblyDocEvents_ComponentStateChangeNotifyEventHandler ComponentStateChangeNotify;

        /// <summary>A component's state changed, with its name.</summary>
        event DAssemblyDocEvents_ComponentStateChangeNotify2EventHandler ComponentStateChangeNotify2;

        /// <summary>A component's visual properties changed.</summary>
        event DAssemblyDocEvents_ComponentVisualPropertiesChangeNotifyEventHandler ComponentVisualPropertiesChangeNotify;
    }

    /// <summary>A component of an assembly.</summary>
    public interface Component2
    {
        /// <summary>Placement of the component.</summary>
        MathTransform Transform2 { get; }

        /// <summary>The component's bodies of a kind (swBodyType_e).</summary>
        object GetBodies3(int bodyType, out object bodiesInfo);

        /// <summary>The component's document.</summary>
        object GetModelDoc2();

        /// <summary>Selects the component.</summary>
        void Select(bool append);
    }

    /// <summary>More document functions.</summary>
    public interface ModelDocExtension
    {
        /// <summary>The value of a display-state setting.</summary>
        object this[DisplayStateSetting setting] { get; }

        /// <summary>A persistent id of an object.</summary>
        byte[] GetPersistReference3(object dispatch);

        /// <summary>Length of the persistent id of an object.</summary>
        int GetPersistReferenceCount3(object dispatch);

        /// <summary>The object a persistent id names.</summary>
        object GetObjectByPersistReference3(object persistId, out int errorCode);

        /// <summary>Compares two persistent ids (swObjectEquality_e).</summary>
        int IsSamePersistentID(object persistId1, object persistId2);

        /// <summary>Selects an item by name and type.</summary>
        bool SelectByID2(string name, string type, double x, double y, double z, bool append, int mark, object callout, int selectOption);

        /// <summary>Deletes the selection.</summary>
        void DeleteSelection2(int deleteOptions);

        /// <summary>A document option toggle.</summary>
        bool GetUserPreferenceToggle(int userPreferenceValue, int userPreferenceOption);

        /// <summary>Sets a document option toggle.</summary>
        void SetUserPreferenceToggle(int userPreferenceValue, int userPreferenceOption, bool value);

        /// <summary>The camera of the active view.</summary>
        ICamera GetCameraDefinition();

        /// <summary>Inserts a camera.</summary>
        object InsertCamera();

        /// <summary>Sets the box the view zooms to.</summary>
        void SetVisibleBox(MathPoint maxPoint, MathPoint minPoint);

        /// <summary>Removes the box set with SetVisibleBox.</summary>
        void RemoveVisibleBox();

        /// <summary>Registers an undo object the host's undo calls back.</summary>
        void SetApiUndoObject(object undoHandler, string undoName);

        /// <summary>A display-state setting to read through the indexer.</summary>
        DisplayStateSetting GetDisplayStateSetting(int option);
    }

    /// <summary>A display-state setting.</summary>
    public interface DisplayStateSetting
    {
        /// <summary>Which setting is read (swDisplayStateSetting_e).</summary>
        int Option { get; set; }
    }

    /// <summary>The feature tree of a document.</summary>
    public interface FeatureManager
    {
        /// <summary>Number of features.</summary>
        int GetFeatureCount(bool topLevelOnly);

        /// <summary>The features.</summary>
        object[] GetFeatures(bool topLevelOnly);

        /// <summary>Moves the rollback bar (swMoveRollbackBarTo_e).</summary>
        bool EditRollback(int position, string featureName);

        /// <summary>Shows the hidden bodies.</summary>
        void ShowBodies();

        /// <summary>Hides the bodies.</summary>
        void HideBodies();

        /// <summary>Whether a name is used (swNameType_e).</summary>
        bool IsNameUsed(int type, string name);
    }

    /// <summary>A feature in the feature tree.</summary>
    public interface Feature
    {
        /// <summary>The feature's name.</summary>
        string Name { get; set; }

        /// <summary>The feature's type name.</summary>
        string GetTypeName2();

        /// <summary>The feature's body.</summary>
        Body2 GetBody();

        /// <summary>Replaces the feature's body.</summary>
        void SetBody2(Body2 body, bool applyUserIds);

        /// <summary>The feature's faces.</summary>
        object GetFaces();

        /// <summary>The object behind the feature (sketch, plane...).</summary>
        dynamic GetSpecificFeature2();

        /// <summary>Selects the feature.</summary>
        void Select2(bool append, int mark);

        /// <summary>Suppresses or unsuppresses the feature (swFeatureSuppressionAction_e).</summary>
        void SetSuppression(int suppressState);

        /// <summary>Suppresses or unsuppresses the feature in configurations.</summary>
        void ISetSuppression2(int suppressState, int config, int arraySize, ref string configNames);
    }

    /// <summary>Data for selecting objects.</summary>
    public interface ISelectData
    {
    }

    /// <summary>Data for selecting objects.</summary>
    public interface SelectData : ISelectData
    {
    }

    /// <summary>The current selection of a document.</summary>
    public interface SelectionMgr
    {
        /// <summary>Number of selected objects (mark -1: all).</summary>
        int GetSelectedObjectCount2(int mark);

        /// <summary>A selected object, 1-based.</summary>
        object GetSelectedObject6(int index, int mark);

        /// <summary>The type of a selected object (swSelectType_e), 1-based.</summary>
        int GetSelectedObjectType3(int index, int mark);

        /// <summary>New selection data.</summary>
        SelectData CreateSelectData();

        /// <summary>Adds an object to the selection.</summary>
        void AddSelectionListObject(object dispatch, ISelectData data);
    }

    /// <summary>The sketches of a document.</summary>
    public interface ISketchManager
    {
        /// <summary>The sketch being edited, or null.</summary>
        object ActiveSketch { get; }
    }

    /// <summary>A view of a document.</summary>
    public interface IModelView
    {
    }

    /// <summary>A view of a document with its events.</summary>
    public interface ModelView : IModelView
    {
        /// <summary>Whether the view redraws.</summary>
        bool EnableGraphicsUpdate { get; set; }

        /// <summary>The view's window handle.</summary>
        long GetViewHWndx64();

        /// <summary>The view's mouse.</summary>
        object GetMouse();

        /// <summary>The next view of the document, or null.</summary>
        ModelView GetNext();

        /// <summary>Redraws the view.</summary>
        void GraphicsRedraw(object rectangle);

        /// <summary>The view swapped its buffers (after drawing).</summary>
        event DModelViewEvents_BufferSwapNotifyEventHandler BufferSwapNotify;

        /// <summary>The view's display mode changed.</summary>
        event DModelViewEvents_DisplayModeChangePostNotifyEventHandler DisplayModeChangePostNotify;
    }

    /// <summary>The mouse of a view with its events.</summary>
    public interface Mouse
    {
        /// <summary>Left button double click.</summary>
        event DMouseEvents_MouseLBtnDblClkNotifyEventHandler MouseLBtnDblClkNotify;

        /// <summary>Left button down.</summary>
        event DMouseEvents_MouseLBtnDownNotifyEventHandler MouseLBtnDownNotify;

        /// <summary>Left button up.</summary>
        event DMouseEvents_MouseLBtnUpNotifyEventHandler MouseLBtnUpNotify;

        /// <summary>Mouse move.</summary>
        event DMouseEvents_MouseMoveNotifyEventHandler MouseMoveNotify;

        /// <summary>Right button down.</summary>
        event DMouseEvents_MouseRBtnDownNotifyEventHandler MouseRBtnDownNotify;

        /// <summary>Right button up.</summary>
        event DMouseEvents_MouseRBtnUpNotifyEventHandler MouseRBtnUpNotify;
    }

    /// <summary>A camera.</summary>
    public interface Camera : ICamera
    {
    }

    /// <summary>A reference plane.</summary>
    public interface IRefPlane
    {
        /// <summary>Placement of the plane.</summary>
        MathTransform Transform { get; }
    }

    /// <summary>A reference plane.</summary>
    public interface RefPlane : IRefPlane
    {
    }

    /// <summary>A coordinate system feature.</summary>
    public interface CoordinateSystem
    {
    }

    /// <summary>Data of a macro feature.</summary>
    public interface MacroFeatureData
    {
    }
}
