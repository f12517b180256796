using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core;

namespace TiledMax
{
    /// <summary>
    /// Tile layer
    /// </summary>
    public class Layer
    {
        private string _name;
        private int _x, _y, _width, _height;
        private double _opacity;
        private bool _visible;
        private Properties _properties;
        private int[,] _data;

        /// <summary>
        /// Gets or sets the name of the layer.
        /// </summary>
        /// <value>The name of the layer.</value>
        public string Name { get { return _name; } set { _name = value; } }
        /// <summary>
        /// Gets or sets the x.
        /// </summary>
        /// <value>The x.</value>
        public int X { get { return _x; } set { _x = value; } }
        /// <summary>
        /// Gets or sets the y.
        /// </summary>
        /// <value>The y.</value>
        public int Y { get { return _y; } set { _y = value; } }
        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>The width.</value>
        public int Width { get { return _width; } set { _width = value; } }
        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>The height.</value>
        public int Height { get { return _height; } set { _height = value; } }
        /// <summary>
        /// Gets or sets the opacity.
        /// </summary>
        /// <value>The opacity.</value>
        public double Opacity { get { return _opacity; } set { _opacity = value; } }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Layer"/> is visible.
        /// </summary>
        /// <value><c>true</c> if visible; otherwise, <c>false</c>.</value>
        public bool Visible { get { return _visible; } set { _visible = value; } }
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public Properties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>The data.</value>
        public int[,] Data
        {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Layer"/> class.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        public Layer(int width, int height)
        {
            Properties = new Properties();
            Width = width;
            Height = height;
            Data = new int[Height, Width];
        }
    }
}
