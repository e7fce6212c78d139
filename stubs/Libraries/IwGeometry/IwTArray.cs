// Stand-in for the vendor's array containers (IwTArray, IwTGroups): real growable arrays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace TeltaZo.IwGeometry
{
    /// <summary>A growable array with the vendor's method names.</summary>
    [Serializable]
    public class IwTArray<T> : IEnumerable<T>, IDisposable
    {
        private readonly List<T> m_items;

        public IwTArray()
        {
            m_items = new List<T>();
        }

        public IwTArray(IwTArray<T> other)
        {
            m_items = other == null ? new List<T>() : new List<T>(other.m_items);
        }

        public T this[int index]
        {
            get { return m_items[index]; }
            set { m_items[index] = value; }
        }

        public int Size
        {
            get { return m_items.Count; }
        }

        public int GetSize()
        {
            return m_items.Count;
        }

        public void Add(T item)
        {
            m_items.Add(item);
        }

        /// <summary>Adds the item unless it is there already.</summary>
        public void AddUnique(T item)
        {
            if (!m_items.Contains(item))
                m_items.Add(item);
        }

        public void Append(IwTArray<T> other)
        {
            if (other != null)
                m_items.AddRange(other.m_items);
        }

        public void Clear()
        {
            m_items.Clear();
        }

        public void ReSet()
        {
            m_items.Clear();
        }

        public bool Contains(T item)
        {
            return m_items.Contains(item);
        }

        public bool DoesContainElement(T item)
        {
            return m_items.Contains(item);
        }

        /// <summary>Finds the item: true and its index, or false and the size (where Add puts it).</summary>
        public bool FindElement(T item, out int index)
        {
            index = m_items.IndexOf(item);
            if (index >= 0)
                return true;
            index = m_items.Count;
            return false;
        }

        public T[] GetDataArray()
        {
            return m_items.ToArray();
        }

        public T GetFirst()
        {
            return m_items[0];
        }

        public T GetLast()
        {
            return m_items[m_items.Count - 1];
        }

        public void RemoveAt(int index)
        {
            m_items.RemoveAt(index);
        }

        /// <summary>Removes the first occurrence of the item.</summary>
        public void RemoveElement(T item)
        {
            m_items.Remove(item);
        }

        public void RemoveFirst()
        {
            if (m_items.Count > 0)
                m_items.RemoveAt(0);
        }

        public void RemoveLast()
        {
            if (m_items.Count > 0)
                m_items.RemoveAt(m_items.Count - 1);
        }

        public void ReverseArray()
        {
            m_items.Reverse();
        }

        /// <summary>Rotates the array so that the item at the index given comes first.</summary>
        public void RotateArray(int newFirst)
        {
            int n = m_items.Count;
            if (n == 0)
                return;
            newFirst = ((newFirst % n) + n) % n;
            List<T> rotated = new List<T>(n);
            for (int i = 0; i < n; i++)
                rotated.Add(m_items[(i + newFirst) % n]);
            m_items.Clear();
            m_items.AddRange(rotated);
        }

        /// <summary>Sets the size: cuts the end off, or pads with default values.</summary>
        public void SetSizeExact(int size)
        {
            if (size < m_items.Count)
                m_items.RemoveRange(size, m_items.Count - size);
            while (m_items.Count < size)
                m_items.Add(default(T));
        }

        public void Dispose()
        {
            m_items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_items.GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(", ", m_items);
        }
    }

    /// <summary>Groups of items (a list of arrays).</summary>
    [Serializable]
    public class IwTGroups<T> : IDisposable
    {
        private readonly List<IwTArray<T>> m_groups = new List<IwTArray<T>>();

        public void Dispose()
        {
            m_groups.Clear();
        }
    }
}
