namespace AlraLio.Utility.Collections
{
  public class IteratorForward : Iterator
  {
    #region Public Methods
    /// <summary>
    /// Starts this instance.
    /// </summary>
    public override void Start()
    {
      m_iCurrentVal = m_iMinVal;
    }

    /// <summary>
    /// Determines whether [is end].
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if [is end]; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsEnd()
    {
      // The end is reached on the maximum itself, so a loop that stops when IsEnd is true skips
      // the maximum.
      return m_iCurrentVal >= m_iMaxVal;
    }

    /// <summary>
    /// Nexts this instance.
    /// </summary>
    public override void Next()
    {
      // Next stops at the maximum instead of going past it, so extra calls change nothing.
      if(!IsEnd())
      {
        m_iCurrentVal++;
      }
    }
    #endregion Public Methods

    #region Constructors

    public IteratorForward(int iVal1, int iVal2)
    {
      // The arguments are sorted, so a forward iterator still runs from the smaller to the larger.
      m_iMaxVal = System.Math.Max(iVal1,iVal2);
      m_iMinVal = System.Math.Min(iVal1,iVal2);
      // The iterator is ready to use as soon as it is built, with no separate Start call needed.
      Start();
    }

    #endregion Constructors
  }
}
