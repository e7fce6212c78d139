/*
 * Holds a mutable set of sketch conversion settings, built either from defaults or from four given
 * values.
 */
using System.Windows;
using System.Windows.Interop;
using Microsoft.Win32;
using System.Windows.Controls;
using Platform;
using PlatformGraphics;
using PlatformMath;
using OpenGLInterface;

namespace SolidWorksImporter
{
	using Constants = Platform.Constants;

	public class SketchParameters
	{
		/// <summary>
		/// Defaults are four segments, no sampling override, no mid-plane, and capped solids for
		/// closed loops.
		/// </summary>
		public SketchParameters()
		{
			numSegments = 4;
			overrideSampling = false;
			midPlane = false;
			conversionType = ClosedLoopSetting.CappedSolid;
			useParams = false;
		}

		public SketchParameters(int inSegments, bool inOverrideSampling, bool inMidPlane, 
			ClosedLoopSetting inConversionType)
		{
			numSegments = inSegments;
			overrideSampling = inOverrideSampling;
			midPlane = inMidPlane;
			conversionType = inConversionType;
			// Neither constructor takes this flag, so it starts false and callers must set the
			// public field afterwards.
			useParams = false;
		}

		public int numSegments;
		public bool overrideSampling;
		public bool midPlane;
		public ClosedLoopSetting conversionType;
		public bool useParams;
	}
}
