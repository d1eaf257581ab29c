using System;

namespace AlraLio.Utility.Keyboard
{
	/// <summary>
	/// Summary description for KeyboardMap.
	/// </summary>
	public class KeyboardMap
	{
		#region Fields......
		private readonly string[] m_arrNormalKeys;
		private readonly string[] m_arrShiftKeys;
		private readonly string[] m_arrControlAltKeys;
		#endregion
		#region Constructor/Destructor......	
		/// <summary>
		/// Constructor for the KeyboardMap class accepting 3 arrays of keyboard characters/numbers
		/// </summary>
		/// <param name="arrNormalKeys">string[]; -- List of keys accessable in normal combination.</param>
		/// <param name="arrShiftKeys">string[]; -- List of keys accessable using shift combination.</param>
		/// <param name="arrControlAltKeys">string[]; -- List of keys accessable using control+alt combination.</param>
		public KeyboardMap( string[] arrNormalKeys, string[] arrShiftKeys, string[] arrControlAltKeys )
		{
			// All three arrays must be non-null; the first null one found is named in the
			// exception. Empty arrays are accepted.
			if( arrNormalKeys == null )
			{
				throw new ArgumentNullException( "arrNormalKeys" );
			}
			else if( arrShiftKeys == null )
			{
				throw new ArgumentNullException( "arrShiftKeys" );
			}
			else if( arrControlAltKeys == null )
			{
				throw new ArgumentNullException( "arrControlAltKeys" );
			}
            
			m_arrNormalKeys = arrNormalKeys;
			m_arrShiftKeys = arrShiftKeys;
			m_arrControlAltKeys = arrControlAltKeys;
		}
		#endregion
		#region Methods......
		/// <summary>
		/// Public methods for retrieving a particular list of keys corresponding to each combination type.
		/// </summary>
		/// <returns>string[]; -- A particular list of keys.</returns>
		public virtual string[] GetKeys( EKeyboardCombination eKeyCombination )
		{
			// Stays null for any value outside the three handled cases, so callers must check for
			// null.
			string[] arrCombinationKeys = null;
            
			// Each case returns the array given to the constructor, not a copy, so a caller
			// changing its elements changes the map.
			switch( eKeyCombination )
			{
			    case EKeyboardCombination.NORMAL:
				    arrCombinationKeys = m_arrNormalKeys;
				    break;
			    case EKeyboardCombination.SHIFT:
				    arrCombinationKeys = m_arrShiftKeys;
				    break;
			    case EKeyboardCombination.CONTROL_ALT:
				    arrCombinationKeys = m_arrControlAltKeys;
				    break;
			}
			return arrCombinationKeys;
		}
		#endregion
	}
}
