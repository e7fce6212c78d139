/*
 * Runs long import, export and conversion jobs on a BackgroundWorker behind a small modal window
 * that shows a message line and either a continuous or a marquee bar. Showing the window starts
 * the worker with SubD as its argument, and each subclass puts its job in WorkerWork, calling the
 * marshalling helpers so label and bar changes run on the window's thread. Progress flows from
 * IwProgressTrackerBar.ReportProgress through WorkerProgressChanged into UpdateProgressBar. Cancel
 * sets Canceled and closing calls CancelAsync; the tracker then throws IwCanceledImportException
 * to unwind the job, and WorkerDone sets Completed and closes the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using ActiproSoftware.Windows.Themes;

using SolidWorks.Interop.sldworks;            // SolidWorks Library
using SolidWorks.Interop.swconst;             // SolidWorks Library - enum types
using SolidWorks.Interop.swpublished;         // SolidWorks Library

using TeltaZo.Platform;
using TeltaZo.SubdivisionLibrary;
using TeltaZo.Poly;

using TeltaZo.SubdivisionLibrary.Resources.Strings;
using TeltaZo.IwGeometry;

using System.Threading;
using System.IO;

using System.Runtime.Serialization.Formatters.Binary;

#pragma warning disable IDE1006

namespace SolidWorksImporter {
   /// <summary>
   /// Base modal progress window; callers set fileName, SubD and subclass fields, then show it and
   /// read Completed, Canceled and result fields after the dialog returns.
   /// </summary>
   public class ProgressBar : Form {
      public BackgroundWorker worker { get; set; }
      public SwAddin addIn { get; set; }
      public String fileName { get; set; }
      public bool Completed { get; protected set; }			// when the progress bar is complete or cancelled
      public bool Reset { get; set; }									// flag that signals whether the progress bar should be reset on Work
      public bool Canceled { get; protected set; }               // when the cancel button has been clicked

      /// <summary>
      /// Handed to the worker as its argument when the window is shown; ConvertToCADProgress reads
      /// it back from e.Argument while ConvertBrepToSWProgress uses the property directly.
      /// </summary>
      public VPGASubDObject SubD { get; set; }

      private bool isMarquee = false;                        // whether the marquee style progress bar is visible

      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.ProgressBar progressBar1;
      private System.Windows.Forms.Button button1;
      private System.Windows.Forms.GroupBox groupBox1;
      private System.Windows.Forms.Label progressText;
      private System.Windows.Forms.ProgressBar progressBar2;

      // single-parameter (or none) delegates to update the UI from the worker thread.
      private delegate void UpdateProgress( int percent );
      private delegate void UpdateProgressString( String message );
      private delegate void CloseProgress();
      private delegate void SendWindowBack();
      private delegate void ChangeMarquee( bool isMarquee );
      private delegate void ChangeProgressStyle();

      private Point m_Location = new Point(-1, -1);
      /// <summary>
      /// The controls are built before the worker, and both exist before Shown can fire and start
      /// the job.
      /// </summary>
      public ProgressBar(SwAddin addin)
      {
         this.addIn = addin;
         this.Completed = false;
         this.Canceled = false;

         InitializeComponent();
         InitializeWorker();
      }

      /// <summary>
      /// Hooked to Shown rather than Load, so each display of the window starts the worker once.
      /// </summary>
      private void ProgressBar_Load( Object sender, EventArgs e )
      {
         this.MinimizeBox = false;
         this.MaximizeBox = false;

         m_Location = this.Location;
         try {
            // Culture is per thread, so each subclass's WorkerWork sets it again on the worker
            // thread; a failure here is ignored and leaves the current culture.
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }

         Text = "Power Surfacing                                                 vendor.example";
         // The worker starts only once the window is shown, so its handle exists and InvokeRequired
         // holds before the worker's first Invoke (under Mono it is still false during Load).
         worker.RunWorkerAsync( SubD );
      }

      /// <summary>
      /// ReportProgress would throw unless WorkerReportsProgress is set, and CancelAsync needs
      /// WorkerSupportsCancellation, so both are enabled before the worker can run.
      /// </summary>
      private void InitializeWorker()
      {
         this.worker = new BackgroundWorker();
         this.worker.WorkerReportsProgress = true;
         this.worker.DoWork += new DoWorkEventHandler( WorkerWork );
         this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler( WorkerDone );
         this.worker.ProgressChanged += new ProgressChangedEventHandler( WorkerProgressChanged );
         this.worker.WorkerSupportsCancellation = true;
      }

      // Event handler for the worker thread (runs on the worker thread).
      public virtual void WorkerWork(object sender, DoWorkEventArgs e)
      {
      }

      //
      // update the message under the progress bar with the last action the application performed.
      //
      private void UpdateProgressStringInternal( String message )
      {
         // Refresh repaints at once, because the worker may keep the UI busy before the next
         // normal paint.
         progressText.Text = message;
         progressText.Refresh();
      }
      public void UpdateProgressText( String message, int current, int total )
      {
         // Parts are joined with no separator after message, so "Face " with 3 and 10 gives "Face
         // 3 of 10".
         String toolMessage = message + current + " of " + total;
         // Invoke blocks the calling worker thread until the label has been updated on the
         // window's thread.
         if( progressText.InvokeRequired )
         { // send it back to the worker thread
            progressText.Invoke(
                    new UpdateProgressString( UpdateProgressStringInternal ), 
                    new object[] { toolMessage } );
         }
         else
         { // on the right thread
            UpdateProgressStringInternal( toolMessage );
         }
      }
      public void UpdateProgressText( String message )
      {
         if( progressText.InvokeRequired )
         { // send it back to the worker thread
            progressText.Invoke(
                    new UpdateProgressString( UpdateProgressStringInternal ), 
                    new object[] { message } );
         }
         else
         { // on the right thread
            UpdateProgressStringInternal( message );
         }
      }

      //
      // put this application window back on the bottom
      //
      private void SendToBackInternal()
      {
         // Runs on the window's thread; SendBack routes calls from the worker here.
         this.SendToBack();
      }
      public void SendBack()
      {
         if( this.InvokeRequired )
         { // send it back to the worker thread
            this.Invoke( new SendWindowBack( SendToBackInternal ) );
         }
         else
         { // on the right thread
            SendToBackInternal();
         }
      }

      //
      // update the interface for marquee progress.
      //
      private void ToggleMarqueeInternal()
      {
         // Flips the state so exactly one of the two stacked bars, which share one position, is
         // visible afterwards.
         isMarquee = !isMarquee;
         progressBar1.Visible = !isMarquee;
         progressBar1.Refresh();

         progressBar2.Value = 50;
         progressBar2.Visible = isMarquee;
         progressBar2.Refresh();

         this.Refresh();
      }
      private void SetMarqueeInternal( bool isMarquee )
      {
         // Unlike the toggle, this sets an absolute state, so repeated calls with the same value
         // leave the display unchanged.
         this.isMarquee = isMarquee;
         progressBar1.Visible = !isMarquee;
         progressBar1.Refresh();

         progressBar2.Value = 50;
         progressBar2.Visible = isMarquee;
         progressBar2.Refresh();

         this.Refresh();
      }
      /// <summary>
      /// Called from either thread; a worker call blocks until the window's thread has swapped the
      /// bars.
      /// </summary>
      public void ToggleMarquee()
      {
         if( this.InvokeRequired )
         { // send it back to the worker thread
            this.Invoke( new ChangeProgressStyle( ToggleMarqueeInternal ) );
         }
         else
         { // on the right thread
            ToggleMarqueeInternal();
         }
      }
      /// <summary>
      /// The flag travels in the object array because Invoke passes arguments to the delegate
      /// positionally.
      /// </summary>
      public void SetMarquee( bool isMarquee )
      {
         if( this.InvokeRequired )
         { // send it back to the worker thread
            this.Invoke( new ChangeMarquee( SetMarqueeInternal ), new object[] { isMarquee } );
         }
         else
         { // on the right thread
            SetMarqueeInternal( isMarquee );
         }
      }

      //
      // close the window when worker is complete
      //
      public virtual void WorkerDone( object sender, RunWorkerCompletedEventArgs e )
      {
         // Wrapping Close in a delegate lets the same call run through Invoke when this handler is
         // reached off the window's thread.
         CloseProgress close = new CloseProgress( this.Close );

         // Set before closing so a caller that checks Completed after ShowDialog returns already
         // sees true.
         this.Completed = true;

         // RunWorkerCompleted is normally raised on the thread that started the worker, here the
         // window's thread via Shown, so the else branch is the usual path.
         if( this.InvokeRequired )
         {
            this.Invoke( close );
         }
         else
         {
            // Clearing the bar first means a reused window starts again from zero.
            this.progressBar1.Value = 0;
            // Under Mono a closed modal window whose OnFormClosed skips the base (the loader's options
            // window) leaves this one disabled, and a disabled window ignores Close.
            this.Enabled = true;
            this.Close();
         }
      }

      /// <summary>
      /// Receives ReportProgress calls from the worker and forwards only the percentage; the text
      /// the tracker attaches as user state is not shown anywhere.
      /// </summary>
      public void WorkerProgressChanged( object sender, ProgressChangedEventArgs e )
      {
         try
         {
            // Before the window has a handle the update is dropped and a handle is created
            // instead, so early reports are lost rather than queued; any exception, including one
            // from an out-of-range value, is swallowed.
            if( this.IsHandleCreated )
            {
               if( this.progressBar1.InvokeRequired )
               { // send it back to the worker thread
                  if( this.IsHandleCreated )
                  {
                     this.progressBar1.Invoke(
                             new UpdateProgress( UpdateProgressBar ),
                             new object[] { e.ProgressPercentage } );
                  }
                  else
                  {
                     this.CreateHandle();
                  }
               }
               else
               { // on the right thread
                  UpdateProgressBar( e.ProgressPercentage );
               }
            }
            else
            {
               this.CreateHandle();
            }
         }
         catch
         {
         }
      }

      /// <summary>
      /// Keeps the bar from moving backwards while several sub-tasks report their own percentages,
      /// e.g. at 60 a report of 30 is ignored, but with Reset set the bar drops to 30 and Reset
      /// clears, so only one backward step is allowed per Reset.
      /// </summary>
      private void UpdateProgressBar( int percent )
      {
         // only update the percent if the percent complete is larger than the current
         // value of the progress bar, unless we're resetting the progress bar (for
         // example, when we've run some function multiple times, such as updating
         // the intersections for each trim face).
         if( percent > this.progressBar1.Value )
         {
            this.progressBar1.Value = percent;
            this.progressBar1.Refresh();
         }
         else if( this.Reset )
         {
            this.progressBar1.Value = percent;
            this.progressBar1.Refresh();
            this.Reset = false;
         }
      }

      //
      // allow the worker to finish once the window closes
      //
      public void ProgressBar_Closed( object sender, EventArgs e )
      {
         // CancelAsync only raises CancellationPending, which IwProgressTrackerBar checks at its
         // next report; this also runs after WorkerDone closes the window, when the worker has
         // already finished.
         this.worker.CancelAsync();
         this.progressBar1.Value = 0;
         this.progressBar1.Refresh();
      }

      //
      // cancel when the abort button is clicked
      //
      private void button1_Click( Object sender, EventArgs e )
      {
         // Canceled is set before Close so the tracker's next report throws even before
         // CancellationPending is seen.
         this.Canceled = true;
         this.Close();
      }


      /// <summary>
      /// Shows the dialog owned by the active document's first view window when an add-in, document
      /// and view all exist, and as a plain dialog otherwise.
      /// </summary>
      public void ShowDialogAsSWChild()
      {
         bool done = false;

         if (SubdivisionEditor.Addin != null)
         {
            ModelDoc2 modelDoc = SubdivisionEditor.Addin.ActiveModDoc;
            if (modelDoc != null)
            {
               ModelView md = modelDoc.GetFirstModelView();
               if( md != null )
               {
                  // The view's native window handle is cast to IntPtr so it can be looked up as a
                  // WinForms control.
                  IntPtr SWHandle = (IntPtr)md.GetViewHWndx64();

                  done = true;

                  // Control.FromHandle returns null when no managed control wraps that window, in
                  // which case the dialog gets no explicit owner.
                  this.ShowDialog(Control.FromHandle(SWHandle));
               }
            }
         }

         if (!done)
         {
            this.ShowDialog();
         }
      }

      protected override void Dispose( bool disposing )
      {
         if( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      /// <summary>
      /// Both bars sit at the same place and size, so only their Visible flags decide which one
      /// shows; Shown starts the job and Closed requests cancellation.
      /// </summary>
      private void InitializeComponent()
      {
         this.progressBar1 = new System.Windows.Forms.ProgressBar();
         this.button1 = new System.Windows.Forms.Button();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.progressText = new System.Windows.Forms.Label();
         this.progressBar2 = new System.Windows.Forms.ProgressBar();
         this.groupBox1.SuspendLayout();
         this.SuspendLayout();
         // 
         // progressBar1
         // 
         this.progressBar1.Location = new System.Drawing.Point( 12, 63 );
         this.progressBar1.Name = "progressBar1";
         this.progressBar1.Size = new System.Drawing.Size( 394, 19 );
         this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
         this.progressBar1.TabIndex = 0;
         this.progressBar1.Visible = false;
         // 
         // button1
         // 
         this.button1.Location = new System.Drawing.Point( 172, 88 );
         this.button1.Name = "button1";
         this.button1.Size = new System.Drawing.Size( 75, 23 );
         this.button1.TabIndex = 1;
         this.button1.Text = "Cancel";
         this.button1.UseVisualStyleBackColor = true;
         this.button1.Click += new System.EventHandler( this.button1_Click );
         // 
         // groupBox1
         // 
         this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
         this.groupBox1.Controls.Add( this.progressText );
         this.groupBox1.Location = new System.Drawing.Point( 12, 3 );
         this.groupBox1.Name = "groupBox1";
         this.groupBox1.Size = new System.Drawing.Size( 394, 54 );
         this.groupBox1.TabIndex = 2;
         this.groupBox1.TabStop = false;
         // 
         // progressText
         // 
         this.progressText.Location = new System.Drawing.Point( 2, 20 );
         this.progressText.Name = "progressText";
         this.progressText.Size = new System.Drawing.Size( 390, 18 );
         this.progressText.TabIndex = 0;
         this.progressText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // progressBar2
         // 
         this.progressBar2.Location = new System.Drawing.Point( 12, 63 );
         this.progressBar2.MarqueeAnimationSpeed = 50;
         this.progressBar2.Name = "progressBar2";
         this.progressBar2.Size = new System.Drawing.Size( 394, 19 );
         this.progressBar2.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
         this.progressBar2.TabIndex = 3;
         // 
         // ProgressBar
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size( 418, 119 );
         this.Controls.Add( this.progressBar2 );
         this.Controls.Add( this.groupBox1 );
         this.Controls.Add( this.button1 );
         this.Controls.Add( this.progressBar1 );
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
         this.Name = "ProgressBar";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "Converting to NURBS...";
         this.TopMost = true;
         this.Closed += new System.EventHandler( this.ProgressBar_Closed );
         this.Shown += new System.EventHandler( this.ProgressBar_Load );
         this.groupBox1.ResumeLayout( false );
         this.ResumeLayout( false );
      }
   }

   /// <summary>
   /// Loads a file through a caller-supplied callback while the marquee bar runs.
   /// </summary>
   public class LoadFileProgress : ProgressBar {
      /// <summary>
      /// The callback gets the path and two flags and returns whether the load succeeded.
      /// </summary>
      public delegate Boolean LoadFromFile( string fileName, Boolean attachToCurrentSubd, Boolean setEditObject);
      public LoadFromFile LoadCallback;

      public bool attachToCurrentSubd;
      public bool setEditObject;
      /// <summary>
      /// When true, a trailing " r" is stripped from the name before loading.
      /// </summary>
      public bool usingSWLoader = true;

      /// <summary>
      /// Left unchanged when no callback is set.
      /// </summary>
      public bool loadSuccess;

      public LoadFileProgress( SwAddin addin, String fileName ) : base( addin )
      {
         this.fileName = fileName;
      }

      /// <summary>
      /// Runs on the worker thread; the load itself is pushed back onto the window's thread.
      /// </summary>
      public override void WorkerWork( Object sender, DoWorkEventArgs e )
      {
         try
         {
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }

         // The load reports no percentage, so the marquee style is shown.
         SetMarquee( true );

         // Cleared at the start of each run so a reused window does not carry old results.
         this.Canceled = false;
         this.Completed = false;

         UpdateProgressText( CommandStrings.File_Load );

         if( ( this.fileName != null ) && ( this.fileName.Length > 0 ) )
         {
            if( this.usingSWLoader )
            {
               // When the name ends with " r", the last two characters are cut off. For example,
               // "part.pmodel r" becomes "part.pmodel".
               if( this.fileName.EndsWith( " r" ) )
                  this.fileName = this.fileName.Substring( 0, this.fileName.Length - 2 );

            }
         }

         if (this.LoadCallback != null) {
             // Invoke runs the callback on the window's thread with the three values as arguments
             // and blocks the worker until it returns, and the boxed result is cast back to
             // Boolean.
             loadSuccess = (Boolean)Invoke(this.LoadCallback, this.fileName, attachToCurrentSubd, setEditObject);
         }
      }
   }

   /// <summary>
   /// Writes the open context to a binary file holding only the SubD being edited.
   /// </summary>
   public class ExportPModelProgress : ProgressBar
   {
      public ExportPModelProgress( SwAddin addin, String fileName ) : base( addin )
      {
         this.fileName = fileName;
      }

      public override void WorkerWork( Object sender, DoWorkEventArgs e )
      {
         try {
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }

         SetMarquee( true );

         this.Canceled = false;
         this.Completed = false;

         UpdateProgressText( CommandStrings.File_Export );

         // The test is case-insensitive and matches the extension anywhere in the name; for any
         // other name nothing is written.
         if( this.fileName.ToLower().Contains( ".pmodel" ) )
         {
            PlatformContext context = Global.OpenContext;
            IwTArray<VPGASubDObject> subDsNotToExport = null;

            try
            {
               // With one child or fewer nothing needs hiding, so subDsNotToExport stays null and
               // the restore step is skipped.
               int numChildren = Global.OpenContext.GraphicObjContainer.Children.Count;
               if( numChildren > 1 )
               {
                  subDsNotToExport = new IwTArray<VPGASubDObject>();
                  
                  // go through all the SubDs and temporarily remove all but the current one
                  for( int i = numChildren - 1; i >= 0; i-- )
                  {
                     // Indices run downward so removing a child does not shift ones not yet
                     // visited; non-SubD children and the edit object stay.
                     VPGASubDObject subD = Global.OpenContext.GraphicObjContainer.Children[i] as VPGASubDObject;
                     if( ( subD != null ) && !Object.ReferenceEquals( subD, Global.GetEditObject() ) )
                     {
                        subDsNotToExport.Add( subD );
                        Global.OpenContext.GraphicObjContainer.RemoveChild( subD );
                     }
                  }
               }
            }
            catch(System.Exception)
            {
            }

            Stream writeStream = null;
            // Parent and Container are cleared so the formatter does not walk out of the context
            // into its container; both are set back to the saved parent in finally.
            PlatformContextContainer cont = context.Parent as PlatformContextContainer;
            context.Parent = null;
            context.Container = null;
            try
            {
               // File.Create replaces an existing file; the 1024 is the stream's buffer size.
               writeStream = File.Create( this.fileName, 1024, FileOptions.SequentialScan );

               BinaryFormatter bf = new BinaryFormatter();
               bf.Serialize( writeStream, context );
            }
            catch (System.Exception e2)
            {
               // A write failure is reported with the full exception text and the export ends
               // without rethrowing.
               System.Windows.Forms.MessageBox.Show( CommandStrings.File_Export_Err + e2.ToString(), "quadaTro" );
            }
            finally
            {
               if( writeStream != null )
               {
                  writeStream.Close();
               }

               // Runs whether or not serialization succeeded, so the scene is always restored.
               context.Parent = cont;
               context.Container = cont;

               if( subDsNotToExport != null )
               {
                  // Children come back in the order they were removed, highest original index
                  // first.
                  for( int i = 0; i < subDsNotToExport.Size; i++ )
                  {
                     Global.OpenContext.GraphicObjContainer.AddChild( subDsNotToExport[i] );
                  }
               }
            }
         }
      }
   }

   /// <summary>
   /// Exports the edited SubD as an OBJ or FBX mesh, either its control mesh or the subdivided
   /// surface.
   /// </summary>
   public class ExportMeshProgress : ProgressBar
   {
      /// <summary>
      /// True exports the control mesh as is; false exports the mesh after subdivision.
      /// </summary>
      bool m_saveAsControl;
      public ExportMeshProgress( SwAddin addin, String fileName, bool saveAsControl ) : base( addin )
      {
         this.fileName = fileName;
         this.m_saveAsControl = saveAsControl;
      }

      public override void WorkerWork( Object sender, DoWorkEventArgs e )
      {
         try
         {
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }

         SetMarquee( true );

         this.Canceled = false;
         this.Completed = false;

         UpdateProgressText( CommandStrings.File_Export );

         // With no SubD being edited nothing is written and no message appears.
         VPGASubDObject editObject = Global.GetEditObject() as VPGASubDObject;

         if (editObject != null)
         {
            IwPolyBrep polyBrep = new IwPolyBrep(editObject.SubDExec.ControlMesh, false, false);

            // OBJ is tested first, so a name such as "model.obj.fbx" goes down the OBJ branch.
            if( this.fileName.ToLower().Contains( ".obj" ) )
            {
               // The factor converts one unit into the chosen OBJ units and is applied equally on
               // all three axes.
               double swToObjMult = SwUtilities.IwToSwUnitValConvert(1, GlobalOptionsWindow.ObjUnits, 15);
               IwVector3d dims = new IwVector3d(swToObjMult, swToObjMult, swToObjMult);
                  
               try
               {
                  Boolean notused;

                  if (m_saveAsControl)
                  {
                     // scale to match SW scaling
                     polyBrep.Transform(IwAxis2Placement.Identity, dims);
                     polyBrep.WriteToOBJFile(fileName, IwFileType.Binary, true, out notused);
                  }
                  else
                  {
                     IwPolyBrep controlMesh = new IwPolyBrep(editObject.SubDExec.ControlMesh, false, false);
                     controlMesh.Transform(IwAxis2Placement.Identity, dims);

                     // A separate scaled copy is subdivided at the object's own level, surface
                     // type and symmetry plane, so the mesh written matches the surface at export
                     // size.
                     IwSSBrep subdBrep = IwSSExec.SubdivideControlMesh(editObject.SubdivisionLevel, editObject.SubDExec.SubdivisionSurfaceType, controlMesh, editObject.SubDExec.SymmetryPlane, false, null, null, null);

                     IwPolyBrep subdPolyBrep = IwSSBrep.CreatePolyBrepFrom(subdBrep, editObject.SubDExec.SubdivisionSurfaceType, controlMesh.GetTolerance(), false);

                     subdPolyBrep.WriteToOBJFile(fileName, IwFileType.Binary, true, out notused);

                     // The subdivided meshes are disposed only on success; an exception skips
                     // these calls.
                     subdPolyBrep.Dispose();
                     subdBrep.Dispose();
                  }

               }
               catch (System.Exception)
               {
                  // Failures are reported through the host application's message box and the
                  // worker then finishes normally.
                  SubdivisionEditor.Addin.iSwApp.SendMsgToUser2( CommandStrings.File_Export_ErrObj, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk );
               }
            }
            else if (this.fileName.ToLower().Contains(".fbx"))
            {
               double swToFbxMult = SwUtilities.IwToSwUnitValConvert(1, GlobalOptionsWindow.FbxUnits, 15);
               IwVector3d dims = new IwVector3d(swToFbxMult, swToFbxMult, swToFbxMult);

               try
               {
                  // Same flow as the OBJ branch, with the factor taken from the FBX units option.
                  FBXInterface fbxWriter = new FBXInterface(fileName, false);

                  if (m_saveAsControl)
                  {
                     // scale to match SW scaling
                     polyBrep.Transform(IwAxis2Placement.Identity, dims);

                     fbxWriter.ExportMesh(polyBrep);
                  }
                  else
                  {
                     IwPolyBrep controlMesh = new IwPolyBrep(editObject.SubDExec.ControlMesh, false, false);
                     controlMesh.Transform(IwAxis2Placement.Identity, dims);

                     IwSSBrep subdBrep = IwSSExec.SubdivideControlMesh(editObject.SubdivisionLevel, editObject.SubDExec.SubdivisionSurfaceType, controlMesh, editObject.SubDExec.SymmetryPlane, false, null, null, null);

                     IwPolyBrep subdPolyBrep = IwSSBrep.CreatePolyBrepFrom(subdBrep, editObject.SubDExec.SubdivisionSurfaceType, controlMesh.GetTolerance(), false);

                     fbxWriter.ExportMesh(subdPolyBrep);

                     subdPolyBrep.Dispose();
                     subdBrep.Dispose();
                  }
               }
               catch(System.Exception)
               {
                  SubdivisionEditor.Addin.iSwApp.SendMsgToUser2(CommandStrings.File_Export_ErrFbx, (int)swMessageBoxIcon_e.swMbWarning, (int)swMessageBoxBtn_e.swMbOk);
               }
            }
         }
      }
   }

   /// <summary>
   /// Converts the SubD passed as the worker argument into breps, reporting progress through this
   /// window.
   /// </summary>
   public class ConvertToCADProgress : ProgressBar
   {
      /// <summary>
      /// Outputs filled by ConvertObjToBrep; the two arrays are meant to be read together by
      /// ConvertBrepToSWProgress.
      /// </summary>
      public IwTArray<IwBrep> ConvertedBreps;
      public IwTArray<int> BrepIDMap;

      public ConvertToCADProgress( SwAddin addin ) : base( addin ) { }

      public override void WorkerWork(object sender, DoWorkEventArgs e)
      {
         try {
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }
         this.Canceled  = false;
         this.Completed = false;
         // Cleared first so a failed or cancelled run leaves no results from an earlier run.
         this.BrepIDMap = null;
         this.ConvertedBreps = null;

         UpdateProgressText( CommandStrings.File_Initializing );

         if( ( this.fileName != null ) && ( this.fileName.Length > 0 ) )
         {
            // Unlike the loader, the last two characters are dropped whenever the name is
            // non-empty, with no check of what they are.
            this.fileName = this.fileName.Substring( 0, this.fileName.Length - 2 );
         }

         VPGASubDObject subD = (VPGASubDObject) e.Argument;

         try
         {
            // This window is passed in so the converter can report progress and check for
            // cancellation.
            SwAddin.SubDToSW.ConvertObjToBrep( this.fileName, subD, this, 
                                               out this.BrepIDMap, out this.ConvertedBreps );
         }
         catch (System.Exception)
         {
            // A cancellation throw, or any other failure, clears the breps already produced and
            // marks the run as cancelled.
            if( this.ConvertedBreps != null )
            {
               this.ConvertedBreps.Clear();
            }
            this.Canceled = true;
         }
      }
   }

   /// <summary>
   /// Loads converted breps into the host document while showing progress.
   /// </summary>
   public class ConvertBrepToSWProgress : ProgressBar
   {
      IwToSwConverter swConverter;
      public MacroFeatureData MacroFeatData { get; set; }
      public Boolean CenterAfterLoad { get; set; }
      public Boolean SuccessfulLoad { get; protected set; }

      public ConvertBrepToSWProgress( SwAddin addin, IwTArray<IwBrep> convertedBreps, IwTArray<int> brepIDMap ) : base( addin ) 
      {
         // The converter is built once from the outputs of ConvertToCADProgress and reused on
         // every run.
         this.swConverter = new IwToSwConverter( convertedBreps, brepIDMap );
         this.CenterAfterLoad = true;
      }

      public override void WorkerWork(object sender, DoWorkEventArgs e)
      {
         try {
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }

         this.Canceled = false;
         this.Completed = false;
         // Lets the first report of this run move the bar down from an earlier job's value.
         this.Reset = true;

         String name = "";
         if( this.fileName != null )
         {
            // Takes the text after the last backslash up to its first dot, so "dir\wing.v2.pmodel"
            // gives "wing"; with no fileName the name stays empty.
            String[] pathBits = this.fileName.Split( '\\' );
            String[] bits = pathBits[pathBits.Length - 1].Split( '.' );
            name = bits[0];
         }

         try
         {
            // If LoadBreps throws, SuccessfulLoad keeps its earlier value, false on a new
            // instance.
            this.SuccessfulLoad = this.swConverter.LoadBreps( this.SubD, name, this.CenterAfterLoad, this, this.MacroFeatData );
         }
         catch (System.Exception)
         {
         }

         return;
      }
   }

   /// <summary>
   /// Runs one interpolation command on the worker thread while showing progress.
   /// </summary>
   public class ExecuteInterpolateCommandWithProgressBar : ProgressBar
   {
      public Boolean CenterAfterLoad { get; set; }
      public Boolean SuccessfulLoad { get; protected set; }
      public String Command { get; protected set; }

      public ExecuteInterpolateCommandWithProgressBar( SwAddin addin, String command ) : base( addin )
      {
         this.CenterAfterLoad = true;
         this.Command = command;
      }

      public override void WorkerWork(object sender, DoWorkEventArgs e)
      {
         try
         {
            Thread.CurrentThread.CurrentUICulture = GlobalOptionsWindow.CurrentUICulture;
         }
         catch (System.Exception)
         {
         }

         UpdateProgressText( CommandStrings.Interpolation_Progress_Init );

         this.Canceled = false;
         this.Completed = false;
         // As in the brep loader, the first report may lower a bar left from an earlier job.
         this.Reset = true;

         String name = "";
         if( this.fileName != null )
         {
            String[] pathBits = this.fileName.Split( '\\' );
            String[] bits = pathBits[pathBits.Length - 1].Split( '.' );
            name = bits[0];
         }

         try
         {
            // Errors from the command are swallowed, so the window closes normally after a
            // failure.
            this.addIn.ExecuteInterpolation( this.Command );
         }
         catch (System.Exception)
         {
         }

         return;
      }
   }
}

namespace TeltaZo.IwGeometry {
   /// <summary>
   /// Adapts the geometry library's progress callbacks to this window and turns a cancel request
   /// into an exception.
   /// </summary>
   public class IwProgressTrackerBar : IwProgressTracker {
      private SolidWorksImporter.ProgressBar progress;

      /// <summary>
      /// The window's worker is handed to the base, and ProgressNotify reports through the
      /// inherited worker.
      /// </summary>
      public IwProgressTrackerBar( SolidWorksImporter.ProgressBar progress ) : base( progress.worker )
      {
         this.progress = progress;
      }

      /// <summary>
      /// Leaves progress unset, so the other members need an instance made with the first
      /// constructor.
      /// </summary>
      public IwProgressTrackerBar()
      {
      }

      /// <summary>
      /// Arms the one-shot flag that lets the next percentage move the bar backwards.
      /// </summary>
      public void Reset()
      {
         this.progress.Reset = true;
      }

      public override void SetMarquee( bool enableMarquee )
      {
         this.progress.SetMarquee( enableMarquee );
      }

      /// <summary>
      /// Called by library code during long operations, on the worker thread.
      /// </summary>
      public override void ProgressNotify( String outerTaskName, String taskName, double taskPercentDone, double overallPercentDone )
      {
         // Checked at each report, so cancellation takes effect only when the running operation
         // next reports.
         if( !this.progress.Canceled && !this.progress.worker.CancellationPending )
         {
            Console.WriteLine( "{0:F2} % - {1:F2} %  of {2} ", overallPercentDone, taskPercentDone, taskName );
            if( worker != null )
            {
               // Percentages are truncated, so 42.9 overall reports 42 and the bar moves in whole
               // steps only.
               worker.ReportProgress( (int)overallPercentDone, ( (int)taskPercentDone ).ToString() + "% of " + taskName );
            }
         }
         else
         {
            // Throwing unwinds the running library call; WorkerWork catches it, and
            // ConvertToCADProgress then marks itself cancelled.
            throw new IwCanceledImportException();
         }
      }
   }
}
