namespace SolidWorksImporter
{
  /// <summary>
  /// Implemented by controls that take Enter and the gizmo's snapping state, and the mouse
  /// notifications routed from the view hooks through DocViewHandler.ActiveNumberBox.
  /// </summary>
  public  interface IAcceptEnterControl
  {
    void UpdateValue();
    void SetWarning(string warning);
    void SetError(string error);
    void SetAsActive();
    bool ShouldSnapTransformGizmo();
    void SetTransformGizmoSnapping(bool shouldSnap);
    void ForceValueChanged();
    void NewMouseEvent();
  }
}
