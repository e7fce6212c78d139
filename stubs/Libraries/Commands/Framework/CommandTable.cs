// Stand-in for the vendor framework's command table: the UI commands by label, whether each can run now, and
// running one (tools push their mode and send their command; other modelling
// commands go on the command stack; Undo and Redo walk the stack).
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using TeltaZo.Power.Platform.Resources.Strings;
    using TeltaZo.SubdivisionLibrary;
    using TeltaZo.SubdivisionLibrary.Resources.Strings;

    /// <summary>
    /// The framework's table of UI commands. The labels are the command names of <see cref="CommandLabels"/>.
    /// </summary>
    internal static class CommandTable
    {
        private const string UndoLabel = "Undo";
        private const string RedoLabel = "Redo";
        private const string CollapseLabel = "CollapseCommandStack";

        private static HashSet<string> s_labels;

        /// <summary>
        /// The tools: the command each label starts. The tool's mode is pushed on the edited object and the
        /// command is sent; the tool's panel then edits the command's parameters.
        /// </summary>
        private static readonly Dictionary<string, Func<AbstractExecutive, AbstractCommand>> s_tools =
            new Dictionary<string, Func<AbstractExecutive, AbstractCommand>>
            {
                { "Bevel", e => new FaceBevelCmd(e) },
                { "Bridge", e => new TopoBridgeCmd(e) },
                { "FaceHinge", e => new FaceHingeCmd(e) },
                { "Extrude", e => new FaceBevelCmd(e) },
                { "Inset", e => new FaceBevelCmd(e) },
                { "Twist", e => new BendSelectedCmd(e) },
                { "InsertLoops", e => new InsertLoopsCmd(e) },
                { "InsertEdges", e => new CreatePolyEdgeCmd(e) },
                { "Bend", e => new BendSelectedCmd(e) },
                { "SetLength", e => new TopoSetLengthDistCmd(e) },
                { "SetAngle", e => new TopoSetAngleAlignCmd(e) },
                { "Extend", e => new TopoExtendCmd(e) },
                { "Thicken", e => new FaceThickenCmd(e) },
                { "OverrideTangency", e => new OverrideTangencyCmd(e) },
                { "SubDSmooth", e => new FaceSmoothCmd(e) },
            };

        /// <summary>
        /// The commands that change only what is shown or how picking works: they are not put on the stack.
        /// </summary>
        private static readonly HashSet<string> s_viewOnly = new HashSet<string>
        {
            "DisplayControlMesh", "DisplaySubDMesh", "DisplaySubDCage",
            "ShaderDisplayZebra", "ShaderDisplayCurvature", "ShaderDisplayDistance", "ShaderDisplayDefault",
            "ToggleBrepConstraintVisibility", "ClosestSnap", "NormalSnap",
            "SelectAny", "VertexSelection", "EdgeSelection", "FaceSelection", "FaceClusterSelection",
            "LevelOfDetailOne", "LevelOfDetailTwo", "LevelOfDetailThree", "LevelOfDetailFour", "LevelOfDetailOff",
            "CommandStackPlayer",
        };

        /// <summary>
        /// The commands that choose what a pick selects.
        /// </summary>
        private static readonly Dictionary<string, SubObjectType> s_selectionTypes = new Dictionary<string, SubObjectType>
        {
            { "SelectAny", SubObjectType.kAny },
            { "VertexSelection", SubObjectType.kVertex },
            { "EdgeSelection", SubObjectType.kEdge },
            { "FaceSelection", SubObjectType.kFace },
        };

        /// <summary>
        /// The shader commands and the analysis shader each draws the SubD with.
        /// </summary>
        private static readonly Dictionary<string, ShaderDisplayStyle> s_shaderStyles = new Dictionary<string, ShaderDisplayStyle>
        {
            { "ShaderDisplayZebra", ShaderDisplayStyle.Zebra },
            { "ShaderDisplayCurvature", ShaderDisplayStyle.Curvature },
            { "ShaderDisplayDistance", ShaderDisplayStyle.DistanceBetweenMeshes },
            { "ShaderDisplayDefault", ShaderDisplayStyle.Default },
        };

        /// <summary>
        /// The display commands and the display mode each sets on the SubD.
        /// </summary>
        private static readonly Dictionary<string, DisplayMode> s_displayModes = new Dictionary<string, DisplayMode>
        {
            { "DisplayControlMesh", DisplayMode.Control },
            { "DisplaySubDMesh", DisplayMode.V9SubD },
            { "DisplaySubDCage", DisplayMode.V9SubDCage },
        };

        /// <summary>
        /// The level of detail commands and the level each edits (0: none).
        /// </summary>
        private static readonly Dictionary<string, int> s_levelsOfDetail = new Dictionary<string, int>
        {
            { "LevelOfDetailOne", 1 },
            { "LevelOfDetailTwo", 2 },
            { "LevelOfDetailThree", 3 },
            { "LevelOfDetailFour", 4 },
            { "LevelOfDetailOff", 0 },
        };

        /// <summary>
        /// Every label of the table: the command names, and the stack player.
        /// </summary>
        private static HashSet<string> Labels
        {
            get
            {
                if (s_labels == null)
                {
                    HashSet<string> labels = new HashSet<string>();
                    foreach (PropertyInfo property in typeof(CommandLabels).GetProperties(BindingFlags.Public | BindingFlags.Static))
                    {
                        if (property.PropertyType == typeof(string))
                        {
                            labels.Add((string)property.GetValue(null, null));
                        }
                    }
                    labels.Add(UndoLabel);
                    labels.Add(RedoLabel);
                    labels.Add("CommandStackPlayer");
                    s_labels = labels;
                }
                return s_labels;
            }
        }

        /// <summary>
        /// The object being edited; null when none is.
        /// </summary>
        private static AbstractGeomObject EditObject
        {
            get { return Global.GetEditObject() as AbstractGeomObject; }
        }

        private static CommandStack StackOf(AbstractGeomObject editObject)
        {
            if (editObject == null || editObject.AbsExecutive == null)
            {
                return null;
            }
            return editObject.AbsExecutive.CommandStack;
        }

        /// <summary>
        /// Whether the command can run now: it is in the table and there is an object to run it on; Undo and
        /// Redo need a command to take back or apply again.
        /// </summary>
        public static bool CanExecute(string label)
        {
            if (label == null || !Labels.Contains(label))
            {
                return false;
            }
            AbstractGeomObject editObject = EditObject;
            if (editObject == null)
            {
                return false;
            }
            CommandStack stack = StackOf(editObject);
            if (label == UndoLabel)
            {
                return stack != null && stack.CanUndo;
            }
            if (label == RedoLabel)
            {
                return stack != null && stack.CanRedo;
            }
            if (label == CollapseLabel)
            {
                return stack != null && stack.Commands.Count > 0;
            }
            return true;
        }

        /// <summary>
        /// Runs the command. Returns false when it cannot run now.
        /// </summary>
        public static bool Execute(string label)
        {
            if (!CanExecute(label))
            {
                return false;
            }
            AbstractGeomObject editObject = EditObject;
            AbstractExecutive executive = editObject.AbsExecutive;
            CommandStack stack = StackOf(editObject);

            if (label == UndoLabel)
            {
                LeaveTool(editObject);
                return stack.Undo();
            }
            if (label == RedoLabel)
            {
                LeaveTool(editObject);
                return stack.Redo();
            }
            if (label == CollapseLabel)
            {
                stack.Clear();
                return true;
            }

            Func<AbstractExecutive, AbstractCommand> makeTool;
            if (s_tools.TryGetValue(label, out makeTool))
            {
                LeaveTool(editObject);
                AbstractCommand command = makeTool(executive);
                CommandModeManager manager = editObject.CommandModeManager;
                if (manager != null && manager.PushCommandMode(command) && manager.CurrentCommandMode.Command == command)
                {
                    // Sent through its mode, which counts it (cancelling the tool undoes what it sent).
                    manager.CurrentCommandMode.SendCommand(command);
                }
                else
                {
                    command.Send();
                }
                return true;
            }

            if (label == "Mirror")
            {
                LeaveTool(editObject);
                if (editObject.CommandModeManager != null)
                {
                    editObject.CommandModeManager.PushCommandMode<VPGASymmetryCmdMode>();
                }
            }
            else if (label == "DrawEdges")
            {
                LeaveTool(editObject);
                if (editObject.CommandModeManager != null)
                {
                    editObject.CommandModeManager.PushCommandMode<VPGADrawPolyEdgesCmdMode>().SendCurrentCommand();
                }
                return true;
            }
            else if (s_levelsOfDetail.ContainsKey(label))
            {
                // A level is edited in the level of detail mode; "off" leaves it.
                LeaveTool(editObject);
                int level = s_levelsOfDetail[label];
                if (level > 0 && editObject.CommandModeManager != null)
                {
                    editObject.CommandModeManager.PushCommandMode<VPGALevelOfDetailCmdMode>();
                }
                VPGALevelOfDetailCmdMode.EditingLevel = level;
            }
            else if (s_shaderStyles.ContainsKey(label))
            {
                VPGASubDObject subD = editObject as VPGASubDObject;
                if (subD != null)
                {
                    subD.ShaderDisplayStyle = s_shaderStyles[label];
                }
            }
            else if (s_displayModes.ContainsKey(label))
            {
                VPGASubDObject subD = editObject as VPGASubDObject;
                if (subD != null)
                {
                    subD.DisplayMode = s_displayModes[label];
                }
            }
            else if (s_selectionTypes.ContainsKey(label))
            {
                SelectionCommandMode selection = SelectionModeOf(editObject);
                if (selection != null)
                {
                    selection.SubObjectSelectionModeType = s_selectionTypes[label];
                }
            }

            if (!s_viewOnly.Contains(label))
            {
                // The mirror command goes by its display name (the command stack player looks for it).
                string name = label == "Mirror" ? CommandStrings.UISubDMod_Lbl_Mirror : label;
                new UICommand(executive, name).Send();
            }
            return true;
        }

        /// <summary>
        /// Leaves the tool that is active on the object, down to its base (selection) mode.
        /// </summary>
        private static void LeaveTool(AbstractGeomObject editObject)
        {
            CommandModeManager manager = editObject.CommandModeManager;
            while (manager != null && manager.CommandModeStack.Count > 1)
            {
                manager.PopCommandMode();
            }
        }

        private static SelectionCommandMode SelectionModeOf(AbstractGeomObject editObject)
        {
            CommandModeManager manager = editObject.CommandModeManager;
            if (manager == null)
            {
                return null;
            }
            foreach (AbstractCommandMode mode in manager.CommandModeStack)
            {
                SelectionCommandMode selection = mode as SelectionCommandMode;
                if (selection != null)
                {
                    return selection;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// A modelling command run by its label. The modelling is the vendor engine's and is not rebuilt: the
    /// command keeps its label and stands on the command stack for undo and redo.
    /// </summary>
    [Serializable]
    internal class UICommand : AbstractCommand
    {
        public UICommand(AbstractExecutive executive, string label)
            : base(executive, label)
        {
        }
    }
}
