using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TeltaZo.IwGeometry;
using TeltaZo.Platform;
using Xunit;

namespace SolidWorksImporter.Tests
{
    /// <summary>
    /// File > Open of an OBJ or FBX as a SubD. The licence refuses ImportOBJ and ImportFBX; each try starts
    /// behind the check: ImportObjInternal with ImportOBJ's loader, and ImportFBX's loader (SubDObjectToSW.LoadFbxIntoSW)
    /// run on the test thread, then what the callback does after it.
    /// </summary>
    public class ImportTests : IDisposable
    {
        // A folder name with " r" in it: the loader keeps the whole path.
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ImportTests run-" + Guid.NewGuid().ToString("N"));

        public ImportTests()
        {
            Directory.CreateDirectory(m_folder);
        }

        public void Dispose()
        {
            Directory.Delete(m_folder, true);
        }

        [Fact]
        public void OpenObjAsksForItsUnitsAndPutsTheCageInANewPartForEditing()
        {
            string obj = Write("cube.obj",
                "v 0 0 0", "v 10 0 0", "v 10 10 0", "v 0 10 0", "v 0 0 10", "v 10 0 10", "v 10 10 10", "v 0 10 10",
                "f 1 4 3 2", "f 5 6 7 8", "f 1 2 6 5", "f 2 3 7 6", "f 3 4 8 7", "f 4 1 5 8");
            HostSession session = new HostSession();
            try
            {
                session.Step("--new");
                session.Runner.CloseModalDialogs = false;
                bool asked = false;
                HostSession.WhenShown<UIImportOptions>(window =>
                {
                    asked = true;
                    ComboBox units = (ComboBox)window.Controls.Find("comboBox1", true).Single();
                    units.SelectedIndex = SwUtilities.GetUnitIndex(SolidWorks.Interop.swconst.swLengthUnit_e.swMM);
                    ((Button)window.Controls.Find("okButton", true).Single()).PerformClick();
                });

                session.ImportObjInternal(obj, SubDObjectToSW.LoadObjIntoSW);
                Assert.True(asked);
                // Its EnableEditing checks the licence again; refused, it has no edit object and reports the file.
                Assert.StartsWith("Failed to open", session.App.Messages.Single().Text);
                session.Addin.SubDEditor.EnableEditing(true, null, true, false, null, false, false);

                Assert.Equal(2, session.Runner.Documents.Count);
                Assert.Same(session.Runner.Documents[1], session.App.ActiveDocument);
                Assert.Equal("PMP_EditPowerBody", session.App.OpenPage.Title);
                VPGASubDObject subd = Global.GetEditObject() as VPGASubDObject;
                Assert.NotNull(subd);
                Assert.True(Global.OpenContext.IsEditingMode);
                IwPolyBrep cage = subd.SubDExec.ControlMesh;
                IwExtent3d bounds = new IwExtent3d();
                bounds.Init();
                cage.CalculateBoundingBox(ref bounds);
                Assert.Equal(6, cage.GetPolyFaces().Size);
                Assert.Equal(0.01, bounds.Max.x - bounds.Min.x, 9);
            }
            finally
            {
                End(session);
            }
        }

        /// <summary>
        /// The loader's refusals: a cage that fails validation (an edge of three faces) is dropped before the
        /// importer options window, with no message; outside the RE editions more than 500 triangles are
        /// refused with the triangle-cap message. Neither makes a part.
        /// </summary>
        [Fact]
        public void OpenObjRefusesAnInvalidCageAndTooManyTriangles()
        {
            string fin = Write("fin.obj",
                "v 0 0 0", "v 10 0 0", "v 10 10 0", "v 0 10 0", "v 10 0 10", "v 0 0 10", "v 10 0 -10", "v 0 0 -10",
                "f 1 2 3 4", "f 2 1 6 5", "f 1 2 7 8");
            string[] strip = new string[2 * 252 + 2 * 251];
            for (int i = 0; i <= 251; i++)
            {
                strip[2 * i] = "v " + i + " 0 0";
                strip[2 * i + 1] = "v " + i + " 10 0";
            }
            for (int i = 0; i < 251; i++)
            {
                int a = 2 * i + 1, b = 2 * i + 2, c = 2 * i + 3, d = 2 * i + 4;
                strip[2 * 252 + 2 * i] = "f " + a + " " + c + " " + d;
                strip[2 * 252 + 2 * i + 1] = "f " + a + " " + d + " " + b;
            }
            string triangles = Write("strip.obj", strip);
            HostSession session = new HostSession();
            bool asked = false;
            Timer watch = new Timer { Interval = 50 };
            watch.Tick += (sender, e) =>
            {
                foreach (UIImportOptions window in Application.OpenForms.OfType<UIImportOptions>().ToList())
                {
                    asked = true;
                    window.Close();
                }
            };
            try
            {
                session.Step("--new");
                watch.Start();

                session.ImportObjInternal(fin, SubDObjectToSW.LoadObjIntoSW);
                Assert.Empty(session.App.Messages);

                session.ImportObjInternal(triangles, SubDObjectToSW.LoadObjIntoSW);
                Assert.Equal(TeltaZo.SubdivisionLibrary.Resources.Strings.CommandStrings.UI_Licensing_TriangleCap, session.App.Messages.Single().Text);

                Assert.False(asked);
                Assert.Single(session.Runner.Documents);
            }
            finally
            {
                watch.Dispose();
                End(session);
            }
        }

        [Fact]
        public void OpenFbxPutsTheAsciiCubeInANewPartForEditing()
        {
            string fbx = Write("part.fbx", "; FBX 7.4.0 project file", "Objects:  {",
                "\tGeometry: 10, \"Geometry::Box\", \"Mesh\" {", "\t\tVertices: *24 {",
                "\t\t\ta: 0,0,0,1,0,0,1,1,0,0,1,0,", "\t\t\t0,0,1,1,0,1,1,1,1,0,1,1", "\t\t}",
                "\t\tPolygonVertexIndex: *24 {", "\t\t\ta: 0,3,2,-2,4,5,6,-8,0,1,5,-5,1,2,6,-6,2,3,7,-7,3,0,4,-8", "\t\t}", "\t}",
                "\tModel: 20, \"Model::Cube\", \"Mesh\" {", "\t}", "}", "Connections:  {", "\tC: \"OO\",10,20", "}");
            HostSession session = new HostSession();
            try
            {
                session.Step("--new");
                session.Step("--open", fbx);

                // What ImportFBX runs after CheckPSScanLicense: the loader, then EnableEditing.
                session.Runner.CloseModalDialogs = false;
                HostSession.WhenShown<UIImportOptions>(w => ((Button)w.Controls.Find("okButton", true).Single()).PerformClick());
                session.Addin.ImportingFromFile = true;
                Assert.True(SubDObjectToSW.LoadFbxIntoSW(fbx, false, false));
                session.Addin.SubDEditor.EnableEditing(true, null, true, false, null, false);
                session.Addin.ImportingFromFile = false;

                Assert.Equal(2, session.Runner.Documents.Count);
                VPGASubDObject subd = (VPGASubDObject)Global.GetEditObject();
                Assert.Equal(6, subd.SubDExec.ControlMesh.GetPolyFaces().Size);
            }
            finally
            {
                End(session);
            }
        }

        /// <summary>
        /// Disconnects, and clears what the add-in leaves process-wide when a try stops inside an edit
        /// (the open context, the pre-editing flag), so the next session starts as the CAD system would.
        /// </summary>
        private static void End(HostSession session)
        {
            session.Dispose();
            SubdivisionEditor.IsInPreEditing = false;
            Global.OpenContext = null;
        }

        private string Write(string name, params string[] lines)
        {
            string path = Path.Combine(m_folder, name);
            File.WriteAllLines(path, lines);
            return path;
        }
    }
}
