// Stand-in for the Extended WPF Toolkit (Xceed.Wpf.Toolkit): the numeric, date and time up-down boxes as
// TextBoxes with a typed nullable Value (arrow keys and the mouse wheel step it), and ColorPicker on
// WinForms' ColorDialog.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using WinForms = System.Windows.Forms;

namespace Xceed.Wpf.Toolkit
{
    public abstract class UpDownBase<T> : TextBox where T : struct
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(T?), typeof(UpDownBase<T>),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((UpDownBase<T>)d).ShowValue()));

        private readonly Func<string, (bool, T)> _parse;
        private readonly Func<T, int, T> _step;

        private protected UpDownBase(Func<string, (bool, T)> parse, Func<T, int, T> step) { _parse = parse; _step = step; }

        public T? Value { get => (T?)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }

        private void ShowValue() => Text = Value.HasValue ? Value.Value.ToString() : "";

        private void Commit()
        {
            if (string.IsNullOrWhiteSpace(Text)) Value = null;
            else { var (ok, value) = _parse(Text.Trim()); if (ok) Value = value; }
            ShowValue();
        }

        private void Step(int direction)
        {
            if (IsReadOnly) return;
            Commit();
            try { Value = _step(Value ?? default, direction); } catch (ArithmeticException) { } catch (ArgumentOutOfRangeException) { }
            SelectAll();
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Enter) Commit();
            else if (e.Key == Key.Up || e.Key == Key.Down) { Step(e.Key == Key.Up ? 1 : -1); e.Handled = true; }
            base.OnPreviewKeyDown(e);
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (IsKeyboardFocusWithin && e.Delta != 0) { Step(Math.Sign(e.Delta)); e.Handled = true; }
            base.OnMouseWheel(e);
        }

        protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            Commit();
            base.OnLostKeyboardFocus(e);
        }
    }

    public class ShortUpDown : UpDownBase<short>
    {
        public ShortUpDown() : base(s => (short.TryParse(s, out var v), v), (v, d) => checked((short)(v + d))) { }
    }

    public class IntegerUpDown : UpDownBase<int>
    {
        public IntegerUpDown() : base(s => (int.TryParse(s, out var v), v), (v, d) => checked(v + d)) { }
    }

    public class LongUpDown : UpDownBase<long>
    {
        public LongUpDown() : base(s => (long.TryParse(s, out var v), v), (v, d) => checked(v + d)) { }
    }

    public class SingleUpDown : UpDownBase<float>
    {
        public SingleUpDown() : base(s => (float.TryParse(s, out var v), v), (v, d) => v + d) { }
    }

    public class DoubleUpDown : UpDownBase<double>
    {
        public DoubleUpDown() : base(s => (double.TryParse(s, out var v), v), (v, d) => v + d) { }
    }

    public class DecimalUpDown : UpDownBase<decimal>
    {
        public DecimalUpDown() : base(s => (decimal.TryParse(s, out var v), v), (v, d) => v + d) { }
    }

    public class DateTimePicker : UpDownBase<DateTime>
    {
        /// <summary>
        /// Each key press or wheel notch moves the value by a whole day. Xceed's picker steps the
        /// date or time part under the caret.
        /// </summary>
        public DateTimePicker() : base(s => (DateTime.TryParse(s, out var v), v), (v, d) => v.AddDays(d)) { }
    }

    public class TimeSpanUpDown : UpDownBase<TimeSpan>
    {
        public TimeSpanUpDown() : base(s => (TimeSpan.TryParse(s, out var v), v), (v, d) => v.Add(TimeSpan.FromMinutes(d))) { }
    }

    public class ColorPicker : Button
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(nameof(SelectedColor), typeof(Color), typeof(ColorPicker),
            new FrameworkPropertyMetadata(Colors.Black, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ColorPicker)d)._swatch.Fill = new SolidColorBrush((Color)e.NewValue)));

        private readonly Rectangle _swatch = new Rectangle { MinWidth = 24, Height = 14, Fill = Brushes.Black, Stroke = Brushes.Gray };

        public ColorPicker()
        {
            Content = _swatch;
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        public Color SelectedColor { get => (Color)GetValue(SelectedColorProperty); set => SetValue(SelectedColorProperty, value); }

        protected override void OnClick()
        {
            base.OnClick();
            var color = SelectedColor;
            // The dialog has no alpha channel, so a picked colour is always opaque. Xceed's picker
            // can keep alpha.
            using (var dialog = new WinForms.ColorDialog { FullOpen = true, Color = System.Drawing.Color.FromArgb(color.R, color.G, color.B) })
            {
                if (dialog.ShowDialog() == WinForms.DialogResult.OK)
                    SelectedColor = Color.FromRgb(dialog.Color.R, dialog.Color.G, dialog.Color.B);
            }
        }
    }
}
