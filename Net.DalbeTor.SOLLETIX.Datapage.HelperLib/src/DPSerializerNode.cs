using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Kinds of saved file; the root element of a saved file is named after it.
    /// </summary>
    public enum DPFileType
    {
        SavedReport,
    }

    public enum DPSerializeMode
    {
        Load,
        Save,
    }

    /// <summary>
    /// One element of a saved file. An object is saved as an element named after its type, with
    /// its CLR namespace in the Namespace attribute; public read/write properties that convert
    /// to text become attributes, other non-null ones child elements named after the property
    /// that hold the saved value.
    /// </summary>
    public class DPSerializerNode : IDisposable
    {
        private readonly DPSerializer _serializer;
        private readonly XElement _element;

        public DPSerializerNode(DPSerializer serializer, string name)
            : this(serializer, new XElement(name))
        {
        }

        public DPSerializerNode(DPSerializer serializer, XElement element)
        {
            _serializer = serializer;
            _element = element;
        }

        public XElement CurrentElement
        {
            get { return _element; }
        }

        public string NodeName
        {
            get { return _element.Name.LocalName; }
        }

        public List<DPSerializerNode> SubSerializerNodes
        {
            get { return _element.Elements().Select(e => new DPSerializerNode(_serializer, e)).ToList(); }
        }

        public DPSerializerNode CreateSubSerializeNode(string name)
        {
            DPSerializerNode node = new DPSerializerNode(_serializer, name);
            _element.Add(node.CurrentElement);
            return node;
        }

        /// <summary>
        /// Values equal to their default are not written.
        /// </summary>
        public void SaveData_Int(string name, int value, int defaultValue)
        {
            if (value != defaultValue)
            {
                _element.SetAttributeValue(name, value);
            }
        }

        public void SaveData_Boolean(string name, bool value, bool defaultValue)
        {
            if (value != defaultValue)
            {
                _element.SetAttributeValue(name, value);
            }
        }

        public int LoadData_Int(string name, int defaultValue)
        {
            return (int?)_element.Attribute(name) ?? defaultValue;
        }

        public bool LoadData_Boolean(string name, bool defaultValue)
        {
            return (bool?)_element.Attribute(name) ?? defaultValue;
        }

        public void Save(object obj)
        {
            _element.Add(CreateElement(obj));
        }

        private static XElement CreateElement(object obj)
        {
            Type type = obj.GetType();
            XElement element = new XElement(type.Name, new XAttribute("Namespace", type.Namespace));
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!property.CanRead || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                object value = property.GetValue(obj, null);
                if (value == null)
                {
                    continue;
                }
                TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                if (converter.CanConvertFrom(typeof(string)))
                {
                    element.SetAttributeValue(property.Name, converter.ConvertToInvariantString(value));
                }
                else
                {
                    element.Add(new XElement(property.Name, CreateElement(value)));
                }
            }
            return element;
        }

        /// <summary>
        /// Creates the object that this element holds again. Its type is looked up in the
        /// assemblies loaded into the application domain.
        /// </summary>
        public object Load()
        {
            string typeName = (string)_element.Attribute("Namespace") + "." + NodeName;
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(typeName)).First(t => t != null);
            object obj = Activator.CreateInstance(type);
            foreach (XAttribute attribute in _element.Attributes().Where(a => a.Name != "Namespace"))
            {
                PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
                property.SetValue(obj, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Value), null);
            }
            foreach (XElement child in _element.Elements())
            {
                type.GetProperty(child.Name.LocalName).SetValue(obj, new DPSerializerNode(_serializer, child.Elements().First()).Load(), null);
            }
            return obj;
        }

        public void Dispose()
        {
        }
    }
}
