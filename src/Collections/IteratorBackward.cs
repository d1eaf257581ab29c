namespace AlraLio.Utility.Collections
{
  public class IteratorBackward : Iterator
  {
    #region Public Methods

    /// <summary>
    /// Starts this instance.
    /// </summary>
    public override void Start()
    {
      // Backward walks start at the larger bound.
      m_iCurrentVal = m_iMaxVal;
    }

    /// <summary>
    /// Determines whether [is end].
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if [is end]; otherwise, <c>false</c>.
    /// </returns>
    public override bool IsEnd()
    {
      // The end is the minimum itself; Next never goes below it.
      return m_iCurrentVal <= m_iMinVal;
    }

    /// <summary>
    /// Nexts this instance.
    /// </summary>
    public override void Next()
    {
      if (!IsEnd())
      {
        m_iCurrentVal--;
      }
    }

    #endregion Public Methods

    #region Constructors

    public IteratorBackward(int iVal1, int iVal2)
    {
      m_iMaxVal = System.Math.Max(iVal1, iVal2);
      // The bounds are sorted whatever order they come in, so the walk always runs from max down
      // to min.
      m_iMinVal = System.Math.Min(iVal1, iVal2);
      Start();
    }
    #endregion Constructors
  }
}
