/*
 * Shows a fixed-size, topmost tool window near the mouse cursor with a grid of icon buttons, each
 * tied to a ribbon command through its label. A ButtonPlacer fills slots left to right and wraps
 * to new rows. Radio-style buttons go into a RadioPanel that has its own placer, while the form's
 * placer still moves on past them. Clicking a button hides the menu and runs its command through
 * UICallback. Two forms can be linked as parent and child through Toolbar, and showing, hiding and
 * closing carry across that link.
 */
using System;
	
using System.Drawing;
using System.Windows.Forms;

using System.Windows.Media;
using System.Windows.Media.Imaging;

using TeltaZo.SubdivisionLibrary.GlobalFramework;
using TeltaZo.SubdivisionLibrary.Editor;
using ActiproSoftware.Windows.Controls.Ribbon;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;
using ActiproSoftware.Windows.Controls.Ribbon.Input;


namespace SolidWorksImporter
{
    public class ContextMenuForm : System.Windows.Forms.Form
    {
        #region Helper Classes
        /// <summary>
        /// Holds one radio group's buttons; its own Placer positions them relative to the panel,
        /// separately from the form's placer.
        /// </summary>
        public class RadioPanel : System.Windows.Forms.Panel
        {
            public ButtonPlacer Placer { get; private set; }

            public RadioPanel(ContextMenuForm form)
            {
                Placer = new ButtonPlacer(form);
            }
            
        }

        /// <summary>
        /// This class automatically places a button at its designated
        /// spot and re-adjust its location for the next button that 
        /// would be added
        /// </summary>
        public class ButtonPlacer
        {
            /// <summary>
            /// next valid X value for appending another button
            /// </summary>
            public int NextValidX
            {
                get;
                private set;
            }

            public int NextValidY
            {
                get;
                private set;
            }

            /// <summary>
            /// Zero-based row of the next free slot; it grows each time UpdatePlacement wraps.
            /// </summary>
            int m_row;
            ContextMenuForm m_form;

            /// <summary>
            /// Starts one spacing in from the top-left, so the first button lands at (2, 2) with
            /// the default spacing.
            /// </summary>
            public ButtonPlacer(ContextMenuForm form)
            {
                m_form = form;
                NextValidX = m_form.m_iconSpacing;
                NextValidY = m_form.m_iconSpacing;
            }

            /// <summary>
            /// Moves to the next slot, wrapping by the form's width. Example: small icons and 7
            /// columns give Width 228 and a limit of 194; X goes 2, 34, ..., 194, and the next call
            /// wraps to X 2 and Y 34 (row 1), so 7 fit per row.
            /// </summary>
            public void UpdatePlacement()
            {
                if (NextValidX >= m_form.Width - m_form.m_iconSize - 2 * m_form.m_iconSpacing)
                {
                    // Setting X to minus the icon size makes the addition below land it back at
                    // one spacing from the left edge.
                    NextValidX = -m_form.m_iconSize;
                    ++m_row;
                }
                NextValidX += m_form.m_iconSize + m_form.m_iconSpacing;
                NextValidY = m_row * (m_form.m_iconSize + m_form.m_iconSpacing) + m_form.m_iconSpacing;
            }
        }
        #endregion

        /// <summary>
        /// Used to marshal Close and Hide onto the form's UI thread through Invoke.
        /// </summary>
        private delegate void CloseMenu();
        private delegate void HideMenu();

        int m_iconSize;
        int m_numIconsPerRow = 7;
        int m_numIconsPerColumn = 2;
        int m_iconSpacing = 2;

        ButtonPlacer placer;
        /// <summary>
        /// Starts true, so HideForm does nothing until ShowForm has run. It is set before parent or
        /// child are hidden, which ends the back-and-forth calls between linked forms.
        /// </summary>
        bool m_hidden = true;

        RadioPanel m_currentRadioGroup;

        ContextMenuForm m_parent;
        ContextMenuForm m_child;

        /// <summary>
        /// Setting a toolbar also makes this form its parent; setting null clears only this side of
        /// the link.
        /// </summary>
        public ContextMenuForm Toolbar
        {
            set
            {
                m_child = value;

                if (m_child != null)
                {
                    m_child.m_parent = this;
                }
            }
            get
            {
                return m_child;
            }
        }

        /// <summary>
        /// Small variant gives 30-pixel icons, any other gives 38. Example: Small, 2 rows, 7
        /// columns gives 228 by 68 pixels.
        /// </summary>
        public ContextMenuForm(VariantSize size, int rows, int columns)
        {
            m_numIconsPerRow = columns;
            m_numIconsPerColumn = rows;

            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            BackColor = System.Drawing.Color.FromArgb(255, 241, 241, 246);
            placer = new ButtonPlacer(this);

            if (size == ActiproSoftware.Windows.Controls.Ribbon.Controls.VariantSize.Small)
                m_iconSize = 30;
            else
                m_iconSize = 38;

            int formWidth = m_numIconsPerRow * (m_iconSpacing + m_iconSize) + m_iconSpacing * 2;
            int formHeight = m_numIconsPerColumn * (m_iconSpacing + m_iconSize) + m_iconSpacing * 2;

            Width = formWidth;
            Height = formHeight;

            TopMost = true;

            // Manual start position lets the Location set in ShowForm take effect.
            StartPosition = FormStartPosition.Manual;
        }


        /// <summary>
        /// Adds a button to the end of the current form
        /// </summary>
        /// <param name="command">Corresponding RibbonCommand</param>
        public void AddButton(RibbonCommand command, string toolTip = "", System.Windows.Media.ImageSource icon = null)
        {
            // Plain buttons go straight into the form's own grid at the form placer's next slot.
            InitButton(new System.Windows.Forms.Button(), command, toolTip, icon);
        }


        /// <summary>
        /// Closes this form, then its direct parent and child, each through Invoke when called from
        /// another thread; it goes only one link away, not along a longer chain.
        /// </summary>
        public void CloseForm()
        {
            if (this.InvokeRequired)
            {
                CloseMenu delg = new CloseMenu(this.Close);
                this.Invoke(delg);
            }
            else
            {
                this.Close();
            }

            if (m_parent != null)
            {
                if (m_parent.InvokeRequired)
                {
                    CloseMenu delg = new CloseMenu(m_parent.Close);
                    this.Invoke(delg);
                }
                else
                {
                    m_parent.Close();
                }
            }

            if (m_child != null)
            {
                if (m_child.InvokeRequired)
                {
                    CloseMenu delg = new CloseMenu(m_child.Close);
                    this.Invoke(delg);
                }
                else
                {
                    m_child.Close();
                }
            }
        }
        /// <summary>
        /// Hides this form and then asks the parent and child to hide too. Each marks itself hidden
        /// first, so when the call comes back it returns at once.
        /// </summary>
        public void HideForm()
        {
            if (!m_hidden)
            {
                m_hidden = true;
                if (this.InvokeRequired)
                {
                    HideMenu delg = new HideMenu(this.Hide);
                    this.Invoke(delg);
                }
                else
                {
                    this.Hide();
                }

                if (m_parent != null)
                {
                    if (m_parent.InvokeRequired)
                    {
                        HideMenu delg = new HideMenu(m_parent.HideForm);
                        this.Invoke(delg);
                    }
                    else
                    {
                        m_parent.HideForm();
                    }
                }

                if (m_child != null)
                {
                    if (m_child.InvokeRequired)
                    {
                        HideMenu delg = new HideMenu(m_child.HideForm);
                        this.Invoke(delg);
                    }
                    else
                    {
                        m_child.HideForm();
                    }
                }
            }
        }
        /// <summary>
        /// Places the form at the cursor plus the given offsets, keeps it inside the right edge of
        /// the monitor that shows the SolidWorks frame, then shows its child below it.
        /// </summary>
        public void ShowForm(int xOffset, int yOffset)
        {
            SwUICallback.POINT MPos;
            SwUICallback.GetCursorPos(out MPos);

            int x = MPos.X + xOffset;
            int y = MPos.Y + yOffset;


            SolidWorks.Interop.sldworks.ModelDoc2 swModDoc = SubdivisionEditor.Addin.ActiveModDoc;
            
            if(swModDoc != null)
            {
                // The screen check runs only while a model document is active; otherwise the
                // position is left unclamped.
                SolidWorks.Interop.sldworks.Frame swFram = (SolidWorks.Interop.sldworks.Frame)SubdivisionEditor.Addin.SwApp.Frame(); 

                if (swFram != null)
                {
                    IntPtr lHandle = (IntPtr)swFram.GetHWndx64();
                    Screen currentScreen = Screen.FromHandle(lHandle);

                    int screenEndX = currentScreen.Bounds.Right;
                    if (x + Width > screenEndX)
                    {
                        x = screenEndX - Width; // Move form so it fits on current screen
                    }

                }
            }

            // A top form with a child moves above the cursor. Example: Height 68 and icon 30 place
            // it 83 pixels up, and the child then gets offset -83 + 83 = 0, so the child sits at
            // the cursor.
            if (m_parent == null && m_child != null)
            {
                y -= Height + m_iconSize / 2;
                yOffset -= Height + m_iconSize / 2;
            }

            this.Location = new System.Drawing.Point(x, y);
            base.Show();
            this.BringToFront();
            m_hidden = false;

            if (m_child != null)
            {
                m_child.ShowForm(0, yOffset + Height + m_iconSize / 2); 
                m_child.BringToFront();
            }
        }

        /// <summary>
        /// Setup shared by plain and radio buttons. The command label is the key for running the
        /// command, for its tooltip and enabled state, and for the button Name that UpdateControls
        /// reads later.
        /// </summary>
        void InitButton(System.Windows.Forms.ButtonBase button, RibbonCommand command, string toolTip = "", System.Windows.Media.ImageSource iconSource = null)
        {
            // Hides the linked menus before the command runs, then redraws the editor.
            button.Click += (sender, e) =>
            {
                HideForm();
                UICallback.ExecuteUICommand(command.Label);
                UICallback.ConnectDuplicateUI(command.Label);
                SubdivisionEditor.Addin.SubDEditor.Redraw();
            };


            // Get local copies of command properties since we are assigning
            // additional Click event-handlers
            ImageSource iconSrc = iconSource == null ? command.ImageSourceSmall : iconSource;

            // Only BitmapImage sources are converted; other image types, or a failed conversion,
            // leave the button with no image.
            BitmapImage bmpImage = iconSrc as BitmapImage;
            if (bmpImage != null)
            {
                try // Avoids weird bitmap collisions
                {
                    button.Image = (System.Drawing.Image)SolidWorksImporter.SwUtilities.ToWinFormsBitmapFromBitmapSource(bmpImage);
                }
                catch (Exception)
                {
                    // Do nothing..
                }
            }

            button.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
            button.Name = command.Label;

            IwToolTip newToolTip = new IwToolTip();

            // An empty tooltip means the command's own tooltip text is looked up instead.
            if (toolTip == "")
            {
                newToolTip.SetToolTip(button, UICallback.GetCommandTooltip(command.Label));
            }
            else
            {
                newToolTip.SetToolTip(button, toolTip);
            }

            button.UseVisualStyleBackColor = true;
            button.Width = button.Height = m_iconSize;
            button.FlatStyle = FlatStyle.Flat;
            button.FlatAppearance.BorderSize = 0;
            // Alpha 0 makes the idle border invisible.
            button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            // On hover a 1-pixel black border appears and the form takes focus; MouseLeave brings
            // back the hidden border.
            button.MouseEnter += (sender, e) =>
            {
                button.FlatAppearance.BorderSize = 1;
                button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
                this.Focus();
            };
            button.MouseLeave += (sender, e) =>
            {
                button.FlatAppearance.BorderSize = 0;
                button.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            };
            button.Padding = new System.Windows.Forms.Padding(0);
            button.UseVisualStyleBackColor = false;
            button.TabStop = false;

            // Disable this button if its corresponding command is not enabled
            button.Enabled = UICallback.CanExecuteUICommand(command.Label);

            // Place the Button accordingly
            if (button is System.Windows.Forms.RadioButton)
            {
                // Needs AddRadioGroup to have run first. One spacing is taken off because the
                // panel itself already sits at a slot offset by the spacing.
                button.Location = new System.Drawing.Point(m_currentRadioGroup.Placer.NextValidX - m_iconSpacing, m_currentRadioGroup.Placer.NextValidY - m_iconSpacing);
                m_currentRadioGroup.Placer.UpdatePlacement();
                // The panel starts at width 0 and widens by one slot for each radio button.
                m_currentRadioGroup.Width += (m_iconSpacing + m_iconSize);
                m_currentRadioGroup.Controls.Add(button);
            }
            else
            {
                button.Location = new System.Drawing.Point(placer.NextValidX, placer.NextValidY);
                this.Controls.Add(button);
            }
            // The form's placer moves on for radio buttons too, so anything added later goes after
            // the group.
            placer.UpdatePlacement();
        }

        /// <summary>
        /// Starts a new group at the form's next slot. Radio buttons added after it join this group
        /// until another group is started, and WinForms makes buttons in the same panel exclusive.
        /// </summary>
        public void AddRadioGroup()
        {
            // Allocate new panel to hold the group
            m_currentRadioGroup = new RadioPanel(this);

            // Figure out where to add group panel in parent container
            m_currentRadioGroup.Location = new System.Drawing.Point(placer.NextValidX, placer.NextValidY);
            m_currentRadioGroup.Width = 0;
            // One row high. Example: 68 / 2 - 2 gives 32.
            m_currentRadioGroup.Height = this.Height / m_numIconsPerColumn - m_iconSpacing;

            // Don't forget to add this code to the parent container
            this.Controls.Add(m_currentRadioGroup);
        }

        /// <summary>
        /// Button appearance makes the radio button look like a toggle icon; its tooltip always
        /// comes from the command.
        /// </summary>
        public void AddRadioButton(RibbonCommand command, bool isChecked = false)
        {
            System.Windows.Forms.RadioButton radioButton = new System.Windows.Forms.RadioButton();
            radioButton.Appearance = System.Windows.Forms.Appearance.Button;
            radioButton.FlatAppearance.CheckedBackColor = System.Drawing.Color.FromArgb(255, 211, 211 ,216); // Slightly unique color to mark which option is selected
            if (isChecked)
                radioButton.Checked = isChecked;   

            // Initialize it as a normal button with some radio button options
            InitButton(radioButton, command);
        }

        /// <summary>
        /// Asks again whether each command can run, using the button Names, including buttons one
        /// level down inside radio panels.
        /// </summary>
        public void UpdateControls()
        {
            for (int i = 0; i < this.Controls.Count; ++i)
            {
                System.Windows.Forms.Control child = this.Controls[i];

                if (child is System.Windows.Forms.ButtonBase)
                {
                    child.Enabled = UICallback.CanExecuteUICommand(child.Name);
                }
                else if (child is RadioPanel)
                {
                    foreach (System.Windows.Forms.Control radio in child.Controls)
                    {
                        if (radio is System.Windows.Forms.ButtonBase)
                            radio.Enabled = UICallback.CanExecuteUICommand(radio.Name);
                    }
                }
            }
        }
    }
}
