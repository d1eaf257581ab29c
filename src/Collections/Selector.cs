using System;
namespace AlraLio.Utility.Collections
{
	/// <summary>
	/// Selects (or de-selects) an elements.
	/// </summary>
	public class Selector
	{
		/// <summary>
		/// Gets the selection array.
		/// </summary>
		/// <value>The selection array.</value>
		public bool[] SelectionArray
		{
			// A clone is returned so callers can't change the selection through it.
			get { return (bool[]) m_ArrElement.Clone(); }
		}

		/// <summary>
		/// .ctor
		/// </summary>
		/// <param name="iNumOfElements">I num of elements.</param>
		public Selector(int iNumOfElements)
		{
			// Every element starts unselected; zero elements is allowed, and then every index
			// fails validation.
			m_ArrElement = new bool[iNumOfElements];
		}

		/// <summary>
		/// Sets the index bool to true
		/// </summary>
		/// <param name="iIndex">I index.</param>
		public virtual void Select(int iIndex)
		{
			ValidateIndex(iIndex);
			m_ArrElement[iIndex] = true;
		}

		/// <summary>
		/// Sets the index bool to false
		/// </summary>
		/// <param name="iIndex">I index.</param>
		public virtual void Deselect(int iIndex)
		{
			ValidateIndex(iIndex);
			m_ArrElement[iIndex] = false;
		}

		/// <summary>
		/// Flips one element; toggling twice restores it.
		/// </summary>
		public virtual void Toggle(int iIndex)
		{
			ValidateIndex(iIndex);
			m_ArrElement[iIndex] = !m_ArrElement[iIndex];
		}

		/// <summary>
		/// Sets all bools to false
		/// </summary>
		public void DeselectAll()
		{
			for (int i = 0; i < m_ArrElement.Length; i++)
			{
				m_ArrElement[i] = false;
			}
		}

		/// <summary>
		/// Sets all bools to True
		/// </summary>
		public void SelectAll()
		{
			for (int i = 0; i < m_ArrElement.Length; i++)
			{
				m_ArrElement[i] = true;
			}
		}

		/// <summary>
		/// Determines whether the specified index is selected.
		/// </summary>
		/// <param name="iIndex">I index.</param>
		public virtual bool IsSelected(int iIndex)
		{
			ValidateIndex(iIndex);
			return m_ArrElement[iIndex];
		}

		/// <summary>
		/// May be accessed from another class
		/// </summary>
		/// <param name="iIndex"></param>
		public void ValidateIndex(int iIndex)
		{
			// Valid indexes are 0 to length minus 1; anything else throws ArgumentException, not
			// an out-of-range exception.
			if ((iIndex < 0) || (iIndex >= m_ArrElement.Length))
			{
				throw new ArgumentException("iIndex");
			}
		}

		/// <summary>
		/// Gets the num of selected elements.
		/// </summary>
		public int GetNumOfSelectedElements()
		{
			int i;
			int iCount = 0;
			for (i = 0; i < m_ArrElement.Length; i++)
			{
				if (m_ArrElement[i])
				{
					iCount++;
				}
			}
			return iCount;
		}

		/// <summary>
		/// Determines whether [is all elements selected].
		/// </summary>
		public bool AreAllElementsSelected()
		{
			// With zero elements, 0 selected equals length 0, so this is true.
			return GetNumOfSelectedElements() == m_ArrElement.Length;
		}

		/// <summary>
		/// Gets the index of the first selected element.
		/// </summary>
		public int GetIndexOfFirstSelectedElement()
		{
			for (int i = 0; i < m_ArrElement.Length; i++)
			{
				if (IsSelected(i))
				{
					return i;
				}
			}
			// -1 means nothing is selected, including when there are no elements.
			return -1;
		}

		#region Instance Variables

		protected bool[] m_ArrElement;

		#endregion Instance Variables
	}
}
