/*
 * Four-method contract: a snapping query and setter, plus two argument-less notifications.
 */
namespace SolidWorksImporter
{
  public  interface IAcceptEnterControl
  {
    bool ShouldSnapTransformGizmo();
    void SetTransformGizmoSnapping(bool shouldSnap);
    void ForceValueChanged();
    void NewMouseEvent();
  }
}
