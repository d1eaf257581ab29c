/*
 * Keeps distinct objects in an ArrayList, in insertion order, and builds new sets for union,
 * intersection and difference. Add checks Contains first, so an element equal to one already held,
 * by its own Equals, is dropped. Contains, Add and Remove each scan the list linearly, so the
 * operators grow with the product of the two sizes. Equals compares two sets by count and
 * membership regardless of order. GetHashCode XORs the element hashes, so order does not change it
 * either.
 */
using System;
using System.Collections;

namespace AlraLio.Utility.Collections
{
	/// <summary>
	/// Summary description for Set.
	/// (see: http://www.codeproject.com/csharp/set_collections__.asp)
	/// </summary>
	public class Set : ICollection
	{
		#region Operator Methods

		/// <summary>
		/// set1's elements come first, then those of set2 not already present, so {1,2} | {2,3}
		/// gives {1,2,3}.
		/// </summary>
		public static Set operator |(Set set1, Set set2)
		{
			if (set1 == null)
			{
				throw new ArgumentNullException("set1");
			}
			if (set2 == null)
			{
				throw new ArgumentNullException("set2");
			}
			Set ret = new Set();
			foreach (object o in set1)
			{
				ret.Add(o);
			}
			foreach (object o in set2)
			{
				ret.Add(o);
			}
			return ret;
		}

		/// <summary>
		/// Keeps set1's order and runs one linear Contains scan on set2 for each element.
		/// </summary>
		public static Set operator &(Set set1, Set set2)
		{
			if (set1 == null)
			{
				throw new ArgumentNullException("set1");
			}
			if (set2 == null)
			{
				throw new ArgumentNullException("set2");
			}


			Set ret = new Set();
			foreach (object o in set1)
			{
				if (set2.Contains(o))
					ret.Add(o);
			}
			return ret;
		}

		public static Set operator -(Set set1, Set set2)
		{
			if (set1 == null)
			{
				throw new ArgumentNullException("set1");
			}
			if (set2 == null)
			{
				throw new ArgumentNullException("set2");
			}
			Set ret = new Set();
			// The difference is built from the intersection, so {1,2,3} - {2,4} keeps 1 and 3.
			Set intersect = set1 & set2;
			foreach (object o in set1)
			{
				if (!intersect.Contains(o))
					ret.Add(o);
			}
			return ret;
		}
		#endregion Operator Methods

		#region Constructors
		public Set(IEnumerable enumerable) : this()
		{
			if (enumerable == null)
			{
				throw new ArgumentNullException("enumerable");
			}
			foreach (object obj in enumerable)
			{
				Add(obj);
			}
		}

		public Set()
		{
			m_alData = new ArrayList();
		}
		#endregion Constructors

		#region Public Methods
		public virtual bool Contains(object o)
		{
			return m_alData.Contains(o);
		}

		/// <summary>
		/// Returns false when an equal element is already held, leaving the set unchanged.
		/// </summary>
		public virtual bool Add(object o)
		{
			if (!Contains(o))
			{
				m_alData.Add(o);
				return true;
			}
			return false;
		}

		public virtual void AddRange(IEnumerable items)
		{
			foreach (object item in items)
			{
				Add(item);
			}
		}

		public virtual bool Remove(object o)
		{
			if (Contains(o))
			{
				m_alData.Remove(o);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current <see cref="object"/>.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns>
		/// 	<c>true</c> if the specified <see cref="object"/> is equal to the current <see cref="object"/>; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			Set s1 = obj as Set;
			if (s1 == null)
			{
				return false;
			}

			// Equal counts plus one-way membership are enough, because Add lets neither set hold
			// duplicates.
			if (s1.Count != Count)
			{
				return false;
			}
			foreach (object o in s1)
			{
				if (!Contains(o))
					return false;
			}
			return true;
		}

		/// <summary>
		/// See: http://www.codeproject.com/csharp/set_collections__.asp
		/// </summary>
		/// <returns></returns>
		public override int GetHashCode()
		{
			int ret = 0;
			foreach (object o in this)
			{
				// Null elements add nothing to the hash, so a set with null hashes like the same
				// set without it.
				if (o != null)
					ret ^= o.GetHashCode();
			}
			return ret;
		}

		public virtual void Clear()
		{
			m_alData.Clear();
		}

		/// <summary>
		/// Every element must be assignable to type, or ArrayList.ToArray throws.
		/// </summary>
		public virtual Array ToArray(Type type)
		{
			return m_alData.ToArray(type);
		}
		#endregion Public Methods

		#region ICollection Members

		public bool IsSynchronized
		{
			get { return false; }
		}

		public int Count
		{
			get { return m_alData.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_alData.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_alData.SyncRoot; }
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_alData.GetEnumerator();
		}

		#endregion

		#region Instance Variables
		private ArrayList m_alData;
		#endregion Instance Variables
	}

}
