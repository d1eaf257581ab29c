/*
 * Holds the measurement side of a CxF3 color. CxF3ColorSpecification pairs a measurement spec with
 * a tristimulus spec, and both are fixed when it is constructed. CxF3MeasurementSpec keeps the
 * geometry fixed but lets callers set the calibration space type, measurement condition and
 * wavelength range afterwards.
 */
using AlraLio.ColorEnumerations;

namespace AlraLio.Utility.CxF3 {
	/// <summary>
	/// CxF3ColorSpecification 클래스는 CxF3에서 측색 정보를 두 개의 파라미터인 MeasurementSpec, TristimulusSpec로 분리하는 클래스이다.
	/// </summary>
	internal class CxF3ColorSpecification
	{
		#region Constructors(생성)
		public CxF3ColorSpecification(CxF3MeasurementSpec measurementSpec,
			CxF3TristimulusSpec tristimulusSpec)
		{
			_measurementSpec = measurementSpec;
			_tristimulusSpec = tristimulusSpec;
		}
		#endregion

		#region Properties(속성)
		public CxF3MeasurementSpec MeasurementSpec
		{
			get { return _measurementSpec; }
		}

		public CxF3TristimulusSpec TristimulusSpec
		{
			get { return _tristimulusSpec; }
		}
		#endregion

		private readonly CxF3MeasurementSpec _measurementSpec;
		private readonly CxF3TristimulusSpec _tristimulusSpec;
	}

	/// <summary>
	/// CxF3MeasurementSpec 클래스는 CxF3문서의 Sample 노드에서 측정 조건(geometry, calspacetype, 측정 조건, 파장 범위)을 담는 클래스이다.
	/// </summary>
	internal class CxF3MeasurementSpec {
		/// <summary>
		/// Starts with no calibration space type and the default measurement condition until
		/// SetCalibrationStandard and the setters fill them in; only the geometry can never change.
		/// </summary>
		public CxF3MeasurementSpec(Cxf3MeasurementGeometries geometry) {
			_calSpaceType = ECalSpaceType.eNone;
			_geometry = geometry;
			MeasurementCondition = DeviceMeasurementCondition.eDefault;
		}

		/// <summary>
		/// Replaces the calibration space type with whatever Cxf3PaletteUtil maps the CxF string
		/// to, so a second call overwrites the first result.
		/// </summary>
		public void SetCalibrationStandard(string calibrationStandard) {
			_calSpaceType = Cxf3PaletteUtil.SetCalibrationStandardForCxfString(calibrationStandard);
		}

		public Cxf3MeasurementGeometries Geometry {
			get { return _geometry; }
		}

		public ECalSpaceType CalSpaceType {
			get { return _calSpaceType; }
		}

		public DeviceMeasurementCondition MeasurementCondition { get; set; }

		public Cxf3WavelengthRange WavelengthRangeValue { get; set; }

		private ECalSpaceType _calSpaceType;
		private readonly Cxf3MeasurementGeometries _geometry;
	}
}
