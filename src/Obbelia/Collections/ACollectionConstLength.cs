using System;

namespace Obbelia.Collections
{
	/// <summary>
	/// Pool of elements kept in the order getNew handed them out. Removed elements stay in the
	/// array and getNew hands them out again, so a warmed-up pool allocates nothing. The length is
	/// the starting capacity: no caller checks getNew for null, so a full pool doubles instead.
	/// </summary>
	public class ACollectionConstLength<T> where T : AElementConstLength, new()
	{
		public ACollectionConstLength (int length)
		{
			m_items = new T[Math.Max(length, 1)];
		}

		public int count {
			get{ return m_count; }
		}

		public T this[int index] {
			get{
				if (index < 0 || index >= m_count) {
					throw new ArgumentOutOfRangeException("index");
				}
				return m_items[index];
			}
		}

		/// <summary>
		/// Adds an element at the end, a removed one if there is one, else a new one. A reused
		/// element keeps its old state, so the caller sets it up again.
		/// </summary>
		public T getNew(){
			if (m_count == m_items.Length) {
				Array.Resize(ref m_items, m_items.Length * 2);
			}
			T item = m_items[m_count];
			if (item == null) {
				item = new T();
				m_items[m_count] = item;
			}
			item._index = m_count;
			m_count++;
			return item;
		}

		/// <summary>
		/// The elements after index move down one place and keep their order, so the pool also
		/// serves as a queue (APathWave) or a stack (AMiscalculation).
		/// </summary>
		public void remove(int index){
			if (index < 0 || index >= m_count) {
				throw new ArgumentOutOfRangeException("index");
			}
			T item = m_items[index];
			for (int i = index + 1; i < m_count; i++) {
				T next = m_items[i];
				next._index = i - 1;
				m_items[i - 1] = next;
			}
			m_count--;
			m_items[m_count] = item;
			item._index = -1;
		}

		/// <summary>
		/// Does nothing when the element is not in the pool.
		/// </summary>
		public void remove(T item){
			if (item == null) {
				return;
			}
			int index = item._index;
			if (index >= 0 && index < m_count && m_items[index] == item) {
				remove(index);
			}
		}

		/// <summary>
		/// Empties the pool; the elements are kept for reuse.
		/// </summary>
		public void clear(){
			for (int i = 0; i < m_count; i++) {
				m_items[i]._index = -1;
			}
			m_count = 0;
		}

		/// <summary>
		/// Each walk takes an enumerator of its own, so a walk left early needs no reset.
		/// </summary>
		public void resetEnumerator(){
		}

		public Enumerator GetEnumerator(){
			return new Enumerator(this);
		}

		/// <summary>
		/// Walks the pool in order. Removing elements during the walk skips or repeats none of the
		/// others: it goes on after the current element, or at its place if it was removed.
		/// </summary>
		public struct Enumerator
		{
			private readonly ACollectionConstLength<T> m_owner;
			private int m_index;
			private T m_current;

			internal Enumerator (ACollectionConstLength<T> owner)
			{
				m_owner = owner;
				m_index = -1;
				m_current = null;
			}

			public T Current {
				get{ return m_current; }
			}

			public bool MoveNext(){
				int next = m_index + 1;
				if (m_current != null) {
					next = m_current._index >= 0 ? m_current._index + 1 : m_index;
				}
				if (next < m_owner.m_count) {
					m_index = next;
					m_current = m_owner.m_items[next];
					return true;
				}
				m_index = m_owner.m_count;
				m_current = null;
				return false;
			}
		}

		private T[] m_items;
		private int m_count;
	}

}
