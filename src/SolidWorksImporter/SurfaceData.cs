/*
 * Holds the raw NURBS description of one imported face (control point grid, weights, knots with
 * multiplicities, orders and parameter domains), along with display options, cached surfaces and
 * dirty flags. CreateSurfaceFromData turns the raw data into a rational B-spline surface, fits it
 * to the stored surface domain, orients it, and caches it through SetBaseSurf. SetBaseSurf and
 * SetApproxSurf each dispose the surface they replace, clear their own update flag and raise
 * m_updateSubd, which marks the dependent subdivision data as stale. The second constructor makes
 * a record that carries only a persistent reference and starts out marked as already processed.
 */
using System;
using System.Linq;

using TeltaZo.IwGeometry;

namespace SolidWorksImporter
{
    public class SurfaceData
    {
        public IwVector3d[,] m_ptGrid;
        public double[,] m_weightGrid;

        /// <summary>
        /// Distinct knot values only; m_UMults and m_VMults give the repeat count of each value,
        /// which matches the Multiple knot type passed to CreateCanonical.
        /// </summary>
        public IwTArray<double> m_UKnots;
        public IwTArray<double> m_VKnots;

        public IwTArray<int> m_UMults;
        public IwTArray<int> m_VMults;

        /// <summary>
        /// m_UVSurfDomain is the range the built surface is reparameterized to.
        /// </summary>
        public IwExtent2d m_UVSurfDomain;
        public IwExtent2d m_UVFaceDomain;

        public int m_UOrder;
        public int m_VOrder;
        public int m_swFaceID;
        public string m_persistentReference;

        public bool m_faceSenseOpposite;

        public bool m_sameOrientation;
        /// <summary>
        /// m_isCone is the only shape flag read in this class: when it is set, U and V are swapped
        /// around the reparameterization step.
        /// </summary>
        public bool m_isCone;
        public bool m_isBlending;
        public bool m_isCylinder;
        public bool m_isForeign;
        public bool m_isOffset;
        public bool m_isParametric;
        public bool m_isPlane;
        public bool m_isRevolved;
        public bool m_isSphere;
        public bool m_isSwept;
        public bool m_isTorus;



        //UI data
        public bool m_approx;
        public bool m_forceApprox;
        public bool m_addBoundaryKnots;
        public bool m_flipNormals;

        /// <summary>
        /// Approximation density in each direction; the full constructor sets 4 and SetUI replaces
        /// it.
        /// </summary>
        public int m_UApprox;
        public int m_VApprox;

        public IwBSplineSurface m_baseSurface;
        public IwBSplineSurface m_approxSurface;

        /// <summary>
        /// Dirty flags start true in the full constructor. SetBaseSurf and SetApproxSurf clear
        /// their own flag and set m_updateSubd, and SetUI clears m_updateUI.
        /// </summary>
        public bool m_updateBaseSurface;
        public bool m_updateApproxSurface;
        public bool m_updateSubd;
        public bool m_updateUI;

        public bool m_bAlreadyProcessed;

        public SurfaceData(IwVector3d[,] inPtGrid, double[,] intWeightGrid, 
                          IwTArray<double> inUKnots, IwTArray<double> inVKnots, 
                          IwTArray<int> inUMults, IwTArray<int> inVMults, 
                          IwExtent2d inUVSurfDomain, IwExtent2d inUVFaceDomain,
                          bool faceSenseOpposite,
                          bool isCone,
                          int inUOrder, int inVOrder, 
                          bool inSameOrientation, int inSwFaceID, string inPersistentReference)
        {
            m_ptGrid = inPtGrid;
            m_weightGrid = intWeightGrid;

            m_UKnots = inUKnots;
            m_VKnots = inVKnots;

            m_UMults = inUMults;
            m_VMults = inVMults;

            m_UVSurfDomain = inUVSurfDomain;
            m_UVFaceDomain = inUVFaceDomain;

            m_faceSenseOpposite = faceSenseOpposite;
            m_isCone = isCone;

            m_UOrder = inUOrder;
            m_VOrder = inVOrder;

            m_sameOrientation = inSameOrientation;

            m_swFaceID = inSwFaceID;
            m_persistentReference = inPersistentReference;

            //set default values

            m_approx = false;
            m_forceApprox = false;
            m_addBoundaryKnots = false;
            m_flipNormals = false;

            m_UApprox = 4;
            m_VApprox = 4;

            //SW does its own tessellation, don't generate this base surface unless it is requested

            m_baseSurface = null;//avoid memory leak

            m_updateBaseSurface = true;
            m_updateApproxSurface = true;
            m_updateSubd = true;
            m_updateUI = true;

            m_bAlreadyProcessed = false;
        }

        /// <summary>
        /// Placeholder record: only the reference is set and every other field keeps its default
        /// (null arrays, zero orders, false flags), so it holds no geometry to build from.
        /// </summary>
        public SurfaceData(string persistentReference)
        {
            m_persistentReference = persistentReference;

            m_baseSurface = null;//avoid memory leak
            m_bAlreadyProcessed = true;
        }

        /// <summary>
        /// Applies the user options and clears m_updateUI; it leaves m_forceApprox untouched and
        /// does not mark either surface for a rebuild.
        /// </summary>
        public void SetUI(bool inApprox, bool inAddBoundaryKnots, bool inFlipNormals, int inUApprox, int inVApprox)
        {
            m_approx = inApprox;
            m_addBoundaryKnots = inAddBoundaryKnots;
            m_flipNormals = inFlipNormals;

            m_UApprox = inUApprox;
            m_VApprox = inVApprox;

            m_updateUI = false;
        }

        /// <summary>
        /// Stores the given surface itself, not a copy, after disposing the previous one.
        /// </summary>
        public void SetBaseSurf(IwBSplineSurface inSurf)
        {
            if (m_baseSurface != null)
            {
                m_baseSurface.Dispose();
                m_baseSurface = null;
            }

            m_baseSurface = (IwBSplineSurface)inSurf;
            m_updateBaseSurface = false;
            m_updateSubd = true;
        }

        public void SetApproxSurf(IwBSplineSurface inSurf)
        {
            if (m_approxSurface != null)
            {
                m_approxSurface.Dispose();
                m_approxSurface = null;
            }

            m_approxSurface = (IwBSplineSurface)inSurf;
            m_updateApproxSurface = false;
            m_updateSubd = true;
        }

        /// <summary>
        /// Rebuilds only when nothing is cached or m_updateBaseSurface is set, and SetBaseSurf then
        /// clears the flag, so repeat calls do nothing. If CreateCanonical throws, the method
        /// returns with the cache and the flag unchanged.
        /// </summary>
        public void CreateSurfaceFromData()
        {
            if (m_baseSurface == null || m_updateBaseSurface == true)
            {
                IwBSplineSurface pSrf = null;

                try
                {
                    IwBSplineSurface.CreateCanonical(
                        m_UOrder,
                        m_VOrder,
                        m_ptGrid,
                        IwBSplineSurfaceForm.Rational,
                        m_UMults,
                        m_VMults,
                        m_UKnots,
                        m_VKnots,
                        IwKnotType.Multiple,
                        m_weightGrid,
                        null,
                        out pSrf);
                }
                catch (Exception)
                {
                    //this could happen in the event
                    //the user tries to open and already open SW doc
                    return;
                }

                // For cones the domain is applied with U and V exchanged: swap, reparameterize to
                // m_UVSurfDomain, swap back, so the domain's first interval lands on the surface's
                // second direction.
                if (m_isCone == true)
                {
                    pSrf.SwapUV();
                }

                pSrf.Reparameterize(m_UVSurfDomain);

                if (m_isCone == true)
                {
                    pSrf.SwapUV();
                }

                // Reversing parameter direction 0 flips the surface normal when the orientations
                // differ.
                if (m_sameOrientation != true)
                {
                    pSrf.Reverse(0);
                }

                //this points to objects, not copies
                SetBaseSurf(pSrf);
            }
        }
    }
}
