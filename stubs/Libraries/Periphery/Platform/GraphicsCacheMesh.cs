// Stand-in for the vendor's graphics caches of a drawn object: the stand-in renders nothing, so the caches only keep their settings.
namespace TeltaZo.Platform
{
    /// <summary>
    /// A cached drawable mesh of an object.
    /// </summary>
    public abstract class AbsGraphicsCacheMesh
    {
        /// <summary>
        /// Whether the mesh is drawn over the reference geometry.
        /// </summary>
        public bool DrawOverReferenceGeom { get; set; }
    }

    /// <summary>
    /// A cached mesh drawn shaded.
    /// </summary>
    public class OglShadedGraphicsCacheMesh : AbsGraphicsCacheMesh
    {
        private readonly GraphicsMesh m_mesh = new GraphicsMesh();

        /// <summary>
        /// The shaded triangles.
        /// </summary>
        public GraphicsMesh Mesh
        {
            get { return m_mesh; }
        }
    }

    /// <summary>
    /// The triangles of a shaded cache; keeps the material pair all of them are drawn with.
    /// </summary>
    public class GraphicsMesh
    {
        public int FirstMaterial { get; private set; }

        public int SecondMaterial { get; private set; }

        /// <summary>
        /// Sets every triangle to the given material pair.
        /// </summary>
        public void SetAllToMaterial(int firstMaterial, int secondMaterial)
        {
            FirstMaterial = firstMaterial;
            SecondMaterial = secondMaterial;
        }
    }
}
