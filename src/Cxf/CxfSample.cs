/*
 * Holds one parsed sample with its name, calibration space type, illuminant/observer and
 * measurement condition. It carries either a reflectance array or Lab values, depending on the
 * constructor used. Only the calibration space type can be changed after construction.
 */
using System;
using AlraLio.ColorEnumerations;

namespace AlraLio.Utility.Cxf {
	
	/// Represent simple sample item
	public class CxfSample {
		private readonly string _sampleName;
		private readonly double[] _reflValues;
		private ECalSpaceType _calSpaceType;
		private readonly EIllumObs _illumObs;
		private readonly double _labL;
		private readonly double _labA;
		private readonly double _labB;

		public CxfSample(string name, double[] reflValues, ECalSpaceType calSpaceType, EIllumObs illumObs, DeviceMeasurementCondition measurementCondition) {
			_sampleName = name;
			// The caller's array is kept by reference, so later changes to it show up through
			// ReflValues.
			_reflValues = reflValues;
			_calSpaceType = calSpaceType;
			_illumObs = illumObs;
			MeasurementCondition = measurementCondition;
		}

		/// <summary>
		/// Leaves the reflectance array null, which makes HasLabValues true and HasReflValues
		/// false.
		/// </summary>
		public CxfSample(string sampleName, double labL, double labA, double labB, ECalSpaceType calSpaceType, EIllumObs illumObs, DeviceMeasurementCondition measurementCondition) {
			_sampleName = sampleName;
			_labL = labL;
			_labA = labA;
			_labB = labB;
			_calSpaceType = calSpaceType;
			_illumObs = illumObs;
			MeasurementCondition = measurementCondition;
		}

		// 측정시에 지정한 측색 지정
		public DeviceMeasurementCondition MeasurementCondition { get; private set; }

		// 샘플의 이름
		public string SampleName { get { return _sampleName; }}

		// 반사율이 직접 기재되어있을 경우
		public double[] ReflValues {get { return _reflValues; }}

		// Cal Space Type
		public ECalSpaceType CalSpaceType {
			get { return _calSpaceType; }
			set {_calSpaceType = value;}
		}

		public virtual bool HasReflValues { 
			get { return _reflValues != null;} 
		}

	
		// Lab 이 직접 기재되어 있을 경우
		public double LabL {get { return _labL; }}
		public double LabA {get { return _labA; }}
		public double LabB {get { return _labB; }}

		// EIllumObs
		public EIllumObs IllumObs {get { return _illumObs; }}

		/// <summary>
		/// The opposite of HasReflValues: a sample built through the first constructor with a null
		/// array also reports Lab values, all 0.
		/// </summary>
		public virtual bool HasLabValues {
			get { return _reflValues == null; }
		}
	}
}
