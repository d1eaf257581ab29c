// Part of the stand-ins for the generated CxF2 and CxF3 XML bindings (com.colorexchangeformat.v2
// and .v3), which are not in the repository: the common element that the binding classes derive
// from. Each element is an XML element named after its member; simple values are attributes,
// child elements and lists of them are child elements, and a list of numbers is the text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace StandIns.Binding
{
    /// <summary>
    /// A value that is written as text, such as a date.
    /// </summary>
    public interface ITextValue
    {
        string ToText();
        void FromText(string text);
    }

    /// <summary>
    /// Outcome of loading a document, mapped by each binding onto its own error enum.
    /// </summary>
    public enum LoadResult
    {
        Ok,
        FileNotFound,
        ParseError,
        WrongDocument,
        OccurrenceViolation,
    }

    public abstract class BindingElement
    {
        private readonly HashSet<string> _set = new HashSet<string>();
        private bool _nil;

        /// <summary>
        /// Members that must be present for is_occurs_ok; a list must hold at least one item.
        /// </summary>
        protected virtual string[] Required
        {
            get { return new string[0]; }
        }

        public bool is_occurs_ok()
        {
            return _nil || Required.All(IsPresent);
        }

        /// <summary>
        /// Marks the element as nil: present but empty, as when it refers to its parent's.
        /// </summary>
        protected void SetNil()
        {
            _nil = true;
        }

        /// <summary>
        /// Stores a value in the member of that name and marks it as set.
        /// </summary>
        protected T Assign<T>(string name, T value)
        {
            Field(name).SetValue(this, value);
            _set.Add(name);
            return value;
        }

        protected void Unset(string name)
        {
            FieldInfo field = Field(name);
            field.SetValue(this, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            _set.Remove(name);
        }

        protected bool IsPresent(string name)
        {
            object value = Field(name).GetValue(this);
            IList list = value as IList;
            if (list != null)
            {
                return list.Count > 0;
            }
            return value != null && (_set.Contains(name) || !value.GetType().IsValueType);
        }

        /// <summary>
        /// Puts an item into a list at index: at the end when index is the count, else in place.
        /// </summary>
        protected static bool PutAt<T>(List<T> list, uint index, T item, bool insert)
        {
            if (index > list.Count)
            {
                return false;
            }
            if (insert || index == list.Count)
            {
                list.Insert((int)index, item);
            }
            else
            {
                list[(int)index] = item;
            }
            return true;
        }

        private FieldInfo Field(string name)
        {
            return Fields(GetType()).First(f => f.Name == name);
        }

        private static IEnumerable<FieldInfo> Fields(Type type)
        {
            if (type == typeof(BindingElement))
            {
                return Enumerable.Empty<FieldInfo>();
            }
            return Fields(type.BaseType).Concat(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
        }

        public XElement ToXml(XName name)
        {
            XElement element = new XElement(name);
            if (_nil)
            {
                element.SetAttributeValue("nil", "true");
            }
            foreach (FieldInfo field in Fields(GetType()))
            {
                if (!IsPresent(field.Name))
                {
                    continue;
                }
                XName childName = name.Namespace + field.Name;
                object value = field.GetValue(this);
                BindingElement child = value as BindingElement;
                if (child != null)
                {
                    element.Add(child.ToXml(childName));
                }
                else if (value is List<double>)
                {
                    element.Add(string.Join(" ", ((List<double>)value).Select(d => d.ToString("R", CultureInfo.InvariantCulture))));
                }
                else if (value is IList)
                {
                    foreach (object item in (IList)value)
                    {
                        child = item as BindingElement;
                        element.Add(child != null ? child.ToXml(childName) : new XElement(childName, ToText(item)));
                    }
                }
                else
                {
                    element.SetAttributeValue(field.Name, ToText(value));
                }
            }
            return element;
        }

        /// <summary>
        /// Fills the members from an element; a value that doesn't fit its member throws.
        /// </summary>
        public void FromXml(XElement element)
        {
            _nil = (string)element.Attribute("nil") == "true";
            foreach (FieldInfo field in Fields(GetType()))
            {
                Type type = field.FieldType;
                XName childName = element.Name.Namespace + field.Name;
                if (type == typeof(List<double>))
                {
                    string text = string.Concat(element.Nodes().OfType<XText>().Select(t => t.Value));
                    ((List<double>)field.GetValue(this)).AddRange(text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => double.Parse(s, CultureInfo.InvariantCulture)));
                }
                else if (typeof(IList).IsAssignableFrom(type))
                {
                    IList list = (IList)field.GetValue(this);
                    foreach (XElement child in element.Elements(childName))
                    {
                        list.Add(FromXml(type.GetGenericArguments()[0], child));
                    }
                }
                else if (typeof(BindingElement).IsAssignableFrom(type))
                {
                    XElement child = element.Element(childName);
                    if (child != null)
                    {
                        Assign(field.Name, FromXml(type, child));
                    }
                }
                else if (element.Attribute(field.Name) != null)
                {
                    Assign(field.Name, FromText(type, element.Attribute(field.Name).Value));
                }
            }
        }

        private static object FromXml(Type type, XElement element)
        {
            if (!typeof(BindingElement).IsAssignableFrom(type))
            {
                return FromText(type, element.Value);
            }
            BindingElement child = (BindingElement)Activator.CreateInstance(type);
            child.FromXml(element);
            return child;
        }

        private static string ToText(object value)
        {
            ITextValue textValue = value as ITextValue;
            if (textValue != null)
            {
                return textValue.ToText();
            }
            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static object FromText(Type type, string text)
        {
            if (typeof(ITextValue).IsAssignableFrom(type))
            {
                ITextValue value = (ITextValue)Activator.CreateInstance(type);
                value.FromText(text);
                return value;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Loads a document whose root must be rootName; any failure is a result, never a throw.
        /// </summary>
        protected LoadResult Load(Func<XDocument> read, XName rootName)
        {
            XDocument document;
            try
            {
                document = read();
            }
            catch (System.IO.IOException)
            {
                return LoadResult.FileNotFound;
            }
            catch (Exception e) when (e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return LoadResult.FileNotFound;
            }
            catch (System.Xml.XmlException)
            {
                return LoadResult.ParseError;
            }
            if (document.Root == null || document.Root.Name != rootName)
            {
                return LoadResult.WrongDocument;
            }
            try
            {
                FromXml(document.Root);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException)
            {
                return LoadResult.ParseError;
            }
            return IsValidTree() ? LoadResult.Ok : LoadResult.OccurrenceViolation;
        }

        /// <summary>
        /// is_occurs_ok of this element and of every element below it.
        /// </summary>
        private bool IsValidTree()
        {
            return is_occurs_ok() && Fields(GetType()).Select(f => f.GetValue(this)).All(value =>
                value is BindingElement ? ((BindingElement)value).IsValidTree()
                : !(value is IList) || ((IList)value).OfType<BindingElement>().All(e => e.IsValidTree()));
        }

        protected bool Save(string fileName, XName rootName)
        {
            try
            {
                new XDocument(ToXml(rootName)).Save(fileName);
                return true;
            }
            catch (Exception e) when (e is System.IO.IOException || e is UnauthorizedAccessException || e is ArgumentException)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// A date and time with an offset from UTC, written in ISO 8601.
    /// </summary>
    public class DateTimeValue : ITextValue
    {
        public int year;
        public uint month;
        public uint day;
        public uint hours;
        public uint mins;
        public int secs;
        public bool is_utc;
        private int _offsetHours;
        private uint _offsetMinutes;

        public void set_offset(int offsetHours, uint offsetMinutes)
        {
            is_utc = false;
            _offsetHours = offsetHours;
            _offsetMinutes = offsetMinutes;
        }

        public string ToText()
        {
            string text = string.Format(CultureInfo.InvariantCulture, "{0:0000}-{1:00}-{2:00}T{3:00}:{4:00}:{5:00}", year, month, day, hours, mins, secs);
            if (is_utc)
            {
                return text + "Z";
            }
            return text + string.Format(CultureInfo.InvariantCulture, "{0}{1:00}:{2:00}", _offsetHours < 0 ? "-" : "+", Math.Abs(_offsetHours), _offsetMinutes);
        }

        public void FromText(string text)
        {
            DateTimeOffset value = DateTimeOffset.Parse(text, CultureInfo.InvariantCulture);
            year = value.Year;
            month = (uint)value.Month;
            day = (uint)value.Day;
            hours = (uint)value.Hour;
            mins = (uint)value.Minute;
            secs = value.Second;
            is_utc = text.EndsWith("Z");
            _offsetHours = value.Offset.Hours;
            _offsetMinutes = (uint)Math.Abs(value.Offset.Minutes);
        }
    }
}
