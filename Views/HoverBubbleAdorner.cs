/*
 * Shows a half-transparent copy of the given content over a control. The content is sized to the
 * control and offset by the control's top-left margin plus padding. A binding on the adorned
 * element turns the overlay's visibility on and off. The class also holds static helpers, each of
 * which returns or sets one member of its first argument.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Controls;

using TelraRix;
using TelraRix.Definition;

namespace Views
{
    /// <summary>
    /// Only `contentPresenter` is drawn. Mouse input passes through to the control underneath.
    /// </summary>
    internal sealed class HoverBubbleAdorner : Adorner
    {
        #region Members

        /// <summary>
        /// The only visual child, which both `VisualChildrenCount` and `GetVisualChild` expose.
        /// </summary>
        private readonly ContentPresenter contentPresenter;

        #endregion

        #region Ctor

        public HoverBubbleAdorner(UIElement adornedElement, object content)
            : base(adornedElement)
        {
            // With hit testing off, clicks and hovering reach the adorned control instead of the
            // overlay.
            this.IsHitTestVisible = false;

            this.contentPresenter = new ContentPresenter();
            this.contentPresenter.Content = content;
            this.contentPresenter.Opacity = 0.5;

            // If Margin.Left is 4 and Padding.Left is 2, the content starts 6 units from the left.
            // This lines it up with where the control draws its own content.
            this.contentPresenter.Margin = new Thickness(GetAdornedControl().Margin.Left + GetAdornedControl().Padding.Left, GetAdornedControl().Margin.Top + GetAdornedControl().Padding.Top, 0, 0);

            // Items controls other than ComboBox get centered content instead of the top-left
            // offset.
            if (GetAdornedControl() is ItemsControl && !(GetAdornedControl() is ComboBox))
            {
                this.contentPresenter.VerticalAlignment = VerticalAlignment.Center;
                this.contentPresenter.HorizontalAlignment = HorizontalAlignment.Center;
            }

            // BooleanToVisibilityConverter maps true to Visible and false to Collapsed.
            Binding binding = new Binding(TrackerData.DecryptString3(1354512425));
            binding.Source = adornedElement;
            binding.Converter = new BooleanToVisibilityConverter();
            SetBinding(UIElement.VisibilityProperty, binding);
        }

        #endregion

        #region Properties

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        #endregion

        #region Access

        /// <summary>
        /// Throws InvalidCastException if the adorned element is not a Control, so the constructor
        /// needs a Control.
        /// </summary>
        private Control GetAdornedControl()
        {
            return (Control)this.AdornedElement;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any index returns the presenter. The count of 1 limits WPF to index 0.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return this.contentPresenter;
        }

        /// <summary>
        /// The given constraint is ignored. The presenter is measured against the control's current
        /// RenderSize, and that size is returned.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            this.contentPresenter.Measure(GetAdornedControl().RenderSize);
            return GetAdornedControl().RenderSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The arranged rectangle fills the adorner, and the presenter's own margin supplies
            // the offset.
            this.contentPresenter.Arrange(new Rect(finalSize));
            return finalSize;
        }

        #endregion

        #region Helpers

        internal static void SetText(TextBox textBox, string text, int key1, int key2)
        {
            textBox.Text = text;
        }

        internal static string FormatShortDate(ref DateTime date, int key1, int key2)
        {
            return date.ToShortDateString();
        }

        internal static Size GetRenderSize(UIElement element, int key1, int key2)
        {
            return element.RenderSize;
        }

        internal static int ConvertToInt(object value, int key1, int key2)
        {
            return System.Convert.ToInt32(value);
        }

        internal static DefinitionEdit GetDefinition(GetInfoForTypeResponse response, int key1, int key2)
        {
            return response.Definition;
        }

        internal static int GetVersionPart(Version version, int key1, int key2)
        {
            // If key1 is 64 and key2 is 10, their XOR is 74, so Build is returned. Any other pair
            // returns Major.
            if ((key2 ^ key1) == 74)
            {
                return version.Build;
            }
            return version.Major;
        }

        internal static object GetManagementProperty(System.Management.ManagementBaseObject managementObject, string propertyName, int key1, int key2)
        {
            // The indexer looks up the named property on the management object.
            return managementObject[propertyName];
        }

        internal static double GetActualWidth(Microsoft.Windows.Controls.DataGridColumn column, int key1, int key2)
        {
            return column.ActualWidth;
        }

        internal static string GetCustomCategory(Microsoft.Windows.Shell.JumpItem jumpItem, int key1, int key2)
        {
            return jumpItem.CustomCategory;
        }

        internal static System.Net.WebResponse GetWebResponse(System.Net.WebRequest request, int key1, int key2)
        {
            // Blocks until the response arrives. WebRequest.GetResponse throws WebException for
            // failed requests.
            return request.GetResponse();
        }

        internal static object GetFieldValue(System.Reflection.FieldInfo field, object target, int key1, int key2)
        {
            return field.GetValue(target);
        }

        internal static decimal GetPrice(Subscription subscription, int key1, int key2)
        {
            return subscription.Price;
        }

        internal static void SetPostInfo(PostRewardRequest request, string postInfo, int key1, int key2)
        {
            request.PostInfo = postInfo;
        }

        #endregion
    }
}
