/*
 * A WPF user control that places a movable dialog panel inside LayoutGrid, whose first and third
 * rows and columns act as the margins around WorkAreaGrid. DialogLeft, DialogTop, DialogRight and
 * DialogBottom set those track sizes, while the width, height and min/max properties size the work
 * area. The three Title_ mouse handlers form a drag: MouseDown captures the mouse and records the
 * grab point in FMouseDown and FMousePosition, MouseMove shifts the left and top tracks while
 * keeping the panel inside LayoutGrid, and MouseUp clears the flag and releases capture. A click
 * on the close button is raised again as SystemCloseClick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// Interaction logic for BaseDialog.xaml
    /// </summary>
    public partial class BaseDialog : UserControl
    {
        /// <summary>
        /// True only between a title MouseDown and the matching MouseUp; MouseMove ignores movement
        /// while it is false.
        /// </summary>
        private Boolean FMouseDown;
        /// <summary>
        /// Grab point relative to the title element, used as the reference for every later move.
        /// </summary>
        private Point FMousePosition;

        public BaseDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registered as object so a title can be text or other content; the callback copies the
        /// new value into txtTitle, which also covers values set by bindings or styles rather than
        /// the CLR setter.
        /// </summary>
        public static readonly DependencyProperty DialogTitleProperty = DependencyProperty.Register(
            "DialogTitle", typeof(object), typeof(BaseDialog), new PropertyMetadata(OnDialogTitleChanged));

        private static void OnDialogTitleChanged(DependencyObject o, DependencyPropertyChangedEventArgs e)
        {
            BaseDialog dialog = (BaseDialog)o;
            dialog.txtTitle.Content = e.NewValue;
        }

        public object DialogTitle 
        {
            get { return this.GetValue(DialogTitleProperty); } 
            set 
            {
                this.SetValue(DialogTitleProperty, value);
                this.txtTitle.Content = value;
            } 
        }

        /// <summary>
        /// The getter is true only for Visible; false collapses the button so it takes no layout
        /// space.
        /// </summary>
        public bool ShowSystemCloseButton
        {
            get { return btnSysClose.Visibility == Visibility.Visible; }
            set { btnSysClose.Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public double DialogWidth 
        { 
            get 
			{ 
				return this.WorkAreaGrid.ActualWidth; 
			} 
            // A number fixes the width and lifts earlier min/max limits so they cannot clamp it;
            // NaN keeps the limits and lets the grid size itself within them. The getter returns
            // the rendered ActualWidth, which may lag the value set until layout runs.
            set 
            {
                WorkAreaGrid.Width = value;
                if (!Double.IsNaN(value)) {
                    WorkAreaGrid.MinWidth = 0;
                    WorkAreaGrid.MaxWidth = Double.PositiveInfinity;
                }
            } 
        }

        public double DialogHeight 
        { 
            get 
            { 
				return this.WorkAreaGrid.ActualHeight; 
			} 
            set
            {
                this.WorkAreaGrid.Height = value;
                if (!Double.IsNaN(value))
                {
                    this.WorkAreaGrid.MinHeight = 0;
                    this.WorkAreaGrid.MaxHeight = Double.PositiveInfinity;
                }
            }
        }

        public double DialogMinWidth
        {
            get { return WorkAreaGrid.MinWidth; }
            set { WorkAreaGrid.MinWidth = value; }
        }

        public double DialogMinHeight
        {
            get { return WorkAreaGrid.MinHeight; }
            set { WorkAreaGrid.MinHeight = value; }
        }

        public double DialogMaxWidth
        {
            get { return WorkAreaGrid.MaxWidth; }
            set { WorkAreaGrid.MaxWidth = value; }
        }

        public double DialogMaxHeight
        {
            get { return WorkAreaGrid.MaxHeight; }
            set { WorkAreaGrid.MaxHeight = value; }
        }

        /// <summary>
        /// The left offset is the absolute width of the first layout column; setting 120 makes that
        /// column 120 pixels wide.
        /// </summary>
        public double DialogLeft 
        { 
            get 
			{ 
				return this.LayoutGridColumn1.ActualWidth; 
			} 
            set 
			{ 
				this.LayoutGridColumn1.Width = new GridLength(value); 
			} 
        }

        public double DialogTop
        {
            get { return LayoutGridRow1.ActualHeight; }
            set { LayoutGridRow1.Height = new GridLength(value); }
        }

        public double DialogRight
        {
            get { return LayoutGridColumn3.ActualWidth; }
            set { LayoutGridColumn3.Width = new GridLength(value); }
        }

        public double DialogBottom
        {
            get { return LayoutGridRow3.ActualHeight; }
            set { LayoutGridRow3.Height = new GridLength(value); }
        }

        public object ClientContent
        { 
            get { return ClientArea.Content; }
            set { ClientArea.Content = value; }
        }

        public object ButtonsContent
        {
            get { return ButtonsArea.Content; }
            set { ButtonsArea.Content = value; }
        }

        public Brush DialogBackground 
        { 
            get { return this.rctBackground.Fill; }
            set { this.rctBackground.Fill = value; }
        }

        /// <summary>
        /// Content may be assigned once: any later change, including to null, throws before the
        /// base class handles it.
        /// </summary>
        protected override void OnContentChanged(object  oldContent, object newContent)
        {
            if (oldContent != null)
            {
                // Content不可重複變更
                throw new InvalidOperationException("You can't change Content!");
            }
            base.OnContentChanged(oldContent, newContent);
        }

        private void Title_MouseDown(object sender, MouseButtonEventArgs e)
        {
 	        UIElement uiElement = sender as UIElement;
            if (uiElement == null)
            {
                return;
            }

            // Capture keeps MouseMove and MouseUp arriving at this element even when the pointer
            // leaves it during a fast drag.
            uiElement.CaptureMouse();
            FMouseDown = true;
            FMousePosition = Mouse.GetPosition(uiElement);
        }

        private void Title_MouseMove(object sender, MouseEventArgs e)
        {
            UIElement uiElement = sender as UIElement;
            if (uiElement == null)
            {
                return;
            }

            if (FMouseDown)
            {
                Point p = Mouse.GetPosition(uiElement);
                // Each move adds the offset from the grab point to DialogLeft and DialogTop,
                // clamped to the grid. Example: DialogLeft 100, grab X 10, pointer X 25 gives 115;
                // with DialogWidth 300 and LayoutGrid width 400, 115 + 300 is not below 400, so
                // DialogLeft becomes 400 − 300 = 100. A result at or below 0 pins the edge to 0.
                if (p != FMousePosition)
                {
                    // Left
                    if (this.DialogLeft + (p.X - FMousePosition.X) > 0) {
                        // Right
                        if (this.DialogLeft + (p.X - FMousePosition.X) + this.DialogWidth < this.LayoutGrid.ActualWidth) {
                            this.DialogLeft += p.X - FMousePosition.X;
                        }
                        else {
                            this.DialogLeft = this.LayoutGrid.ActualWidth - this.DialogWidth;
                        }
                    } 
                    else {
                        this.DialogLeft = 0;
                    }
                    // Top
                    if (this.DialogTop + (p.Y - FMousePosition.Y) > 0)
                    {
                        // Buttom
                        if (this.DialogTop + (p.Y - FMousePosition.Y) + this.DialogHeight < this.LayoutGrid.ActualHeight)
                        {
                            this.DialogTop += p.Y - FMousePosition.Y;
                        }
                        else
                        {
                            this.DialogTop = this.LayoutGrid.ActualHeight - this.DialogHeight;
                        }
                    }
                    else
                    {
                        this.DialogTop = 0;
                    }
                }
            }
        }

        private void Title_MouseUp(object sender, MouseButtonEventArgs e)
        {
            UIElement uiElement = sender as UIElement;
            if (uiElement == null)
            {
                return;
            }

            FMouseDown = false;
            // Ends the drag begun in Title_MouseDown; without releasing capture the element would
            // keep receiving all mouse input.
            uiElement.ReleaseMouseCapture();
        }

        public event RoutedEventHandler SystemCloseClick;

        /// <summary>
        /// Passes the button's own sender and args on to SystemCloseClick subscribers; with none
        /// attached, the click does nothing.
        /// </summary>
        private void btnSysClose_Click(object sender, RoutedEventArgs e)
        {
            if (SystemCloseClick != null)
            {
                SystemCloseClick(sender, e);
            }
        }
    }
}
