// Stand-in for the TWaver diagram library (not served): the elements that 043 Topology puts on its
// network (nodes, links), their alarms, the box that holds them and the image registry.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace TWaver
{
    public abstract class Element
    {
        private readonly Dictionary<string, object> _styles = new Dictionary<string, object>();
        private string _name;

        protected Element(object id)
        {
            ID = id;
            AlarmState = new AlarmState(this);
        }

        public object ID { get; private set; }

        public string Name
        {
            get { return _name; }
            set { _name = value; Changed(); }
        }

        public AlarmState AlarmState { get; private set; }

        internal ElementBox Box { get; set; }

        public void SetStyle(string name, object value)
        {
            _styles[name] = value;
            Changed();
        }

        public object GetStyle(string name)
        {
            object value;
            return _styles.TryGetValue(name, out value) ? value : null;
        }

        internal void Changed()
        {
            if (Box != null)
            {
                Box.OnChanged();
            }
        }
    }

    public class Node : Element
    {
        private string _image;
        private Point _location;

        public Node(object id) : base(id)
        {
        }

        /// <summary>Name of an image registered with Utils.RegisterImageByImageSource.</summary>
        public string Image
        {
            get { return _image; }
            set { _image = value; Changed(); }
        }

        /// <summary>Top left corner of the node.</summary>
        public Point Location
        {
            get { return _location; }
            set { _location = value; Changed(); }
        }

        public double X
        {
            get { return _location.X; }
        }

        public double Y
        {
            get { return _location.Y; }
        }

        public Size Size
        {
            get
            {
                Tuple<ImageSource, Size> image = Utils.GetImage(_image);
                return image == null ? new Size(32, 32) : image.Item2;
            }
        }

        public Rect Bounds
        {
            get { return new Rect(_location, Size); }
        }
    }

    public class Link : Element
    {
        public Link(object id, Node from, Node to) : base(id)
        {
            From = from;
            To = to;
        }

        public Node From { get; private set; }

        public Node To { get; private set; }
    }

    public class AlarmSeverity
    {
        private AlarmSeverity()
        {
        }

        public int Value { get; private set; }
        public string Name { get; private set; }
        public string NickName { get; private set; }
        public Color Color { get; private set; }
        public string DisplayName { get; private set; }

        public static AlarmSeverity Register(int value, string name, string nickName, Color color, string displayName)
        {
            return new AlarmSeverity { Value = value, Name = name, NickName = nickName, Color = color, DisplayName = displayName };
        }
    }

    /// <summary>The new alarms of an element, counted by severity.</summary>
    public class AlarmState
    {
        private readonly Element _element;
        private readonly Dictionary<AlarmSeverity, int> _newAlarms = new Dictionary<AlarmSeverity, int>();

        internal AlarmState(Element element)
        {
            _element = element;
        }

        /// <summary>The severity with the highest value among the element's alarms, or null.</summary>
        public AlarmSeverity HighestNewAlarmSeverity
        {
            get { return _newAlarms.Keys.OrderByDescending(s => s.Value).FirstOrDefault(); }
        }

        public void IncreaseNewAlarm(AlarmSeverity severity)
        {
            int count;
            _newAlarms.TryGetValue(severity, out count);
            _newAlarms[severity] = count + 1;
            _element.Changed();
        }

        public void Clear()
        {
            _newAlarms.Clear();
            _element.Changed();
        }
    }

    public class ElementBox
    {
        private readonly List<Element> _elements = new List<Element>();

        internal event EventHandler Changed;

        public IEnumerable<Element> Elements
        {
            get { return _elements; }
        }

        public void Add(Element element)
        {
            element.Box = this;
            _elements.Add(element);
            OnChanged();
        }

        public void Clear()
        {
            _elements.ForEach(e => e.Box = null);
            _elements.Clear();
            OnChanged();
        }

        public Element GetDataByID(object id)
        {
            return _elements.FirstOrDefault(e => Equals(e.ID, id));
        }

        internal void OnChanged()
        {
            var handler = Changed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }

    public static class Utils
    {
        private static readonly Dictionary<string, Tuple<ImageSource, Size>> _images = new Dictionary<string, Tuple<ImageSource, Size>>();

        public static void RegisterImageByImageSource(string name, ImageSource image, double width, double height)
        {
            _images[name] = Tuple.Create(image, new Size(width, height));
        }

        internal static Tuple<ImageSource, Size> GetImage(string name)
        {
            Tuple<ImageSource, Size> image;
            return name != null && _images.TryGetValue(name, out image) ? image : null;
        }
    }
}
