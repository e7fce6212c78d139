// Stand-in for the vendor's geometry enumerations, with the members the add-in names.
using System;

namespace TeltaZo.IwGeometry
{
    public enum IwAxisType
    {
        X,
        Y,
        Z,
        IW_XA = X,
        IW_YA = Y,
        IW_ZA = Z
    }

    public enum IwOrientationType
    {
        kSameOrientation,
        kReverseOrientation,
        iwOrientationTypeNegative = kReverseOrientation
    }

    public enum IwSrfParamType
    {
        iwSrfParamTypeU,
        iwSrfParamTypeV,
        Min = iwSrfParamTypeU,
        Max = iwSrfParamTypeV
    }

    public enum IwFileType
    {
        Binary,
        ioSTL_ASCII,
        ioSTL_BINARY
    }

    public enum IwKnotType
    {
        NonPeriodic,
        Multiple,
        NormalizedChord
    }

    public enum IwBSplineCurveForm
    {
        Generic
    }

    public enum IwBSplineSurfaceForm
    {
        Nonuniform,
        Rational
    }

    public enum IwControlPointFormType
    {
        Point
    }

    public enum IwAttributeBehaviorType
    {
        Transform
    }

    public enum IwMovementType
    {
        Along,
        AlongNormal
    }

    public enum IwSnappingConstraintType
    {
        Control_Mesh,
        Intersection
    }

    /// <summary>Units of length; the two spellings of a unit are the same value.</summary>
    public enum IwUnits
    {
        millimeter,
        centimeter,
        meter,
        inches,
        feet,
        yards,
        miles,
        micron,
        nanometer,
        angstrom,
        mil,
        uinch,
        decimetres,
        kilometres,
        megametres,
        twelve_inches,
        millimetres = millimeter,
        centimetres = centimeter,
        metres = meter
    }

    /// <summary>The topology kinds of a host body (cast to int for the host's calls).</summary>
    public enum SwEBodyTyInfo
    {
        swEBodyTyInfoShell,
        swEBodyTyInfoFace,
        swEBodyTyInfoLoop,
        swEBodyTyInfoEdge,
        swEBodyTyInfoVertex
    }

    public enum SwBrepCreationOption
    {
        swBrepCreationOption1
    }

    /// <summary>The slots of the host's surface data array (cast to int as indices).</summary>
    public enum SwSrfDataPt
    {
        swSrfDataPtDimensionOfPointArr,
        swSrfDataPtP_Degree,
        swSrfDataPtQ_Degree,
        swSrfDataPtSizeDirectionU,
        swSrfDataPtSizeDirectionV,
        swSrfDataPtPeriodicityU,
        swSrfDataPtPeriodicityV
    }
}
