// Stand-in for the generated CxF3 XML binding (namespace com.colorexchangeformat.v3), which is
// not in the repository: only the classes and members that Cxf3PaletteBuilder, Cxf3PaletteReader
// and Cxf3PaletteUtil call. It reads and writes its own XML format, made from the binding's class
// and member names, in the namespace http://colorexchangeformat.com/CxF3-core with the root
// element CxF. Enum values are written as their member names.
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using StandIns.Binding;

namespace com.colorexchangeformat.v3
{
    public enum elmx_error
    {
        elmx_no_error,
        elmx_file_not_found,
        elmx_parse_error,
        elmx_wrong_document,
        elmx_occurrence_violation,
        elmx_write_error,
        elmx_index_out_of_range,
    }

    public class c_datetime : DateTimeValue
    {
    }

    public abstract class ElementBase : BindingElement
    {
        protected elmx_error Set<T>(string name, T value)
        {
            Assign(name, value);
            return elmx_error.elmx_no_error;
        }

        protected bool SetEnum<T>(string name, T value)
        {
            Assign(name, value);
            return true;
        }

        protected static elmx_error Put<T>(List<T> list, uint index, T item, bool insert)
        {
            return PutAt(list, index, item, insert) ? elmx_error.elmx_no_error : elmx_error.elmx_index_out_of_range;
        }
    }

    public class CxF : ElementBase, IDisposable
    {
        public static readonly XName RootName = XNamespace.Get("http://colorexchangeformat.com/CxF3-core") + "CxF";

        public FileInformation FileInformation;
        public Resources Resources;

        protected override string[] Required
        {
            get { return new[] { "FileInformation", "Resources" }; }
        }

        public elmx_error loadFile(string fileName)
        {
            return Result(Load(() => { using (var stream = System.IO.File.OpenRead(fileName)) return XDocument.Load(stream); }, RootName));
        }

        public elmx_error loadString(string rawXml)
        {
            return Result(Load(() => XDocument.Parse(rawXml ?? ""), RootName));
        }

        private static elmx_error Result(LoadResult result)
        {
            switch (result)
            {
                case LoadResult.Ok:
                    return elmx_error.elmx_no_error;
                case LoadResult.FileNotFound:
                    return elmx_error.elmx_file_not_found;
                case LoadResult.WrongDocument:
                    return elmx_error.elmx_wrong_document;
                case LoadResult.OccurrenceViolation:
                    return elmx_error.elmx_occurrence_violation;
                default:
                    return elmx_error.elmx_parse_error;
            }
        }

        public elmx_error writeFile(string fileName)
        {
            return Save(fileName, RootName) ? elmx_error.elmx_no_error : elmx_error.elmx_write_error;
        }

        public void assign_FileInformation(FileInformation value)
        {
            Assign("FileInformation", value);
        }

        public void assign_Resources(Resources value)
        {
            Assign("Resources", value);
        }

        public bool isset_Resources()
        {
            return IsPresent("Resources");
        }

        public void Dispose()
        {
        }
    }

    public class FileInformation : ElementBase
    {
        public string Creator;
        public c_datetime CreationDate;
        public string Description;
        public string Comment;

        protected override string[] Required
        {
            get { return new[] { "Creator", "CreationDate" }; }
        }

        public elmx_error set_Creator(string value)
        {
            return Set("Creator", value);
        }

        public elmx_error set_CreationDate(c_datetime value)
        {
            return Set("CreationDate", value);
        }

        public elmx_error set_Description(string value)
        {
            return Set("Description", value);
        }

        public elmx_error set_Comment(string value)
        {
            return Set("Comment", value);
        }
    }

    public class Resources : ElementBase
    {
        public ObjectCollection ObjectCollection;
        public ColorSpecificationCollection ColorSpecificationCollection;

        public void assign_ObjectCollection(ObjectCollection value)
        {
            Assign("ObjectCollection", value);
        }

        public void assign_ColorSpecificationCollection(ColorSpecificationCollection value)
        {
            Assign("ColorSpecificationCollection", value);
        }

        public bool isset_ObjectCollection()
        {
            return IsPresent("ObjectCollection");
        }

        public bool isset_ColorSpecificationCollection()
        {
            return IsPresent("ColorSpecificationCollection");
        }
    }

    public class ObjectCollection : ElementBase
    {
        public List<Object> Object = new List<Object>();

        protected override string[] Required
        {
            get { return new[] { "Object" }; }
        }

        public uint size_Object()
        {
            return (uint)Object.Count;
        }

        public Object get_Object(uint index)
        {
            return Object[(int)index];
        }

        public elmx_error append_Object()
        {
            Object.Add(new Object());
            return elmx_error.elmx_no_error;
        }

        public Object back_Object()
        {
            return Object[Object.Count - 1];
        }
    }

    public class Object : ElementBase
    {
        public string ObjectType;
        public string Name;
        public string Id;
        public string GUID;
        public c_datetime CreationDate;
        public ColorValues ColorValues;

        protected override string[] Required
        {
            get { return new[] { "ObjectType", "Name", "Id" }; }
        }

        public elmx_error set_ObjectType(string value)
        {
            return Set("ObjectType", value);
        }

        public elmx_error set_Name(string value)
        {
            return Set("Name", value);
        }

        public elmx_error set_Id(string value)
        {
            return Set("Id", value);
        }

        public elmx_error set_GUID(string value)
        {
            return Set("GUID", value);
        }

        public elmx_error set_CreationDate(c_datetime value)
        {
            return Set("CreationDate", value);
        }

        public void assign_ColorValues(ColorValues value)
        {
            Assign("ColorValues", value);
        }
    }

    public class ColorValues : ElementBase
    {
        public List<inner_ColorValues> inner_ColorValues = new List<inner_ColorValues>();

        protected override string[] Required
        {
            get { return new[] { "inner_ColorValues" }; }
        }

        public uint size_inner_ColorValues()
        {
            return (uint)inner_ColorValues.Count;
        }

        public inner_ColorValues get_inner_ColorValues(uint index)
        {
            return inner_ColorValues[(int)index];
        }

        public elmx_error append_inner_ColorValues()
        {
            inner_ColorValues.Add(new inner_ColorValues());
            return elmx_error.elmx_no_error;
        }

        public inner_ColorValues back_inner_ColorValues()
        {
            return inner_ColorValues[inner_ColorValues.Count - 1];
        }
    }

    /// <summary>
    /// One colour value: a choice of CIELab or a reflectance spectrum.
    /// </summary>
    public class inner_ColorValues : ElementBase
    {
        public enum elmx_chosen
        {
            elmx_none,
            elmx_ColorCIELab,
            elmx_ReflectanceSpectrum,
        }

        public ColorCIELab ColorCIELab;
        public ReflectanceSpectrum ReflectanceSpectrum;

        protected override string[] Required
        {
            get { return new[] { getchosen() == elmx_chosen.elmx_ReflectanceSpectrum ? "ReflectanceSpectrum" : "ColorCIELab" }; }
        }

        public elmx_chosen getchosen()
        {
            if (ColorCIELab != null)
            {
                return elmx_chosen.elmx_ColorCIELab;
            }
            return ReflectanceSpectrum != null ? elmx_chosen.elmx_ReflectanceSpectrum : elmx_chosen.elmx_none;
        }

        public void assign_ColorCIELab(ColorCIELab value)
        {
            Unset("ReflectanceSpectrum");
            Assign("ColorCIELab", value);
        }

        public void assign_ReflectanceSpectrum(ReflectanceSpectrum value)
        {
            Unset("ColorCIELab");
            Assign("ReflectanceSpectrum", value);
        }
    }

    public class ColorCIELab : ElementBase
    {
        public string ColorSpecification;
        public string Name;
        public double L;
        public double A;
        public double B;

        protected override string[] Required
        {
            get { return new[] { "ColorSpecification", "L", "A", "B" }; }
        }

        public elmx_error set_ColorSpecification(string value)
        {
            return Set("ColorSpecification", value);
        }

        public elmx_error set_Name(string value)
        {
            return Set("Name", value);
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
    }

    /// <summary>
    /// Reflectances from StartWL on, one per increment of the colour specification; the values
    /// are the element's text.
    /// </summary>
    public class ReflectanceSpectrum : ElementBase
    {
        public string ColorSpecification;
        public string Name;
        public ushort StartWL;
        public List<double> Values = new List<double>();

        protected override string[] Required
        {
            get { return new[] { "ColorSpecification", "Values" }; }
        }

        public elmx_error set_ColorSpecification(string value)
        {
            return Set("ColorSpecification", value);
        }

        public elmx_error set_Name(string value)
        {
            return Set("Name", value);
        }

        public elmx_error set_StartWL(ushort value)
        {
            return Set("StartWL", value);
        }

        public bool isset_StartWL()
        {
            return IsPresent("StartWL");
        }

        public uint size_ReflectanceSpectrum()
        {
            return (uint)Values.Count;
        }

        public double get_ReflectanceSpectrum(uint index)
        {
            return Values[(int)index];
        }

        public elmx_error insert_ReflectanceSpectrum(uint index, double value)
        {
            return Put(Values, index, value, true);
        }
    }

    public class ColorSpecificationCollection : ElementBase
    {
        public List<ColorSpecification> ColorSpecification = new List<ColorSpecification>();

        protected override string[] Required
        {
            get { return new[] { "ColorSpecification" }; }
        }

        public uint size_ColorSpecification()
        {
            return (uint)ColorSpecification.Count;
        }

        public ColorSpecification get_ColorSpecification(uint index)
        {
            return ColorSpecification[(int)index];
        }

        public elmx_error insert_ColorSpecification(uint index)
        {
            return Put(ColorSpecification, index, new ColorSpecification(), true);
        }

        public elmx_error assign_ColorSpecification(uint index, ColorSpecification value)
        {
            return Put(ColorSpecification, index, value, false);
        }
    }

    public class ColorSpecification : ElementBase
    {
        public string Id;
        public TristimulusSpec TristimulusSpec;
        public MeasurementSpec MeasurementSpec;

        protected override string[] Required
        {
            get { return new[] { "Id", "MeasurementSpec" }; }
        }

        public elmx_error set_Id(string value)
        {
            return Set("Id", value);
        }

        public void assign_TristimulusSpec(TristimulusSpec value)
        {
            Assign("TristimulusSpec", value);
        }

        public void assign_MeasurementSpec(MeasurementSpec value)
        {
            Assign("MeasurementSpec", value);
        }

        public bool isset_TristimulusSpec()
        {
            return IsPresent("TristimulusSpec");
        }
    }

    public class MeasurementSpec : ElementBase
    {
        public enum Eenum_MeasurementType
        {
            REFL,
        }

        public Eenum_MeasurementType MeasurementType;
        public string CalibrationStandard;
        public GeometryChoice GeometryChoice;
        public WavelengthRange WavelengthRange;
        public Device Device;

        protected override string[] Required
        {
            get { return new[] { "MeasurementType", "GeometryChoice" }; }
        }

        public bool setenum_MeasurementType(Eenum_MeasurementType value)
        {
            return SetEnum("MeasurementType", value);
        }

        public elmx_error set_CalibrationStandard(string value)
        {
            return Set("CalibrationStandard", value);
        }

        public bool isset_CalibrationStandard()
        {
            return IsPresent("CalibrationStandard");
        }

        public void assign_GeometryChoice(GeometryChoice value)
        {
            Assign("GeometryChoice", value);
        }

        public void assign_WavelengthRange(WavelengthRange value)
        {
            Assign("WavelengthRange", value);
        }

        public bool isset_WavelengthRange()
        {
            return IsPresent("WavelengthRange");
        }

        public void assign_Device(Device value)
        {
            Assign("Device", value);
        }

        public bool isset_Device()
        {
            return IsPresent("Device");
        }
    }

    /// <summary>
    /// The measurement geometry: a sphere (SCI or SCE), a single angle, or one of the kinds
    /// named by text.
    /// </summary>
    public class GeometryChoiceType : ElementBase
    {
        public enum elmx_chosen
        {
            elmx_none,
            elmx_Sphere,
            elmx_SingleAngle,
            elmx_MultiAngle,
            elmx_Other,
            elmx_SpecialMeasurement,
        }

        public enum Eenum_SphereGeometry
        {
            eenum_SCI,
            eenum_SCE,
        }

        public Eenum_SphereGeometry Sphere;
        public SingleAngleType SingleAngle;
        public string MultiAngle;
        public string Other;
        public string SpecialMeasurement;

        private static readonly string[] Choices = { "Sphere", "SingleAngle", "MultiAngle", "Other", "SpecialMeasurement" };

        protected override string[] Required
        {
            get { return new[] { getchosen() == elmx_chosen.elmx_none ? "SingleAngle" : Choices[(int)getchosen() - 1] }; }
        }

        public elmx_chosen getchosen()
        {
            int index = Array.FindIndex(Choices, IsPresent);
            return (elmx_chosen)(index + 1);
        }

        public Eenum_SphereGeometry getenum_SphereGeometry()
        {
            return Sphere;
        }

        public void assign_SingleAngle(SingleAngleType value)
        {
            foreach (string choice in Choices)
            {
                Unset(choice);
            }
            Assign("SingleAngle", value);
        }
    }

    public class GeometryChoice : GeometryChoiceType
    {
    }

    public class SingleAngleType : ElementBase
    {
        public enum Eenum_SingleAngleConfiguration
        {
            O45,
        }

        public double IlluminationAngle;
        public double MeasurementAngle;
        public Eenum_SingleAngleConfiguration SingleAngleConfiguration;

        protected override string[] Required
        {
            get { return new[] { "IlluminationAngle", "MeasurementAngle" }; }
        }

        public elmx_error set_IlluminationAngle(double value)
        {
            return Set("IlluminationAngle", value);
        }

        public elmx_error set_MeasurementAngle(double value)
        {
            return Set("MeasurementAngle", value);
        }

        public bool setenum_SingleAngleConfiguration(Eenum_SingleAngleConfiguration value)
        {
            return SetEnum("SingleAngleConfiguration", value);
        }
    }

    public class WavelengthRange : ElementBase
    {
        public ushort StartWL;
        public short Increment;

        protected override string[] Required
        {
            get { return new[] { "StartWL", "Increment" }; }
        }

        public elmx_error set_StartWL(ushort value)
        {
            return Set("StartWL", value);
        }

        public elmx_error set_Increment(short value)
        {
            return Set("Increment", value);
        }
    }

    public class Device : ElementBase
    {
        public bool DevicePolarization;
        public DeviceIllumination DeviceIllumination;
        public DeviceFilter DeviceFilter;

        public elmx_error set_DevicePolarization(bool value)
        {
            return Set("DevicePolarization", value);
        }

        public bool isset_DevicePolarization()
        {
            return IsPresent("DevicePolarization");
        }

        public void assign_DeviceIllumination(DeviceIllumination value)
        {
            Assign("DeviceIllumination", value);
        }

        public bool isset_DeviceIllumination()
        {
            return IsPresent("DeviceIllumination");
        }

        public void assign_DeviceFilter(DeviceFilter value)
        {
            Assign("DeviceFilter", value);
        }

        public bool isset_DeviceFilter()
        {
            return IsPresent("DeviceFilter");
        }
    }

    public class DeviceIllumination : ElementBase
    {
        public enum Eenum_DeviceIllumination
        {
            NONE,
            OPAQUE,
            UVCUT_CALIB,
            UV_CONST,
            eenum_UV,
            eenum_VISOnly,
            eenum_UVPlusVIS,
        }

        public Eenum_DeviceIllumination Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public bool setenum_DeviceIllumination(Eenum_DeviceIllumination value)
        {
            return SetEnum("Value", value);
        }

        public Eenum_DeviceIllumination getenum_DeviceIllumination()
        {
            return Value;
        }
    }

    public class DeviceFilterType : ElementBase
    {
        public enum Eenum_DeviceFilterType
        {
            eenum_Unfiltered,
            eenum_UVCutFilter,
            Polarizer,
            // Two names for one filter each: UV included with no filter, and the UV-cut filter.
            UVInStd = eenum_Unfiltered,
            UVCut = eenum_UVCutFilter,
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
            return SetEnum("Value", value);
        }

        public Eenum_DeviceFilterType getenum_DeviceFilterType()
        {
            return Value;
        }
    }

    public class TristimulusSpec : ElementBase
    {
        public enum Eenum_Method
        {
            CIE,
        }

        public Observer Observer;
        public anon_Illuminant anon_Illuminant;
        public Eenum_Method Method;

        protected override string[] Required
        {
            get { return new[] { "Observer", "anon_Illuminant", "Method" }; }
        }

        public void assign_Observer(Observer value)
        {
            Assign("Observer", value);
        }

        public void assign_anon_Illuminant(anon_Illuminant value)
        {
            Assign("anon_Illuminant", value);
        }

        public bool setenum_Method(Eenum_Method value)
        {
            return SetEnum("Method", value);
        }
    }

    public class Observer : ElementBase
    {
        public enum Eenum_Observer
        {
            eenum_Unknown,
            eenum_O2,
            eenum_O10,
        }

        public Eenum_Observer Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public bool setenum_Observer(Eenum_Observer value)
        {
            return SetEnum("Value", value);
        }

        public Eenum_Observer getenum_Observer()
        {
            return Value;
        }
    }

    public class anon_Illuminant : ElementBase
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

    public class Illuminant : ElementBase
    {
        public enum Eenum_Illuminant
        {
            eenum_Unknown,
            eenum_A,
            eenum_B,
            eenum_C,
            eenum_D50,
            eenum_D65,
            eenum_D75,
            eenum_F2,
            eenum_F7,
            eenum_F11,
        }

        public Eenum_Illuminant Value;

        protected override string[] Required
        {
            get { return new[] { "Value" }; }
        }

        public bool setenum_Illuminant(Eenum_Illuminant value)
        {
            return SetEnum("Value", value);
        }

        public Eenum_Illuminant getenum_Illuminant()
        {
            return Value;
        }
    }
}
