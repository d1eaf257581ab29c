// Stand-in for the generated CxF2 XML binding (namespace com.colorexchangeformat.v2), which is
// not in the repository: only the classes and members that CxfPaletteBuilder and its tests call.
// It reads and writes its own XML format, made from the binding's class and member names, in the
// namespace http://colorexchangeformat.com/v2 with the root element CxF.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using StandIns.Binding;

namespace com.colorexchangeformat.v2
{
    public enum elmx_error
    {
        elmx_NO_ERROR,
        elmx_FILE_NOT_FOUND,
        elmx_PARSE_ERROR,
        elmx_WRONG_DOCUMENT,
        elmx_OCCURRENCE_VIOLATION,
        elmx_WRITE_ERROR,
        elmx_INDEX_OUT_OF_RANGE,
    }

    public class c_datetime : DateTimeValue
    {
    }

    public class CxF : BindingElement, IDisposable
    {
        public static readonly XName RootName = XNamespace.Get("http://colorexchangeformat.com/v2") + "CxF";

        public Preamble Preamble;
        public List<PaletteType> Palette = new List<PaletteType>();

        protected override string[] Required
        {
            get { return new[] { "Preamble", "Palette" }; }
        }

        public elmx_error loadFile(string fileName)
        {
            switch (Load(() => { using (var stream = System.IO.File.OpenRead(fileName)) return XDocument.Load(stream); }, RootName))
            {
                case LoadResult.Ok:
                    return elmx_error.elmx_NO_ERROR;
                case LoadResult.FileNotFound:
                    return elmx_error.elmx_FILE_NOT_FOUND;
                case LoadResult.WrongDocument:
                    return elmx_error.elmx_WRONG_DOCUMENT;
                case LoadResult.OccurrenceViolation:
                    return elmx_error.elmx_OCCURRENCE_VIOLATION;
                default:
                    return elmx_error.elmx_PARSE_ERROR;
            }
        }

        public elmx_error writeFile(string fileName)
        {
            return Save(fileName, RootName) ? elmx_error.elmx_NO_ERROR : elmx_error.elmx_WRITE_ERROR;
        }

        public void assign_Preamble(Preamble preamble)
        {
            Assign("Preamble", preamble);
        }

        public uint size_Palette()
        {
            return (uint)Palette.Count;
        }

        public PaletteType get_Palette(uint index)
        {
            return Palette[(int)index];
        }

        public elmx_error append_Palette()
        {
            Palette.Add(new PaletteType());
            return elmx_error.elmx_NO_ERROR;
        }

        public PaletteType back_Palette()
        {
            return Palette[Palette.Count - 1];
        }

        public void Dispose()
        {
        }
    }

    public class Preamble : BindingElement
    {
        public Header Header;

        protected override string[] Required
        {
            get { return new[] { "Header" }; }
        }

        public void assign_Header(Header header)
        {
            Assign("Header", header);
        }
    }

    /// <summary>
    /// Base of the elements that keep a change history.
    /// </summary>
    public abstract class HistoryElement : BindingElement
    {
        public List<c_datetime> ChangeHistory = new List<c_datetime>();

        public elmx_error append_ChangeHistory(c_datetime date)
        {
            ChangeHistory.Add(date);
            return elmx_error.elmx_NO_ERROR;
        }

        protected elmx_error Set<T>(string name, T value)
        {
            Assign(name, value);
            return elmx_error.elmx_NO_ERROR;
        }
    }

    public class Header : HistoryElement
    {
        public string Creator;
        public string CreatorVersion;
        public string Purpose;

        protected override string[] Required
        {
            get { return new[] { "Creator" }; }
        }

        public elmx_error set_Creator(string value)
        {
            return Set("Creator", value);
        }

        public elmx_error set_CreatorVersion(string value)
        {
            return Set("CreatorVersion", value);
        }

        public elmx_error set_Purpose(string value)
        {
            return Set("Purpose", value);
        }
    }

    public class PaletteType : HistoryElement
    {
        public string UniqueID;
        public string PaletteName;
        public List<string> CustomAttribute = new List<string>();
        public List<ColorSetType> ColorSet = new List<ColorSetType>();

        protected override string[] Required
        {
            get { return new[] { "UniqueID", "PaletteName", "ColorSet" }; }
        }

        public elmx_error set_UniqueID(string value)
        {
            return Set("UniqueID", value);
        }

        public elmx_error set_PaletteName(string value)
        {
            return Set("PaletteName", value);
        }

        public uint size_CustomAttribute()
        {
            return (uint)CustomAttribute.Count;
        }

        public uint size_ColorSet()
        {
            return (uint)ColorSet.Count;
        }

        public ColorSetType get_ColorSet(uint index)
        {
            return ColorSet[(int)index];
        }

        public elmx_error append_ColorSet()
        {
            ColorSet.Add(new ColorSetType());
            return elmx_error.elmx_NO_ERROR;
        }

        public ColorSetType back_ColorSet()
        {
            return ColorSet[ColorSet.Count - 1];
        }
    }

    public class ColorSetType : HistoryElement
    {
        public string ColorSetName;
        public CollectionColorSpaceSpecificationType CollectionColorSpaceSpecification;
        public List<ColorType> Color = new List<ColorType>();

        protected override string[] Required
        {
            get { return new[] { "ColorSetName", "CollectionColorSpaceSpecification" }; }
        }

        public elmx_error set_ColorSetName(string value)
        {
            return Set("ColorSetName", value);
        }

        public void assign_CollectionColorSpaceSpecification(CollectionColorSpaceSpecificationType value)
        {
            Assign("CollectionColorSpaceSpecification", value);
        }

        public uint size_Color()
        {
            return (uint)Color.Count;
        }

        public ColorType get_Color(uint index)
        {
            return Color[(int)index];
        }

        public elmx_error append_Color()
        {
            Color.Add(new ColorType());
            return elmx_error.elmx_NO_ERROR;
        }

        public ColorType back_Color()
        {
            return Color[Color.Count - 1];
        }
    }

    public class ColorType : HistoryElement
    {
        public string ColorName;
        public List<sg_ColorSpace> ColorSpace = new List<sg_ColorSpace>();

        protected override string[] Required
        {
            get { return new[] { "ColorName", "ColorSpace" }; }
        }

        public elmx_error set_ColorName(string value)
        {
            return Set("ColorName", value);
        }

        public uint size_ColorSpace()
        {
            return (uint)ColorSpace.Count;
        }

        public sg_ColorSpace get_ColorSpace(uint index)
        {
            return ColorSpace[(int)index];
        }

        public elmx_error append_ColorSpace()
        {
            ColorSpace.Add(new sg_ColorSpace());
            return elmx_error.elmx_NO_ERROR;
        }

        public sg_ColorSpace back_ColorSpace()
        {
            return ColorSpace[ColorSpace.Count - 1];
        }
    }

    /// <summary>
    /// A choice of one colour space: spectral or CIELab.
    /// </summary>
    public class sg_ColorSpace : BindingElement
    {
        public enum elmx_chosen
        {
            CS_elm_NONE,
            CS_elm_ColorSpaceSpectral,
            CS_elm_ColorSpaceCIELab,
        }

        public ColorSpaceSpectral ColorSpaceSpectral;
        public ColorSpaceCIELab ColorSpaceCIELab;

        protected override string[] Required
        {
            get { return new[] { getchosen() == elmx_chosen.CS_elm_ColorSpaceCIELab ? "ColorSpaceCIELab" : "ColorSpaceSpectral" }; }
        }

        public elmx_chosen getchosen()
        {
            if (ColorSpaceSpectral != null)
            {
                return elmx_chosen.CS_elm_ColorSpaceSpectral;
            }
            return ColorSpaceCIELab != null ? elmx_chosen.CS_elm_ColorSpaceCIELab : elmx_chosen.CS_elm_NONE;
        }

        public void assign_ColorSpaceSpectral(ColorSpaceSpectral value)
        {
            Unset("ColorSpaceCIELab");
            Assign("ColorSpaceSpectral", value);
        }

        public void assign_ColorSpaceCIELab(ColorSpaceCIELab value)
        {
            Unset("ColorSpaceSpectral");
            Assign("ColorSpaceCIELab", value);
        }
    }

    public class ColorSpaceSpectralType : HistoryElement
    {
        public ColorSpaceSpecificationSpectrumSpectral ColorSpaceSpecificationSpectrumSpectral;
        public List<ReflectancePointType> ReflectancePoint = new List<ReflectancePointType>();

        protected override string[] Required
        {
            get { return new[] { "ColorSpaceSpecificationSpectrumSpectral", "ReflectancePoint" }; }
        }

        public uint size_ReflectancePoint()
        {
            return (uint)ReflectancePoint.Count;
        }

        public ReflectancePointType get_ReflectancePoint(uint index)
        {
            return ReflectancePoint[(int)index];
        }

        public elmx_error assign_ReflectancePoint(uint index, ReflectancePointType point)
        {
            return PutAt(ReflectancePoint, index, point, false) ? elmx_error.elmx_NO_ERROR : elmx_error.elmx_INDEX_OUT_OF_RANGE;
        }

        public void assign_ColorSpaceSpecificationSpectrumSpectral(ColorSpaceSpecificationSpectrumSpectral value)
        {
            Assign("ColorSpaceSpecificationSpectrumSpectral", value);
        }
    }

    public class ColorSpaceSpectral : ColorSpaceSpectralType
    {
    }

    /// <summary>
    /// Holds the reflectance of a point under the member name ReflectancePointType, which the
    /// class of that name can't declare itself.
    /// </summary>
    public abstract class ReflectancePointValue : HistoryElement
    {
        public long Wavelength;
        public double ReflectancePointType;
    }

    public class ReflectancePointType : ReflectancePointValue
    {
        protected override string[] Required
        {
            get { return new[] { "Wavelength", "ReflectancePointType" }; }
        }

        public elmx_error set_Wavelength(long value)
        {
            return Set("Wavelength", value);
        }

        public elmx_error set_ReflectancePointType(double value)
        {
            return Set("ReflectancePointType", value);
        }
    }

    public class ColorSpaceCIELabType : HistoryElement
    {
        public ColorSpaceSpecificationSpectrumTristimulus ColorSpaceSpecificationSpectrumTristimulus;
        public double L;
        public double A;
        public double B;

        protected override string[] Required
        {
            get { return new[] { "ColorSpaceSpecificationSpectrumTristimulus", "L", "A", "B" }; }
        }

        public elmx_error set_L(double value)
        {
            return Set("L", value);
        }

        public elmx_error set_A(double value)
        {
            return Set("A", value);
        }

        public elmx_error set_B(double value)
        {
            return Set("B", value);
        }

        public void assign_ColorSpaceSpecificationSpectrumTristimulus(ColorSpaceSpecificationSpectrumTristimulus value)
        {
            Assign("ColorSpaceSpecificationSpectrumTristimulus", value);
        }
    }

    public class ColorSpaceCIELab : ColorSpaceCIELabType
    {
    }

    /// <summary>
    /// The colour set's specifications; it needs at least one of the two.
    /// </summary>
    public class CollectionColorSpaceSpecificationType : BindingElement
    {
        public ColorSpaceSpecificationSpectrumTristimulus ColorSpaceSpecificationSpectrumTristimulus;
        public ColorSpaceSpecificationSpectrumSpectral ColorSpaceSpecificationSpectrumSpectral;

        protected override string[] Required
        {
            get { return new[] { ColorSpaceSpecificationSpectrumSpectral != null ? "ColorSpaceSpecificationSpectrumSpectral" : "ColorSpaceSpecificationSpectrumTristimulus" }; }
        }

        public void assign_ColorSpaceSpecificationSpectrumTristimulus(ColorSpaceSpecificationSpectrumTristimulus value)
        {
            Assign("ColorSpaceSpecificationSpectrumTristimulus", value);
        }

        public void assign_ColorSpaceSpecificationSpectrumSpectral(ColorSpaceSpecificationSpectrumSpectral value)
        {
            Assign("ColorSpaceSpecificationSpectrumSpectral", value);
        }
    }

    public abstract class ColorSpaceSpecificationSpectrumType : HistoryElement
    {
        public DeviceFilter DeviceFilter;
        public DevicePolarization DevicePolarization;
        public SpectrumType Spectrum;

        protected override string[] Required
        {
            get { return new[] { "DeviceFilter", "DevicePolarization", "Spectrum" }; }
        }

        public void assign_DeviceFilter(DeviceFilter value)
        {
            Assign("DeviceFilter", value);
        }

        public void assign_DevicePolarization(DevicePolarization value)
        {
            Assign("DevicePolarization", value);
        }

        public void assign_Spectrum(SpectrumType value)
        {
            Assign("Spectrum", value);
        }
    }

    public class ColorSpaceSpecificationSpectrumTristimulusType : ColorSpaceSpecificationSpectrumType
    {
        public enum Eenum_FieldOfView
        {
            eFilter_circ_10deg,
        }

        public IlluminationOptionsType IlluminationOptions;
        public Eenum_FieldOfView FieldOfView;

        protected override string[] Required
        {
            get { return base.Required.Concat(new[] { "IlluminationOptions", "FieldOfView" }).ToArray(); }
        }

        public void assign_IlluminationOptions(IlluminationOptionsType value)
        {
            Assign("IlluminationOptions", value);
        }

        public bool setenum_FieldOfView(Eenum_FieldOfView value)
        {
            Assign("FieldOfView", value);
            return true;
        }
    }

    public class ColorSpaceSpecificationSpectrumTristimulus : ColorSpaceSpecificationSpectrumTristimulusType
    {
        public void setnil_ColorSpaceSpecificationSpectrumTristimulus()
        {
            SetNil();
        }
    }

    public class ColorSpaceSpecificationSpectrumSpectralType : ColorSpaceSpecificationSpectrumType
    {
        public GeometryChoiceType GeometryChoice;

        protected override string[] Required
        {
            get { return base.Required.Concat(new[] { "GeometryChoice" }).ToArray(); }
        }

        public void assign_GeometryChoice(GeometryChoiceType value)
        {
            Assign("GeometryChoice", value);
        }
    }

    public class ColorSpaceSpecificationSpectrumSpectral : ColorSpaceSpecificationSpectrumSpectralType
    {
        public void setnil_ColorSpaceSpecificationSpectrumSpectral()
        {
            SetNil();
        }
    }

    public class DeviceFilterType : BindingElement
    {
        public enum Eenum_DeviceFilterType
        {
            eDeFilterNone,
        }
    }

    public class DeviceFilter : DeviceFilterType
    {
        public Eenum_DeviceFilterType Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public bool setenum_DeviceFilterType(Eenum_DeviceFilterType value)
        {
            Assign("Value", value);
            return true;
        }
    }

    public class DevicePolarization : BindingElement
    {
        public bool Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public elmx_error set_DevicePolarization(bool value)
        {
            Assign("Value", value);
            return elmx_error.elmx_NO_ERROR;
        }
    }

    public class SpectrumType : BindingElement
    {
        public enum Eenum_SpectrumType
        {
            eSType_P,
        }

        public Eenum_SpectrumType Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public bool setenum_SpectrumType(Eenum_SpectrumType value)
        {
            Assign("Value", value);
            return true;
        }
    }

    public class Illuminant : BindingElement
    {
        public enum Eenum_Illuminant
        {
            eIll_D65,
        }

        public Eenum_Illuminant Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public bool setenum_Illuminant(Eenum_Illuminant value)
        {
            Assign("Value", value);
            return true;
        }
    }

    public class IlluminationOptionsType : BindingElement
    {
        public Illuminant Illuminant;

        protected override string[] Required
        {
            get { return new[] { "Illuminant" }; }
        }

        public void assign_Illuminant(Illuminant value)
        {
            Assign("Illuminant", value);
        }
    }

    public class GeometryChoiceType : BindingElement
    {
        public double Angle;

        protected override string[] Required
        {
            get { return new[] { "Angle" }; }
        }

        public elmx_error set_Angle(double value)
        {
            Assign("Angle", value);
            return elmx_error.elmx_NO_ERROR;
        }
    }
}
