// Stand-in for the vendor framework's command stack: keeps the commands run on an executive for undo and redo.
namespace TeltaZo.Platform
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// The commands run on an executive, oldest first. The current command is the last one applied;
    /// the commands after it are the ones Redo applies again.
    /// </summary>
    [Serializable]
    public class CommandStack
    {
        /// <summary>
        /// What changed on the stack.
        /// </summary>
        public enum StackChangeType
        {
            Undo,
            Redo,
            Cleared,
            Trimmed
        }

        private readonly LinkedList<AbstractCommand> m_commands = new LinkedList<AbstractCommand>();
        private LinkedListNode<AbstractCommand> m_current;

        /// <summary>
        /// Raised after every change of the stack.
        /// </summary>
        [field: NonSerialized]
        public event Action<StackChangeType> ListChanged;

        /// <summary>
        /// All commands on the stack, oldest first (also those undone).
        /// </summary>
        public LinkedList<AbstractCommand> Commands
        {
            get { return m_commands; }
        }

        /// <summary>
        /// The node of the last applied command; null when nothing is applied.
        /// </summary>
        public LinkedListNode<AbstractCommand> CurrentCommandNode
        {
            get { return m_current; }
        }

        /// <summary>
        /// The last applied command; null when nothing is applied.
        /// </summary>
        public AbstractCommand CurrentCommand
        {
            get { return m_current == null ? null : m_current.Value; }
        }

        /// <summary>
        /// The newest command on the stack, applied or not.
        /// </summary>
        public AbstractCommand LastCommand
        {
            get { return m_commands.Last == null ? null : m_commands.Last.Value; }
        }

        public bool CanUndo
        {
            get { return m_current != null; }
        }

        public bool CanRedo
        {
            get { return m_current == null ? m_commands.First != null : m_current.Next != null; }
        }

        /// <summary>
        /// Puts an applied command on the stack after the current one; the commands that could have been
        /// redone are dropped. The stack's shape changed: Trimmed is raised.
        /// </summary>
        public void Push(AbstractCommand command)
        {
            DropRedoCommands();
            m_current = m_commands.AddLast(command);
            Raise(StackChangeType.Trimmed);
        }

        /// <summary>
        /// Takes back the current command. Returns false when nothing is applied.
        /// </summary>
        public bool Undo()
        {
            if (m_current == null)
            {
                return false;
            }
            m_current.Value.Unexecute();
            m_current = m_current.Previous;
            Raise(StackChangeType.Undo);
            return true;
        }

        /// <summary>
        /// Applies again the command after the current one. Returns false when there is none.
        /// </summary>
        public bool Redo()
        {
            LinkedListNode<AbstractCommand> next = m_current == null ? m_commands.First : m_current.Next;
            if (next == null)
            {
                return false;
            }
            next.Value.Execute();
            m_current = next;
            Raise(StackChangeType.Redo);
            return true;
        }

        /// <summary>
        /// Drops the commands after the current one.
        /// </summary>
        public void RemoveAllRedoCommands()
        {
            if (DropRedoCommands())
            {
                Raise(StackChangeType.Trimmed);
            }
        }

        /// <summary>
        /// Drops every command.
        /// </summary>
        public void Clear()
        {
            m_commands.Clear();
            m_current = null;
            Raise(StackChangeType.Cleared);
        }

        private bool DropRedoCommands()
        {
            bool dropped = false;
            LinkedListNode<AbstractCommand> first = m_current == null ? m_commands.First : m_current.Next;
            while (first != null)
            {
                LinkedListNode<AbstractCommand> next = first.Next;
                m_commands.Remove(first);
                first = next;
                dropped = true;
            }
            return dropped;
        }

        private void Raise(StackChangeType change)
        {
            // What can run (Undo, Redo, ...) changes with the stack.
            AbstractExecutive.IconsNeedUpdate = true;
            Action<StackChangeType> handler = ListChanged;
            if (handler != null)
            {
                handler(change);
            }
        }
    }
}
