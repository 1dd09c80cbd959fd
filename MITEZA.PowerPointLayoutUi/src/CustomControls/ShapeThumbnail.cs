namespace MITEZA.PowerPointLayoutUi.CustomControls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;

    /// <summary>
    /// A custom control to represent a shape thumbnail
    /// </summary>
    [TemplatePart(Name = "PART_Canvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "PART_Shape", Type = typeof(Shape))]
    public class ShapeThumbnail : Control
    {
        #region Dependency Properties
        /// <summary>
        /// Each of these six properties redraws the shape when it changes. All of them default to
        /// 0, so until both slide sizes are set, DrawShape does nothing.
        /// </summary>
        public static readonly DependencyProperty ShapeHeightProperty = DependencyProperty.Register("ShapeHeight", typeof(double), typeof(ShapeThumbnail), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(ShapeHeightChangedCallback)));

        public static readonly DependencyProperty ShapeWidthProperty = DependencyProperty.Register("ShapeWidth", typeof(double), typeof(ShapeThumbnail), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(ShapeWidthChangedCallback)));

        public static readonly DependencyProperty TopProperty = DependencyProperty.Register("Top", typeof(double), typeof(ShapeThumbnail), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(TopChangedCallback)));

        public static readonly DependencyProperty LeftProperty = DependencyProperty.Register("Left", typeof(double), typeof(ShapeThumbnail), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(LeftChangedCallback)));

        public static readonly DependencyProperty SlideHeightProperty = DependencyProperty.Register("SlideHeight", typeof(double), typeof(ShapeThumbnail), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SlideHeightChangedCallback)));

        public static readonly DependencyProperty SlideWidthProperty = DependencyProperty.Register("SlideWidth", typeof(double), typeof(ShapeThumbnail), new FrameworkPropertyMetadata(0.0d, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(SlideWidthChangedCallback)));
        #endregion
        

        #region Static Constructor
        /// <summary>
        /// Initializes static members of the <see cref="ShapeThumbnail"/> class
        /// </summary>
        static ShapeThumbnail()
        {
            // Styles are looked up by this type, so a default template with PART_Canvas and
            // PART_Shape has to exist for this type in the theme resources.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ShapeThumbnail), new FrameworkPropertyMetadata(typeof(ShapeThumbnail)));
            // The thumbnail is only for display, so it never takes keyboard focus or a tab stop.
            UIElement.FocusableProperty.OverrideMetadata(typeof(ShapeThumbnail), new FrameworkPropertyMetadata(false));
            Control.IsTabStopProperty.OverrideMetadata(typeof(ShapeThumbnail), new FrameworkPropertyMetadata(false));
        }
        #endregion

        #region Dependency Property Callbacks

        /// <summary>
        /// Gets or sets the shape height value.
        /// </summary>
        public double ShapeHeight
        {
            get
            {
                return (double)this.GetValue(ShapeHeightProperty);
            }

            set
            {
                this.SetValue(ShapeHeightProperty, value);
            }
        }

        /// <summary>
        /// WPF registers this callback for the dependency property, so d is always a ShapeThumbnail
        /// and the cast always succeeds.
        /// </summary>
        private static void ShapeHeightChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeThumbnail)d).OnShapeHeightChanged(e);
        }

        /// <summary>
        /// Action to be executed when the value of the <see cref="ShapeHeightProperty"/> has changed.
        /// </summary>
        /// <param name="e">An instance of <see cref="DependencyPropertyChangedEventArgs"/> holding event data.</param>
        protected virtual void OnShapeHeightChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DrawShape();
        }

        /// <summary>
        /// Gets or sets the shape width value.
        /// </summary>
        public double ShapeWidth
        {
            get
            {
                return (double)this.GetValue(ShapeWidthProperty);
            }

            set
            {
                this.SetValue(ShapeWidthProperty, value);
            }
        }

        private static void ShapeWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeThumbnail)d).OnShapeWidthChanged(e);
        }

        /// <summary>
        /// Action to be executed when the value of the <see cref="ShapeWidthProperty"/> has changed.
        /// </summary>
        /// <param name="e">An instance of <see cref="DependencyPropertyChangedEventArgs"/> holding event data.</param>
        protected virtual void OnShapeWidthChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DrawShape();
        }

        /// <summary>
        /// Gets or sets the shape top value.
        /// </summary>
        public double Top
        {
            get
            {
                return (double)this.GetValue(TopProperty);
            }

            set
            {
                this.SetValue(TopProperty, value);
            }
        }

        private static void TopChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeThumbnail)d).OnTopChanged(e);
        }

        /// <summary>
        /// Action to be executed when the value of the <see cref="TopProperty"/> has changed.
        /// </summary>
        /// <param name="e">An instance of <see cref="DependencyPropertyChangedEventArgs"/> holding event data.</param>
        protected virtual void OnTopChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DrawShape();
        }

        /// <summary>
        /// Gets or sets the shape left value.
        /// </summary>
        public double Left
        {
            get
            {
                return (double)this.GetValue(LeftProperty);
            }

            set
            {
                this.SetValue(LeftProperty, value);
            }
        }

        private static void LeftChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeThumbnail)d).OnLeftChanged(e);
        }

        /// <summary>
        /// Action to be executed when the value of the <see cref="LeftProperty"/> has changed.
        /// </summary>
        /// <param name="e">An instance of <see cref="DependencyPropertyChangedEventArgs"/> holding event data.</param>
        protected virtual void OnLeftChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DrawShape();
        }

        /// <summary>
        /// Gets or sets the slide height value.
        /// </summary>
        public double SlideHeight
        {
            get
            {
                return (double)this.GetValue(SlideHeightProperty);
            }

            set
            {
                this.SetValue(SlideHeightProperty, value);
            }
        }

        private static void SlideHeightChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            
            ((ShapeThumbnail)d).OnSlideHeightChanged(e);
        }

        /// <summary>
        /// Action to be executed when the value of the <see cref="SlideHeightProperty"/> has changed.
        /// </summary>
        /// <param name="e">An instance of <see cref="DependencyPropertyChangedEventArgs"/> holding event data.</param>
        protected virtual void OnSlideHeightChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DrawShape();
        }

        /// <summary>
        /// Gets or sets the slide width value.
        /// </summary>
        public double SlideWidth
        {
            get
            {
                return (double)this.GetValue(SlideWidthProperty);
            }

            set
            {
                this.SetValue(SlideWidthProperty, value);
            }
        }

        private static void SlideWidthChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ShapeThumbnail)d).OnSlideWidthChanged(e);
        }

        /// <summary>
        /// Action to be executed when the value of the <see cref="SlideWidthProperty"/> has changed.
        /// </summary>
        /// <param name="e">An instance of <see cref="DependencyPropertyChangedEventArgs"/> holding event data.</param>
        protected virtual void OnSlideWidthChanged(DependencyPropertyChangedEventArgs e)
        {
            this.DrawShape();
        }

        #endregion

        #region Protected Properties

        protected Canvas CanvasControl { get; set; }

        protected Shape ShapeControl { get; set; }

        #endregion

        #region Base Class Overrides
        /// <inheritdoc/>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Template parts are looked up by name, and a missing part or one of the wrong type
            // gives null. In that case DrawShape returns early and draws nothing.
            this.CanvasControl = this.Template.FindName("PART_Canvas", this) as Canvas;
            this.ShapeControl = this.Template.FindName("PART_Shape", this) as Shape;
        }

        /// <inheritdoc/>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            // Drawing again when the control renders picks up the canvas ActualWidth and
            // ActualHeight after layout; those sizes are still 0 when the properties are first
            // set.
            this.DrawShape();
        }
        #endregion


        #region Private Methods

        /// <summary>
        /// Maps the shape from slide units onto the canvas by scaling each axis on its own. For
        /// example, on a 960x540 slide drawn on a 192x108 canvas, a shape at Left 480 with Width
        /// 240 is placed at 96 and is 48 wide. Because the axes are scaled separately, the aspect
        /// ratio is kept only when the canvas and the slide share the same proportions.
        /// </summary>
        private void DrawShape()
        {
            // These parts are null until the template is applied, and property callbacks can run
            // before that happens.
            if (this.CanvasControl == null || this.ShapeControl == null)
                return;

            // Returning here avoids dividing by zero; it also means the shape keeps its last drawn
            // size and position instead of being cleared.
            if (this.SlideHeight == 0 || this.SlideWidth == 0)
                return;

            double shapeHeightToSlideHeightRatio = this.ShapeHeight / this.SlideHeight;
            double shapeHeight = this.CanvasControl.ActualHeight * shapeHeightToSlideHeightRatio;

            double shapeWidthToSlideWidthRatio = this.ShapeWidth / this.SlideWidth;
            double shapeWidth = this.CanvasControl.ActualWidth * shapeWidthToSlideWidthRatio;

            double topToSlideHeightRatio = this.Top / this.SlideHeight;
            double topPosition = this.CanvasControl.ActualHeight * topToSlideHeightRatio;

            double leftToSlideWidthRatio = this.Left / this.SlideWidth;
            double leftPosition = this.CanvasControl.ActualWidth * leftToSlideWidthRatio;

            // A negative ShapeHeight or ShapeWidth gives a negative size here, and WPF rejects
            // that when the value is set.
            this.ShapeControl.Height = shapeHeight;
            this.ShapeControl.Width = shapeWidth;
            Canvas.SetTop(this.ShapeControl, topPosition);
            Canvas.SetLeft(this.ShapeControl, leftPosition);
        }
        #endregion
    }
}
