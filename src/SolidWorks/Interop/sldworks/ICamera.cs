/*
 * Declares a COM camera interface that reads the view and up direction vectors and the
 * point-of-interest distance, gets and sets field of view, aspect ratio, target point and position
 * type, and sets a Cartesian position.
 */
namespace SolidWorks.Interop.sldworks
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// ComImport binds calls to an existing COM object, and the declaration order fixes each
    /// member's vtable slot, so the members must not be reordered.
    /// </summary>
    [Guid("48BF52EA-4654-4227-8C54-8AF49C3BCEF2"), ComImport, TypeIdentifier]
    public interface ICamera
    {
        [DispId(3)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MathVector GetViewVector();
        [DispId(4)]
        [return: MarshalAs(UnmanagedType.Interface)]
        MathVector GetUpVector();
        double FieldOfViewAngle
        {
            [DispId(9)]
            get;
            [DispId(9)]
            [param: In]
            set;
        }
        double AspectRatio
        {
            [DispId(12)]
            get;
            [DispId(12)]
            [param: In]
            set;
        }
        [DispId(13)]
        double GetPointOfInterestDistance();
        /// <summary>
        /// The getter returns, and the setter takes, a COM interface pointer to a MathPoint.
        /// </summary>
        MathPoint TargetPointPosition
        {
            [DispId(17)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(17)]
            [param: In]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        /// <summary>
        /// X, Y and Z are passed in by value as doubles; the call returns nothing.
        /// </summary>
        [DispId(23)]
        void SetPositionCartesian([In] double X, [In] double Y, [In] double Z);
        int PositionType
        {
            [DispId(26)]
            get;
            [DispId(26)]
            [param: In]
            set;
        }
    }
}
