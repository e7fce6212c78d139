using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using Xunit;

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// Mesh and scene export, the scene's File>Open, and the reference meshes. The licence
    /// refuses the import callbacks, and their file dialogs are WPF ones; each try begins at ImportObjInternal with
    /// the loader the callback hands the chosen file to after its check, then, where its own EnableEditing is refused,
    /// that call with licenseCheck false. The export callbacks run as the host calls them; their WinForms save dialog
    /// is driven.
    /// </summary>
    public class ExportAndReferenceTests : IDisposable
    {
        private const string Cube = "v 0 0 0\nv 1 0 0\nv 1 1 0\nv 0 1 0\nv 0 0 1\nv 1 0 1\nv 1 1 1\nv 0 1 1\n" +
            "f 1 4 3 2\nf 5 6 7 8\nf 1 2 6 5\nf 2 3 7 6\nf 3 4 8 7\nf 4 1 5 8\n";

        private const string Tetrahedron = "solid t\n" +
            "facet normal 0 0 0\nouter loop\nvertex 0 0 0\nvertex 0 1 0\nvertex 1 0 0\nendloop\nendfacet\n" +
            "facet normal 0 0 0\nouter loop\nvertex 0 0 0\nvertex 1 0 0\nvertex 0 0 1\nendloop\nendfacet\n" +
            "facet normal 0 0 0\nouter loop\nvertex 1 0 0\nvertex 0 1 0\nvertex 0 0 1\nendloop\nendfacet\n" +
            "facet normal 0 0 0\nouter loop\nvertex 0 0 0\nvertex 0 0 1\nvertex 0 1 0\nendloop\nendfacet\nendsolid t\n";

        private readonly string m_dir = Path.Combine(Path.GetTempPath(), "ExportAndReferenceTests_" + Guid.NewGuid().ToString("N"));
        private readonly HostSession m_session;

        public ExportAndReferenceTests()
        {
            Directory.CreateDirectory(m_dir);
            m_session = new HostSession();
            m_session.Runner.CloseModalDialogs = false;
        }

        public void Dispose()
        {
            m_session.Dispose();
            SwAddin.ImportToCurrentDocument = false;
            Global.OpenContext = null;
            Directory.Delete(m_dir, true);
        }

        [Theory]
        [InlineData("true", 8, 6)]
        [InlineData("false", 26, 24)]
        public void ExportMeshWritesTheEditedCageOrItsSubDMeshToObjInTheDocumentUnits(string saveAsControlMesh, int vertices, int faces)
        {
            VPGASubDObject subd = EditCube();
            subd.SubdivisionLevel = 1;
            string file = Path.Combine(m_dir, "export.obj");
            WhenSaveDialogShown("Export Mesh", file);

            m_session.Step("ExportMesh(" + saveAsControlMesh + ")");

            // The cube came in as millimetres (the part's unit) and is kept in metres; the file is in millimetres again.
            string[] lines = File.ReadAllLines(file);
            double[] coordinates = lines.Where(l => l.StartsWith("v ")).SelectMany(l => l.Split(' ').Skip(1)).Select(c => double.Parse(c, CultureInfo.InvariantCulture)).ToArray();
            Assert.Equal(vertices * 3, coordinates.Length);
            Assert.Equal(faces, lines.Count(l => l.StartsWith("f ") && l.Split(' ').Length == 5));
            Assert.Equal(1.0, coordinates.Max(), 9);
            Assert.Equal(0.001, MaxCoordinate(subd.SubDExec.ControlMesh), 9);
            Assert.True(Global.OpenContext.IsEditingMode);
        }

        [Fact]
        public void ExportMeshToFbxWritesAFileThatOpensAgainWithTheSameFaces()
        {
            EditCube();
            string file = Path.Combine(m_dir, "export.fbx");
            WhenSaveDialogShown("Export Mesh", file);

            m_session.Step("ExportMesh(true)");

            Assert.Empty(m_session.App.Messages);
            Load(SubDObjectToSW.LoadFbxIntoSW, file, false, false);
            Assert.Equal(3, m_session.Runner.Documents.Count);
            VPGASubDObject loaded = Global.OpenContext.GraphicObjContainer.Children.OfType<VPGASubDObject>().Last();
            Assert.Equal(6, loaded.SubDExec.ControlMesh.GetPolyFaces().Size);
        }

        [Fact]
        public void ExportSceneWritesAPModelThatFileOpenLoadsIntoANewPart()
        {
            EditCube();
            string file = Path.Combine(m_dir, "scene.pmodel");
            WhenSaveDialogShown("Export Mesh", file);
            m_session.Step("ExportScene");
            m_session.Step("--new");
            int parts = m_session.Runner.Documents.Count;

            m_session.Step("--open", file);

            Assert.Equal(parts + 1, m_session.Runner.Documents.Count);
            VPGASubDObject loaded = Global.OpenContext.GraphicObjContainer.Children.OfType<VPGASubDObject>().Single();
            Assert.Equal(6, loaded.SubDExec.ControlMesh.GetPolyFaces().Size);
            Assert.Equal(0.001, MaxCoordinate(loaded.SubDExec.ControlMesh), 9);
            Assert.True(Global.OpenContext.IsTempContext);

            // A file that holds anything but a context is refused before what it names is made.
            string other = Path.Combine(m_dir, "other.pmodel");
            using (FileStream stream = File.Create(other))
            {
                new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new System.Text.StringBuilder("text"));
            }
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => SubDObjectToSW.LoadPModelIntoSW(other, false, false));
        }

        [Theory]
        [InlineData("scan.obj", Cube, 6)]
        [InlineData("scan.stl", Tetrahedron, 4)]
        public void ScannedMeshBecomesTheReferenceOfAnEmptySubDInANewPart(string name, string text, int faces)
        {
            m_session.Step("--new");
            string file = Write(name, text);
            LoadFileProgress.LoadFromFile loader = name.EndsWith(".obj") ? (LoadFileProgress.LoadFromFile)SubDObjectToSW.LoadObjIntoSWAsReference : SubDObjectToSW.LoadSTLIntoSWAsReference;

            Load(loader, file, false, true);
            m_session.Addin.SubDEditor.EnableEditing(true, null, true, false, null, false, false);

            Assert.Equal(2, m_session.Runner.Documents.Count);
            VPGASubDObject subd = (VPGASubDObject)Global.GetEditObject();
            Assert.Equal(0, subd.SubDExec.ControlMesh.GetPolyFaces().Size);
            Assert.Equal(faces, ((VPGAMeshObject)subd.ReferenceGeometry).Mesh.FaceCount);
            Assert.True(subd.SubDExec.IsConstrainedToReferenceGeometry);
        }

        [Fact]
        public void ABinaryStlWhoseHeaderBeginsWithSolidIsReadAsBinary()
        {
            m_session.Step("--new");
            string file = Path.Combine(m_dir, "binary.stl");
            float[] corners = Tetrahedron.Split('\n').Where(l => l.StartsWith("vertex ")).SelectMany(l => l.Split(' ').Skip(1))
                .Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            using (BinaryWriter writer = new BinaryWriter(File.Create(file)))
            {
                writer.Write("solid written by another program".PadRight(80).ToCharArray());
                writer.Write((uint)(corners.Length / 9));
                for (int i = 0; i < corners.Length; i += 9)
                {
                    writer.Write(new byte[12]);
                    for (int k = 0; k < 9; k++)
                        writer.Write(corners[i + k]);
                    writer.Write((ushort)0);
                }
            }

            Load(SubDObjectToSW.LoadSTLIntoSWAsReference, file, false, true);
            m_session.Addin.SubDEditor.EnableEditing(true, null, true, false, null, false, false);

            VPGASubDObject subd = (VPGASubDObject)Global.GetEditObject();
            Assert.Equal(4, ((VPGAMeshObject)subd.ReferenceGeometry).Mesh.FaceCount);
        }

        [Fact]
        public void ImportToCurrentAddsTheCageAndTheReferenceToTheEditedSubD()
        {
            VPGASubDObject subd = EditCube();
            SwAddin.ImportToCurrentDocument = true;
            string second = Write("second.obj", Cube.Replace("v 0 ", "v 3 ").Replace("v 1 ", "v 4 "));
            // ImportSubDToCurrent and ImportRefToCurrent set this before their file dialog.
            typeof(SwAddin).GetField("importToCurrentCommand", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(m_session.Addin, true);

            Load(SubDObjectToSW.LoadObjIntoSW, second, true, false);
            Load(SubDObjectToSW.LoadObjIntoSWAsReference, Write("scan.obj", Cube), false, false);
            (Global.OpenContext.UserPage as EditSubdPMPage).SetRetopoGroupPanelVisibility(true);

            Assert.Empty(m_session.App.Messages);
            Assert.Equal(2, m_session.Runner.Documents.Count);
            Assert.Same(subd, Global.GetEditObject());
            Assert.Equal(12, subd.SubDExec.ControlMesh.GetPolyFaces().Size);
            Assert.Equal(6, ((VPGAMeshObject)subd.ReferenceGeometry).Mesh.FaceCount);
        }

        [Fact]
        public void ExtractReferenceMeshTakesTheSelectedBodysTessellation()
        {
            m_session.Step("--new");
            HostBody body = SquareSheet(m_session.Runner.Documents.Single());
            m_session.Step("--select", body.Name);

            // ExtractReferenceMeshFromBody after its licence check.
            LoadFileProgress fileLoader = new LoadFileProgress(m_session.Addin, "");
            fileLoader.LoadCallback = SubDObjectToSW.LoadSelectedBodyTessellationIntoSW;
            fileLoader.ShowDialogAsSWChild();
            VPGASubDObject subd = (VPGASubDObject)Global.GetEditObject();
            m_session.Addin.SubDEditor.EnableEditing(true, subd, true, true, null, false);

            Assert.True(fileLoader.loadSuccess);
            Assert.True(Global.OpenContext.IsEditingMode);
            Assert.Equal(2, ((VPGAMeshObject)subd.ReferenceGeometry).Mesh.FaceCount);
            Assert.Empty(m_session.App.Messages);
        }

        [Fact]
        public void ExtractReferenceMeshWithNoBodySelectedWarns()
        {
            m_session.Step("--new");

            Assert.False(SubDObjectToSW.LoadSelectedBodyTessellationIntoSW(""));

            Assert.StartsWith("quadaTro: Failed to extract mesh.", m_session.App.Messages.Single().Text);
        }

        private string Write(string name, string text)
        {
            string path = Path.Combine(m_dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>ImportObjInternal with a file loader, with OK on the import options window.</summary>
        private void Load(LoadFileProgress.LoadFromFile loader, string file, bool attachToCurrentSubd, bool setEditObject)
        {
            HostSession.WhenShown<UIImportOptions>(w => w.Controls.Find("okButton", true).OfType<Button>().Single().PerformClick());
            m_session.ImportObjInternal(file, loader, attachToCurrentSubd, setEditObject);
        }

        /// <summary>
        /// The cube opened as a SubD (ImportOBJ after its licence check) and edited: a new part, in millimetres. The
        /// "Failed to open" of ImportObjInternal's refused EnableEditing is cleared.
        /// </summary>
        private VPGASubDObject EditCube()
        {
            m_session.Step("--new");
            Load(SubDObjectToSW.LoadObjIntoSW, Write("cube.obj", Cube), false, false);
            m_session.App.Messages.Clear();
            m_session.Addin.SubDEditor.EnableEditing(true, null, true, false, null, false, false);
            return (VPGASubDObject)Global.GetEditObject();
        }

        private static double MaxCoordinate(IwPolyBrep mesh)
        {
            return mesh.GetPolyVertices().Cast<IwPolyVertex>().Max(v => Math.Max(v.Point.x, Math.Max(v.Point.y, v.Point.z)));
        }

        /// <summary>A body of one flat square face (a bilinear B-spline surface) in the part, as a modelled body.</summary>
        private static HostBody SquareSheet(HostPartDocument part)
        {
            int[] slots = { 3, 2, 2, 2, 2, 0, 0, 0 };
            double[] properties = new double[slots.Length / 2];
            for (int i = 0; i < properties.Length; i++)
            {
                properties[i] = BitConverter.ToDouble(BitConverter.GetBytes(slots[2 * i]).Concat(BitConverter.GetBytes(slots[2 * i + 1])).ToArray(), 0);
            }

            HostBody body = new HostBody(part);
            double[] knots = { 0, 0, 1, 1 };
            body.AddFace(new HostSurface(properties, knots, knots, new double[] { 0, 0, 0, 0.01, 0, 0, 0, 0.01, 0, 0.01, 0.01, 0 }));
            body.CreateBodyFromSurfaces();
            return body;
        }

        /// <summary>Types the file name into the WinForms save dialog with the title given and clicks Save.</summary>
        private static void WhenSaveDialogShown(string title, string fileName)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            int ticks = 0;
            timer.Tick += (sender, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Text == title);
                if (dialog == null && ++ticks < 200)
                {
                    return;
                }

                timer.Stop();
                timer.Dispose();
                if (dialog != null)
                {
                    dialog.Controls.OfType<ComboBox>().Single(c => c.Text.Length == 0).Text = fileName;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                }
            };
            timer.Start();
        }
    }
}
