/*
 * Three closed-loop options; CappedSolid is 0, so it is the default.
 */
namespace SolidWorksImporter
{
  public enum ClosedLoopSetting
  {
    CappedSolid = 0,
    Uncapped,
    Base
  }
}
