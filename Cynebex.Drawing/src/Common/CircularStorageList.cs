/*
 * Presents ring-stored objects as a list: each added item is serialized into a lazily created 10
 * MiB CircularStorage, and the list itself holds only the items' hash codes in order. _hashList
 * gives order and Count, _hash2Position turns a hash into the stored logical position, and the
 * indexer reads the object back from storage, so each get returns a newly deserialized copy. After
 * every Add, hashes whose stored position has fallen behind the ring's MinPosition are dropped
 * from the order list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 基于环形存储的列表
    /// </summary>
    /// <typeparam name="T"></typeparam>
	public class CircularStorageList<T> : IList<T> where T : class
	{

        private readonly List<int> _hashList = new List<int>();
        /// <summary>
        /// Keyed by hash code, so a later item with the same hash replaces the stored position of
        /// the earlier one.
        /// </summary>
        private readonly Dictionary<int, long> _hash2Position = new Dictionary<int, long>(); 
        private const int STORAGE_SIZE = 1024*1024*10;
        private CircularStorage<T> m_circularStorage;

        private CircularStorage<T> _circularStorage
        {
            get
            {
                if (m_circularStorage == null)
                    m_circularStorage = new CircularStorage<T>(STORAGE_SIZE);
                return m_circularStorage;
            }
        }


		public T this[int index]
		{
			get
			{
			    int hash = _hashList[index];
			    long position = _hash2Position[hash];
                // Null when the entry's bytes have been overwritten by newer writes.
                return _circularStorage.Read(position);
			}
			set { throw new NotImplementedException(); }
		}

		public int Count
		{
			get { return _hashList.Count; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public void Add(T item)
		{
		    if (item == null)
		    {
		        throw new NotImplementedException();
		    }
            
            int hash = item.GetHashCode();
            long pos = this._circularStorage.Write(item);
            _hashList.Add(hash);
            _hash2Position[hash] = pos;

            long minPosition = _circularStorage.MinPosition;
		    // Count can shrink here: with MinPosition 15, an entry written at position 12 leaves
		    // the order list.
		    foreach (int key in _hash2Position.Keys)
		    {
		        long position = _hash2Position[key];
		        if (position < minPosition)
		        {
                    _hashList.Remove(key);
		        }
		    }
		}


        public void Clear()
        {
            // Only the order list is emptied; stored positions and ring bytes stay.
            _hashList.Clear();
        }

		public bool Contains(T item)
		{
			if (item == null)
			{
				throw new NotImplementedException();
			}

            int hashcode = item.GetHashCode();
            return _hashList.Contains(hashcode);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			throw new NotImplementedException();
		}
		
		public IEnumerator<T> GetEnumerator()
		{
		    throw new NotImplementedException();
		}

        public int IndexOf(T item)
        {
            throw new NotImplementedException();
        }

        public void Insert(int index, T item)
        {
            throw new NotImplementedException();
        }


        public bool Remove(T item)
        {
            if (item == null)
            {
                throw new NotImplementedException();
            }
            int hash = item.GetHashCode();
            return _hashList.Remove(hash);
        }

        public void RemoveAt(int index)
        {
            _hashList.RemoveAt(index);
        }


		IEnumerator IEnumerable.GetEnumerator()
		{
			throw new NotImplementedException();
		}
	}
}
