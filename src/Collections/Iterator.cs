/*
 * Walks the integers between two bounds one step at a time. Create picks IteratorBackward when the
 * first value is larger and IteratorForward otherwise. Each subclass fills the three shared
 * fields, positions itself through Start, and reports IsEnd once GetVal reaches the far bound.
 */
using System;

namespace AlraLio.Utility.Collections
{
  public abstract class Iterator
  {
    #region Factory Methods

    /// <summary>
    /// Builds an iterator that matched the <see>Range</see>
    /// </summary>
    /// <param name="iVal1">number 1</param>
    /// <param name="iVal2">number 2</param>
    /// <returns>iterator</returns>
    public static Iterator Create(int iVal1, int iVal2)
    {
      // Equal bounds go forward. Create(5, 2) starts at 5 and steps through 4, 3 and 2, where
      // IsEnd turns true.
      if (iVal1 > iVal2)
        return new IteratorBackward(iVal1, iVal2);
      return new IteratorForward(iVal1, iVal2);
    }
    #endregion Factory Methods

    #region Public Methods

    public abstract void Start();
    public abstract bool IsEnd();
    public abstract void Next();

    public int GetVal()
    {
      return m_iCurrentVal;
    }

    #endregion Public Methods

    #region Constructors

    protected Iterator()
    {
    }

    #endregion Constructors

    #region Instance Variables

    protected int m_iMaxVal;
    protected int m_iMinVal;
    protected int m_iCurrentVal;

    #endregion Instance Variables
  }
}
