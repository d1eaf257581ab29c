// Stand-in for the maker's AlraLio.ColorEnumerations assembly, which is not in the repository:
// only the enums and members that AlraLio.Utility names.
namespace AlraLio.ColorEnumerations
{
    /// <summary>
    /// Calibration space of a colour. NONE, eNone and Unknown are one value: "no known standard".
    /// </summary>
    public enum ECalSpaceType
    {
        NONE = 0,
        eNone = NONE,
        Unknown = NONE,
        eQTXYZ,
        eLAB,
        eNml,
        SpectralCIExyz,
        SpectralCIELab,
        SpectralCIEXYZ10,
        XrgaCalSpace,
        GmdiCalSpace,
        XrdiCalSpace,
        ReferenceCalSpace,
    }

    /// <summary>
    /// Illuminant and observer in one value.
    /// </summary>
    public enum EIllumObs
    {
        EIllumObs_Default = 0,
        UnknownIlluminantTypeAndDegObserver,
        Observer2Degree,
        eM1,
        IlluminantA_2Deg,
        IlluminantA_10Deg,
        IlluminantB_2Deg,
        IlluminantB_10Deg,
        IlluminantC_2Deg,
        IlluminantC_10Deg,
        IlluminantD50_2Deg,
        IlluminantD50_10Deg,
        IlluminantD65_2Deg,
        IlluminantD65_10Deg,
        IlluminantD75_2Deg,
        IlluminantD75_10Deg,
        IlluminantF2_2Deg,
        IlluminantF2_10Deg,
        IlluminantF7_2Deg,
        IlluminantF7_10Deg,
        IlluminantF11_2Deg,
        IlluminantF11_10Deg,
    }

    /// <summary>
    /// Condition a sample was measured under. eDefault and General are one value.
    /// </summary>
    public enum DeviceMeasurementCondition
    {
        General = 0,
        eDefault = General,
        eSpot,
        eDePolExcO_specular_specInc0,
        M0,
        Mx,
        D,
        NonFL,
        AnalysisUV,
        UV,
        UVFilter,
        Pol,
    }
}
