/*
 * Selection filter kinds: None is 0 and the default, and the rest count up from 1.
 */
namespace SolidWorksImporter
{
  public enum CmdSelectionFilter
  {
    None = 0,
    PlanesForSnappingSubdGeometry,
    PlanesForSnappingRefMeshGeometry,
    SurfaceOrPlaneForConstraint,
    PlanesForOrient,
    PlanesForCenterSelection,
    CurvesForConstraint,
  }
}
