namespace FollowerSkin.Templates
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Interaction logic for ExpandButton.xaml
    /// </summary>
    public partial class ExpandButton : Button
    {
        public ExpandButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Loaded event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Button_Loaded(object sender, RoutedEventArgs e)
        {
            // get the template border
            var templateButton = this.FindChild<Border>(sender as DependencyObject, "ButtonBorder");

            // create an image tile
            var brush = new ImageBrush(new BitmapImage(new Uri(this.DataContext != null ? "pack://application:,,,/FollowerSkin;component/Resources/Resizer.png" : "pack://application:,,,/FollowerSkin;component/Resources/Detach.png", UriKind.Absolute)));
            // The background is Resizer.png when DataContext is set and Detach.png when it is
            // null. Stretch.None draws the bitmap at its native size instead of stretching it over
            // the border.
            brush.Stretch = Stretch.None;
            // If the brush is still scaled, pixels are copied rather than blended, so the icon
            // edges stay sharp.
            RenderOptions.SetBitmapScalingMode(brush, BitmapScalingMode.NearestNeighbor);

            // assign the image as the button background
            templateButton.Background = brush;
        }

        /// <summary>
        /// Finds the child.
        /// </summary>
        /// <typeparam name="T">Type of object to find</typeparam>
        /// <param name="depObj">The dependency object root.</param>
        /// <param name="childName">Name of the child.</param>
        /// <returns>The template item</returns>
        public T FindChild<T>(DependencyObject depObj, string childName) where T : DependencyObject
        {
            // Confirm parent is valid. 
            if (depObj == null) return default(T);

            // Same depth-first search as CustomMenu.FindChild: returns the first named T in the
            // visual tree, depObj included, or null. T must be a FrameworkElement type for the
            // Name cast.
            if (depObj is T && ((FrameworkElement)depObj).Name == childName)
                return depObj as T;

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                T childItem = FindChild<T>(child, childName);
                if (childItem != null) return childItem;
            }

            return default(T);
        }
    }
}
