// Stand-in for the PINView.Maui package: holds the PIN typed so far and raises PINEntryCompleted
// once PINValue holds PINLength characters; no boxes are drawn.
namespace PINView.Maui.Helpers
{
    public enum BoxTypeEnum
    {
        Circle,
        Squere,
        RoundCorner
    }

    public class PINCompletedEventArgs : EventArgs
    {
        public PINCompletedEventArgs(string pin) => PIN = pin;

        public string PIN { get; }
    }
}

namespace PINView.Maui
{
    using global::PINView.Maui.Helpers;

    public class PINView : ContentView
    {
        public static readonly BindableProperty PINValueProperty =
            BindableProperty.Create(nameof(PINValue), typeof(string), typeof(PINView), string.Empty, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((PINView)b).OnPINValueChanged((string)n));

        public static readonly BindableProperty PINLengthProperty =
            BindableProperty.Create(nameof(PINLength), typeof(int), typeof(PINView), 4);

        public event EventHandler<PINCompletedEventArgs> PINEntryCompleted;

        public string PINValue
        {
            get => (string)GetValue(PINValueProperty);
            set => SetValue(PINValueProperty, value);
        }

        public int PINLength
        {
            get => (int)GetValue(PINLengthProperty);
            set => SetValue(PINLengthProperty, value);
        }

        /// <summary>
        /// These are plain properties, not bindable ones as in the package, so a binding cannot
        /// target them here.
        /// </summary>
        public Color BoxBackgroundColor { get; set; }

        public BoxTypeEnum BoxShape { get; set; }

        public double BoxSpacing { get; set; }

        public Color Color { get; set; }

        void OnPINValueChanged(string pin)
        {
            if (pin != null && pin.Length == PINLength)
            {
                PINEntryCompleted?.Invoke(this, new PINCompletedEventArgs(pin));
            }
        }
    }
}
