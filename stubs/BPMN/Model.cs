// Replacement for the BPMN model library that no registry here serves. It holds only the members
// that PJMTool calls: it reads a BPMN 2.0 XML file, finds its elements and the shapes and edges of
// its diagrams, and draws a plain picture of them in place of a real renderer.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;

namespace BPMN
{
    /// <summary>
    /// Attributes of an element by local name; a missing attribute reads as an empty string.
    /// </summary>
    public class AttributeMap : Dictionary<string, string>
    {
        public new string this[string name]
        {
            get
            {
                string value;
                return TryGetValue(name, out value) ? value : "";
            }
            set { base[name] = value; }
        }
    }

    /// <summary>
    /// Child elements by local name; a name with no children reads as null.
    /// </summary>
    public class ElementMap : Dictionary<string, List<Element>>
    {
        public new List<Element> this[string name]
        {
            get
            {
                List<Element> children;
                TryGetValue(name, out children);
                return children;
            }
        }
    }

    public class Element
    {
        public string TypeName;
        public string ID;
        public AttributeMap Attributes = new AttributeMap();
        public ElementMap Elements = new ElementMap();
    }

    public class Shape
    {
        public string ElementRef;
        public List<Rectangle> Bounds = new List<Rectangle>();
    }

    public class Edge
    {
        public string ElementRef;
        public List<Point> Waypoints = new List<Point>();
    }

    public class Diagram
    {
        public List<Shape> Shapes = new List<Shape>();
        public List<Edge> Edges = new List<Edge>();
    }

    public class Model
    {
        /// <summary>
        /// Every element of the file in document order, nested ones included.
        /// </summary>
        public List<Element> Elements = new List<Element>();
        public List<Diagram> Diagrams = new List<Diagram>();
        private Dictionary<string, Element> byId = new Dictionary<string, Element>();

        public static Model Read(string path)
        {
            XmlDocument document = new XmlDocument();
            document.Load(path);
            Model model = new Model();
            model.add(document.DocumentElement);
            foreach (XmlElement diagram in document.GetElementsByTagName("BPMNDiagram", "*"))
            {
                model.Diagrams.Add(readDiagram(diagram));
            }
            return model;
        }

        private Element add(XmlElement node)
        {
            Element element = new Element();
            element.TypeName = node.LocalName;
            Elements.Add(element);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                element.Attributes[attribute.LocalName] = attribute.Value;
            }
            string text = "";
            foreach (XmlNode child in node.ChildNodes)
            {
                XmlElement childElement = child as XmlElement;
                if (childElement == null)
                {
                    if (child is XmlText || child is XmlCDataSection)
                    {
                        text += child.Value;
                    }
                    continue;
                }
                if (element.Elements[childElement.LocalName] == null)
                {
                    element.Elements.Add(childElement.LocalName, new List<Element>());
                }
                element.Elements[childElement.LocalName].Add(add(childElement));
            }
            element.Attributes["Value"] = text.Trim();
            if (node.HasAttribute("id"))
            {
                element.ID = node.GetAttribute("id");
                byId[element.ID] = element;
            }
            return element;
        }

        private static Diagram readDiagram(XmlElement diagramNode)
        {
            Diagram diagram = new Diagram();
            foreach (XmlElement node in diagramNode.GetElementsByTagName("BPMNShape", "*"))
            {
                Shape shape = new Shape();
                shape.ElementRef = node.GetAttribute("bpmnElement");
                foreach (XmlElement bounds in node.GetElementsByTagName("Bounds", "*"))
                {
                    shape.Bounds.Add(new Rectangle(number(bounds, "x"), number(bounds, "y"), number(bounds, "width"), number(bounds, "height")));
                }
                diagram.Shapes.Add(shape);
            }
            foreach (XmlElement node in diagramNode.GetElementsByTagName("BPMNEdge", "*"))
            {
                Edge edge = new Edge();
                edge.ElementRef = node.GetAttribute("bpmnElement");
                foreach (XmlElement waypoint in node.GetElementsByTagName("waypoint", "*"))
                {
                    edge.Waypoints.Add(new Point(number(waypoint, "x"), number(waypoint, "y")));
                }
                diagram.Edges.Add(edge);
            }
            return diagram;
        }

        private static int number(XmlElement node, string attribute)
        {
            return (int)Math.Round(double.Parse(node.GetAttribute(attribute), CultureInfo.InvariantCulture));
        }

        public Element ElementByID(string id)
        {
            Element element = null;
            if (id != null)
            {
                byId.TryGetValue(id, out element);
            }
            return element;
        }

        /// <summary>
        /// Stand-in for a renderer: a white image in which diagram point (x, y) falls on pixel
        /// (x * scale, y * scale), with each shape drawn as a named rectangle and each edge as lines.
        /// </summary>
        public Image GetImage(int diagramIndex, float scale)
        {
            Diagram diagram = Diagrams[diagramIndex];
            int width = 1;
            int height = 1;
            foreach (Shape shape in diagram.Shapes)
            {
                foreach (Rectangle r in shape.Bounds)
                {
                    width = Math.Max(width, r.Right);
                    height = Math.Max(height, r.Bottom);
                }
            }
            foreach (Edge edge in diagram.Edges)
            {
                foreach (Point p in edge.Waypoints)
                {
                    width = Math.Max(width, p.X);
                    height = Math.Max(height, p.Y);
                }
            }
            Bitmap image = new Bitmap((int)((width + 10) * scale), (int)((height + 10) * scale));
            image.SetResolution(96, 96);
            using (Graphics graphics = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8))
            {
                graphics.Clear(Color.White);
                graphics.ScaleTransform(scale, scale);
                Pen pen = new Pen(Color.Black, 1 / scale);
                foreach (Shape shape in diagram.Shapes)
                {
                    Element element = ElementByID(shape.ElementRef);
                    foreach (Rectangle r in shape.Bounds)
                    {
                        graphics.DrawRectangle(pen, r);
                        if (element != null)
                        {
                            graphics.DrawString(element.Attributes["name"], font, Brushes.Black, r.X + 2, r.Y + 2, StringFormat.GenericDefault);
                        }
                    }
                }
                foreach (Edge edge in diagram.Edges)
                {
                    if (edge.Waypoints.Count > 1)
                    {
                        graphics.DrawLines(pen, edge.Waypoints.ToArray());
                    }
                }
            }
            return image;
        }
    }

    public static class Geometry
    {
        /// <summary>
        /// The smallest shape whose bounds hold the point, else null.
        /// </summary>
        public static Shape ShapeAtPoint(Diagram diagram, Point point)
        {
            Shape found = null;
            long foundArea = long.MaxValue;
            foreach (Shape shape in diagram.Shapes)
            {
                foreach (Rectangle r in shape.Bounds)
                {
                    long area = (long)r.Width * r.Height;
                    if (r.Contains(point) && area < foundArea)
                    {
                        found = shape;
                        foundArea = area;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// The edges with a segment within tolerance of the point.
        /// </summary>
        public static List<Edge> EdgesAtPoint(Diagram diagram, Point point, int tolerance)
        {
            List<Edge> found = new List<Edge>();
            foreach (Edge edge in diagram.Edges)
            {
                for (int i = 1; i < edge.Waypoints.Count; i++)
                {
                    if (distance(point, edge.Waypoints[i - 1], edge.Waypoints[i]) <= tolerance)
                    {
                        found.Add(edge);
                        break;
                    }
                }
            }
            return found;
        }

        private static double distance(Point p, Point a, Point b)
        {
            double dx = b.X - a.X;
            double dy = b.Y - a.Y;
            double t = dx == 0 && dy == 0 ? 0 : ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / (dx * dx + dy * dy);
            t = Math.Max(0, Math.Min(1, t));
            double x = a.X + t * dx - p.X;
            double y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }
    }
}
