/*
 * Writes a list of objects to XML and reads them back, with DPSerializerNode handling each object.
 * Saving builds a root named after the file type, opens GlobalObjects and GlobalResources nodes
 * while the objects are written, then swaps each distinct Namespace attribute value for a short
 * alias and appends a Namespace element mapping the aliases back. Loading first restores the real
 * namespaces from that element, then reads the file type, global nodes, version and flag. Each
 * remaining child of the root becomes one loaded object. The static constructor first loads the
 * assemblies referenced by those already loaded.
 */
using System.Windows;
using System.ComponentModel;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.IO;
using System.Xml.Schema;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// 序列化关键类
    /// </summary>
    public class DPSerializer
    {
        /// <summary>
        /// Written as "Version" on save. Overwritten from the file on load, and kept when the file
        /// has no value.
        /// </summary>
        private int _version = 1;
        private DPFileType _fileType = DPFileType.SavedReport;
        private DPSerializeMode _mode = DPSerializeMode.Load;
        /// <summary>
        /// Written on save and read back on load; nothing shown here sets it otherwise.
        /// </summary>
        private bool _IsISerializableObject = false;
        private object _extraData = null;

        /// <summary>
        /// Set while saving and loading so nodes can reach the shared sections through this
        /// serializer. After a save these fields still point to nodes their using blocks have
        /// disposed.
        /// </summary>
        private DPSerializerNode _globalObjectNode;
        private DPSerializerNode _globalResourceNode;

        /// <summary>
        /// Runs once per AppDomain. For each assembly loaded at that moment, it loads every
        /// referenced assembly whose full name is not yet known. Assemblies loaded here are not
        /// scanned themselves, because GetAssemblies returns a snapshot array.
        /// </summary>
        static DPSerializer()
        {
            var referencedAssys = AppDomain.CurrentDomain.GetAssemblies().Select(p => p.FullName).ToList();

            foreach (Assembly assy in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    foreach (AssemblyName refAssyName in assy.GetReferencedAssemblies())
                    {
                        // Full names are compared exactly, so a different version of an already
                        // loaded assembly still counts as new and is loaded.
                        if (referencedAssys.IndexOf(refAssyName.FullName) == -1)
                        {
                            AppDomain.CurrentDomain.Load(refAssyName);
                            referencedAssys.Add(refAssyName.FullName);
                        }
                    }
                }
                catch(Exception ex)
                {
                    // A failure ends the scan of this assembly's remaining references; the loop
                    // then moves on to the next assembly only if ExceptionHandler returns.
                    ExceptionHandler.ThrowException(ex);
                }
            }
        }

        public int Version
        {
            get
            {
                return _version;
            }
            set
            {
                _version = value;
            }
        }

        public DPFileType FileType
        {
            get
            {
                return _fileType;
            }
            set
            {
                _fileType = value;
            }
        }

        public DPSerializeMode Mode
        {
            get
            {
                return _mode;
            }
            set
            {
                _mode = value;
            }
        }

        public DPSerializerNode GlobalObjectNode
        {
            get
            {
                return _globalObjectNode;
            }
            set
            {
                _globalObjectNode = value;
            }
        }

        public DPSerializerNode GlobalResourceNode
        {
            get
            {
                return _globalResourceNode; 
            }
            set
            {
                _globalResourceNode = value;
            }
        }

        public object ExtraData
        {
            get
            {
                return _extraData;
            }
            set
            {
                _extraData = value;
            }
        }

        /// <summary>
        /// The root element is named after _fileType, which lets Load parse the file type back from
        /// the root name. Returns false only if ExceptionHandler returns after a failure.
        /// </summary>
        public bool Save(string xmlFile, Object[] objects)
        {
            try
            {
                _mode = DPSerializeMode.Save;

                using (DPSerializerNode serializerNode = new DPSerializerNode(this, _fileType.ToString()))
                {
                    ////generate xml file
                    var xmlObj = CreateXmlObj(objects, serializerNode);

                    //save to file
                    SaveToFile(xmlObj, xmlFile);
                }
                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
                return false;
            }
        }

        /// <summary>
        /// The global nodes are created and stored before any object is saved, so objects being
        /// written can add to them through GlobalObjectNode and GlobalResourceNode. Both nodes are
        /// disposed before this returns.
        /// </summary>
        public XElement CreateXmlObj(Object[] objects, DPSerializerNode thisNode)
        {
            using (DPSerializerNode globalObjects = _globalObjectNode = thisNode.CreateSubSerializeNode("GlobalObjects"))
            {
                using (DPSerializerNode globalResources = _globalResourceNode = thisNode.CreateSubSerializeNode("GlobalResources"))
                {
                    thisNode.SaveData_Int("Version", _version, 0);
                    thisNode.SaveData_Boolean("IsSerializableObject", _IsISerializableObject,false);

                    foreach (Object obj in objects)
                    {
                        // Each object is saved as a child of the root, after the version and flag
                        // entries.
                        thisNode.Save(obj);
                    }
                }

                return thisNode.CurrentElement;
            }
        }

        /// <summary>
        ///  生成xml对象，并转换成文件
        /// </summary>
        private void SaveToFile(XElement NodeElement, string xmlFile)
        {
            //2013.10 对能复用的namespace进行替换，避免生成namespace越来越多；主要是用于当场景中调用多个定义对象的dll文件时
            NamespaceCollection(NodeElement);

            // Namespace values must already be aliased at this point, because the Namespace
            // mapping element is appended to NodeElement before the document is written.
            XDocument doc = new XDocument();
            doc.Add(NodeElement);
            doc.Save(xmlFile);
        }

        /// <summary>
        /// Runs two passes over the descendants. The first gives aliases in document order: "A.B",
        /// "C.D", "A.B" map to Namespace0, Namespace1, Namespace0. The second rewrites each value
        /// to its alias. The root's own attributes are not touched.
        /// </summary>
        public static void NamespaceCollection(XElement NodeElement)
        {
            Dictionary<string, string> dictNamespace = new Dictionary<string, string>();
            Dictionary<string, string> dictAssembly = new Dictionary<string, string>();

            //获取现有文档的namespace
            var nodesList = NodeElement.Descendants();

            int index = 0;

            foreach (XElement node in nodesList)
            {
                if (node.Attribute("Namespace") != null)
                {
                    string value = node.Attribute("Namespace").Value;

                    if (!dictNamespace.ContainsKey(value))
                    {
                        string key = "Namespace" + index;
                        dictNamespace.Add(value, key);
                        index++;
                    }
                }
            }

            //对Namespace替换成统一的Namespace0*的形式
            foreach (XElement node in nodesList)
            {
                if (node.Attribute("Namespace") != null)
                {
                    string nameSpaceVal = node.Attribute("Namespace").Value;

                    string unifyVal = dictNamespace[nameSpaceVal];

                    node.Attribute("Namespace").Value = unifyVal;
                }
            }

            //生成Namespace
            {
                XElement namespaceNode = new XElement("Namespace");

                for (int ii = 0; ii < dictNamespace.Count; ii++)
                {
                    // Each attribute takes the key and value of the same entry, Namespace0="A.B",
                    // so NamespaceDistribute can map back whatever the attribute order.
                    namespaceNode.Add(new XAttribute(dictNamespace.ElementAt(ii).Value, dictNamespace.ElementAt(ii).Key));
                }

                NodeElement.Add(namespaceNode);

            }
        }

        /// <summary>
        ///  每一次加载不同的dll之前，先要加载namespace列表，将alias和真实dll的script namespace做mapping
        /// </summary>
        /// <param name="NodeElement"></param>
        public static void NamespaceDistribute(XElement NodeElement)
        {
            // Must run before the nodes are read, because DPSerializerNode would otherwise see the
            // aliases instead of the real namespaces.
            ChangeAttribute(NodeElement, "Namespace");
        }

        /// <summary>
        /// Builds an alias-to-original map from the attributes of the child element named
        /// AttributeName, then rewrites that attribute on every descendant element. Nothing changes
        /// when the mapping element is absent. An alias missing from the map makes the dictionary
        /// lookup throw. The mapping element itself stays in the tree, and Load skips it by name.
        /// </summary>
        private static void ChangeAttribute(XElement NodeElement, string AttributeName)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            XElement namespaceNode = NodeElement.Element(AttributeName);

            if (namespaceNode != null)
            {
                foreach (XAttribute attr in namespaceNode.Attributes())
                {
                    string orignalVal = attr.Value; //Namespace0,1，2...
                    string destinVal = attr.Name.LocalName;

                    dict.Add(destinVal, orignalVal);
                }


                foreach (XNode node in NodeElement.DescendantNodes())
                {
                    XElement element = node as XElement;

                    if (element != null && element.Attribute(AttributeName) != null)
                    {
                        string oldValue = element.Attribute(AttributeName).Value;
                        string newValue = dict[oldValue];

                        element.Attribute(AttributeName).Value = newValue;
                    }
                }
            }
        }

        public bool Load(String xmlFile, List<Object> objects)
        {
            // With DTDs prohibited and no resolver, a file containing a DOCTYPE fails to parse and
            // no external resources are fetched. Whitespace-only text is dropped while reading.
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;
            settings.IgnoreWhitespace = true;

            XDocument doc;

            // Parse errors here are outside any try block, so they reach the caller instead of
            // returning false.
            using (XmlReader xmlReader = XmlReader.Create(xmlFile, settings))
            {
                doc = XDocument.Load(xmlReader);
            }

            if (doc.Root == null)
            {
                return false;
            }

            NamespaceDistribute(doc.Root);

            return Load(doc.Root, objects);
        }

        public bool Load(XElement xmlElement, List<Object> objects)
        {
            try
            {
                // A null node means parsing the root failed, so false is returned before any
                // object is added.
                var serializerNode = Load(xmlElement);
                if (serializerNode == null)
                {
                    return false;
                }

                foreach (DPSerializerNode thisNode in serializerNode.SubSerializerNodes)
                {
                    // These names are the bookkeeping sections; every other child of the root is
                    // one saved object.
                    if (thisNode.NodeName != "GlobalObjects" &&
                        thisNode.NodeName != "GlobalResources" &&
                        thisNode.NodeName != "Namespace" &&
                        thisNode.NodeName != "Assembly")
                    {
                        Object loadedObject = thisNode.Load();

                        // Nodes that load to null are skipped, so objects can end up with fewer
                        // entries than there are children.
                        if (loadedObject != null)
                        {
                            objects.Add(loadedObject);
                        }
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
                return false;
            }
        }
        
        public DPSerializerNode Load(XElement xmlElement)
        {
            try
            {
                _mode = DPSerializeMode.Load;

                if (xmlElement == null)
                {
                    return null;
                }

                DPSerializerNode serializerNode = new DPSerializerNode(this, xmlElement);

                // The root's name must be a DPFileType member name, for example "SavedReport". Any
                // other name makes the converter throw, and the method returns null if
                // ExceptionHandler returns.
                _fileType = (DPFileType)TypeDescriptor.GetConverter(typeof(DPFileType)).ConvertFromInvariantString(serializerNode.NodeName);

                // Either global node is null when the file lacks that section.
                _globalObjectNode = serializerNode.SubSerializerNodes.Find(p => p.NodeName == "GlobalObjects");
                _globalResourceNode = serializerNode.SubSerializerNodes.Find(p => p.NodeName == "GlobalResources");

                _version = serializerNode.LoadData_Int("Version", _version);

                _IsISerializableObject = serializerNode.LoadData_Boolean("IsSerializableObject", _IsISerializableObject);

                return serializerNode;
            }
            catch (Exception ex)
            {
                ExceptionHandler.ThrowException(ex);
                return null;
            }
        }

        public DPSerializerNode Load(Stream stream)
        {
            // Unlike the file overload, this uses default reader settings, so whitespace is kept.
            // The reader is not disposed here, and the stream is left open for the caller.
            XmlReader xmlReader = XmlReader.Create(stream); //因为创建的xml文档不是独占

            XDocument doc = XDocument.Load(xmlReader);

            if (doc.Root == null)
            {
                return null;
            }

            NamespaceDistribute(doc.Root);

            return Load(doc.Root);
        }
    }

}
