// Stand-in of the measuring application's automation server (a host program that can't run
// here). It answers the late-bound calls of DataPageStats from a part program kept in an XML
// file that the environment variable PCDLRN_PART_PROGRAM names; see SamplePartProgram.xml.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace PCDLRN
{
    [ProgId("PCDLRN.Application")]
    public class Application
    {
        /// <summary>
        /// Null when no part program is set or its file is missing.
        /// </summary>
        public object ActivePartProgram
        {
            get
            {
                string file = Environment.GetEnvironmentVariable("PCDLRN_PART_PROGRAM");
                if (String.IsNullOrEmpty(file) || !File.Exists(file))
                {
                    return null;
                }
                return new PartProgram(file);
            }
        }
    }

    public class PartProgram
    {
        internal readonly XElement Root;
        private readonly string _file;

        public PartProgram(string file)
        {
            _file = System.IO.Path.GetFullPath(file);
            Root = XElement.Load(_file);
        }

        public string PartName { get { return (string)Root.Attribute("PartName"); } }
        public string Path { get { return System.IO.Path.GetDirectoryName(_file) + System.IO.Path.DirectorySeparatorChar; } }
        public string Name { get { return (string)Root.Attribute("Name"); } }
        public Commands Commands { get { return new Commands(this); } }
    }

    public class Commands
    {
        private readonly PartProgram _program;

        public Commands(PartProgram program)
        {
            _program = program;
        }

        /// <summary>
        /// One-based, as in the application.
        /// </summary>
        public Command Item(int index)
        {
            return new Command(_program, index - 1);
        }

        /// <summary>
        /// Empty in this stub, so nothing moves, unlike the application, where it sets the point
        /// after which new commands are inserted.
        /// </summary>
        public void InsertionPointAfter(object command)
        {
        }
    }

    /// <summary>
    /// A Command element, or one of its Instance children for a looped run.
    /// </summary>
    public class Command
    {
        private readonly PartProgram _program;
        private int _position;
        private XElement _element;

        public Command(PartProgram program, int position)
        {
            _program = program;
            _position = position;
            _element = program.Root.Elements("Command").ElementAt(position);
        }

        private Command(PartProgram program, int position, XElement element)
        {
            _program = program;
            _position = position;
            _element = element;
        }

        public int Type { get { return (int)_element.Attribute("Type"); } }
        public int Count { get { return (int?)_element.Attribute("Count") ?? 1; } }
        public string ID { get { return (string)_element.Attribute("ID") ?? ""; } }
        public int Feature { get { return (int?)_element.Attribute("Feature") ?? 0; } }

        /// <summary>
        /// Moves this object to the next command of the program; false at the end.
        /// </summary>
        public bool Next()
        {
            XElement next = _program.Root.Elements("Command").ElementAtOrDefault(_position + 1);
            if (next == null)
            {
                return false;
            }
            _position++;
            _element = next;
            return true;
        }

        /// <summary>
        /// Looped run n: 1 is the command itself, n > 1 its (n-1)th Instance child.
        /// </summary>
        public Command Item(int index)
        {
            XElement command = _element.Parent.Name == "Command" ? _element.Parent : _element;
            XElement instance = index == 1 ? command : command.Elements("Instance").ElementAtOrDefault(index - 2);
            return instance == null ? null : new Command(_program, _position, instance);
        }

        public string GetText(int dataType, int index)
        {
            XElement text = _element.Elements("Text").FirstOrDefault(t => (int)t.Attribute("Type") == dataType && (int)t.Attribute("Index") == index);
            return text == null ? "" : text.Value;
        }

        public int GetFieldValue(int dataType, int index)
        {
            return int.Parse(GetText(dataType, index));
        }

        public int GetDataTypeCount(int dataType)
        {
            return _element.Elements("Text").Count(t => (int)t.Attribute("Type") == dataType);
        }

        public DimensionCommand DimensionCommand { get { return new DimensionCommand(this, _element.Element("Dimension")); } }
        public AlignmentCommand AlignmentCommand { get { return new AlignmentCommand(_element.Element("Alignment")); } }
        public TraceFieldCommand TraceFieldCommand { get { return new TraceFieldCommand(_element.Element("TraceField")); } }
    }

    public class DimensionCommand
    {
        private readonly XElement _element;

        public DimensionCommand(Command parent, XElement element)
        {
            Parent = parent;
            _element = element;
        }

        public Command Parent { get; private set; }
        public string AxisLetter { get { return (string)_element.Attribute("AxisLetter") ?? ""; } }
        public double Nominal { get { return (double?)_element.Attribute("Nominal") ?? 0; } }
        public double Measured { get { return (double?)_element.Attribute("Measured") ?? 0; } }
        public double Plus { get { return (double?)_element.Attribute("Plus") ?? 0; } }
        public double Minus { get { return (double?)_element.Attribute("Minus") ?? 0; } }
        public string Feat1 { get { return (string)_element.Attribute("Feat1") ?? ""; } }
        public string Feat2 { get { return (string)_element.Attribute("Feat2") ?? ""; } }
    }

    public class AlignmentCommand
    {
        private readonly XElement _element;

        public AlignmentCommand(XElement element)
        {
            _element = element;
        }

        public Matrix MachineToPartMatrix { get { return new Matrix(_element.Element("MachineToPartMatrix")); } }
        public Matrix CadToPartMatrix { get { return new Matrix(_element.Element("CadToPartMatrix")); } }
    }

    public class Matrix
    {
        private readonly XElement _element;

        public Matrix(XElement element)
        {
            _element = element;
        }

        public Vector PrimaryAxis { get { return new Vector(_element.Element("PrimaryAxis")); } }
        public Vector SecondaryAxis { get { return new Vector(_element.Element("SecondaryAxis")); } }
        public Vector TertiaryAxis { get { return new Vector(_element.Element("TertiaryAxis")); } }
        public Vector Offset { get { return new Vector(_element.Element("Offset")); } }
    }

    /// <summary>
    /// An axis (I, J, K) or a point (X, Y, Z).
    /// </summary>
    public class Vector
    {
        private readonly XElement _element;

        public Vector(XElement element)
        {
            _element = element;
        }

        public double I { get { return (double)_element.Attribute("I"); } }
        public double J { get { return (double)_element.Attribute("J"); } }
        public double K { get { return (double)_element.Attribute("K"); } }
        public double X { get { return (double)_element.Attribute("X"); } }
        public double Y { get { return (double)_element.Attribute("Y"); } }
        public double Z { get { return (double)_element.Attribute("Z"); } }
    }

    public class TraceFieldCommand
    {
        private readonly XElement _element;

        public TraceFieldCommand(XElement element)
        {
            _element = element;
        }

        public string Name { get { return (string)_element.Attribute("Name"); } }
        public string Value { get { return (string)_element.Attribute("Value"); } }
    }
}
