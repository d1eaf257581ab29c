/*
 * Holds one named measurement, with a name and an array of doubles fixed at construction and an
 * ECalSpaceType that stays settable afterwards.
 */
using System;
using AlraLio.ColorEnumerations;

namespace AlraLio.Utility.Mif
{
	public class MifRecord
	{
		private readonly string _strName;
		private readonly double[] _arrValues;
		private ECalSpaceType _calSpaceType;

		public MifRecord( string strName, double[] arrValues, ECalSpaceType calSpaceType )
		{
			// Only null is rejected, so an empty name or an empty array is accepted.
			if( strName == null )
			{
				throw new ArgumentNullException( "strName" );
			}
			else if( arrValues == null )
			{
				throw new ArgumentNullException( "arrValues" );
			}

			_strName = strName;
			// The array is kept by reference, so later changes by the caller, or through the array
			// GetMeasurement returns, show up in this record.
			_arrValues = arrValues;
			_calSpaceType = calSpaceType;
		}

		public string GetStandardName()
		{
			return _strName;
		}

		public double[] GetMeasurement()
		{
			return _arrValues;
		}

		public ECalSpaceType CalSpaceType
		{
			get { return _calSpaceType; }
			set { _calSpaceType = value; }
		}
	}
}
