// Stand-in for the CommunityToolkit.Maui package: the members the app uses. A toast is written to
// the console; the drawing view's image is not rendered; the behaviour runs its command for real.
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Windows.Input;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Views")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2022/maui/toolkit", "CommunityToolkit.Maui.Behaviors")]

namespace CommunityToolkit.Maui
{
    public static class AppBuilderExtensions
    {
        // The stand-in needs nothing registered.
        public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
    }
}

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration
    {
        Short,
        Long
    }

    public interface IToast
    {
        Task Show(CancellationToken token = default);
    }

    public interface IDrawingLine
    {
        ObservableCollection<PointF> Points { get; set; }
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    using CommunityToolkit.Maui.Core;

    public class Toast : IToast
    {
        public string Text { get; private set; }

        public ToastDuration Duration { get; private set; }

        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short) =>
            new Toast { Text = message, Duration = duration };

        public Task Show(CancellationToken token = default)
        {
            Console.WriteLine($"Toast: {Text}");
            return Task.CompletedTask;
        }
    }
}

namespace CommunityToolkit.Maui.Views
{
    using CommunityToolkit.Maui.Core;

    public class DrawingLine : IDrawingLine
    {
        public ObservableCollection<PointF> Points { get; set; } = new();
    }

    public class DrawingView : View
    {
        public static readonly BindableProperty LinesProperty =
            BindableProperty.Create(nameof(Lines), typeof(ObservableCollection<IDrawingLine>), typeof(DrawingView),
                defaultBindingMode: BindingMode.TwoWay, defaultValueCreator: _ => new ObservableCollection<IDrawingLine>());

        public static readonly BindableProperty IsMultiLineModeEnabledProperty =
            BindableProperty.Create(nameof(IsMultiLineModeEnabled), typeof(bool), typeof(DrawingView), false);

        public ObservableCollection<IDrawingLine> Lines
        {
            get => (ObservableCollection<IDrawingLine>)GetValue(LinesProperty);
            set => SetValue(LinesProperty, value);
        }

        public bool IsMultiLineModeEnabled
        {
            get => (bool)GetValue(IsMultiLineModeEnabledProperty);
            set => SetValue(IsMultiLineModeEnabledProperty, value);
        }

        // No renderer here: the image stream is empty.
        public static Task<Stream> GetImageStream(IEnumerable<IDrawingLine> lines, Size imageSize, Color background) =>
            Task.FromResult<Stream>(new MemoryStream());
    }
}

namespace CommunityToolkit.Maui.Behaviors
{
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        /// <summary>
        /// EventName is read only once, in OnAttachedTo, so setting it after the behaviour is
        /// attached moves no handler in this stub, unlike the toolkit, which registers on the new
        /// event when EventName changes.
        /// </summary>
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));

        public static readonly BindableProperty EventArgsConverterProperty =
            BindableProperty.Create(nameof(EventArgsConverter), typeof(IValueConverter), typeof(EventToCommandBehavior));

        VisualElement view;
        EventInfo eventInfo;
        Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public IValueConverter EventArgsConverter
        {
            get => (IValueConverter)GetValue(EventArgsConverterProperty);
            set => SetValue(EventArgsConverterProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            // A behaviour does not inherit its view's binding context by itself.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"{nameof(EventToCommandBehavior)}: no event '{EventName}' on {bindable.GetType().Name}");
            handler = GetType().GetMethod(nameof(OnTriggerHandled), BindingFlags.NonPublic | BindingFlags.Instance)
                .CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            eventInfo?.RemoveEventHandler(bindable, handler);
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            view = null;
            base.OnDetachingFrom(bindable);
        }

        void OnViewBindingContextChanged(object sender, EventArgs e) => BindingContext = view?.BindingContext;

        void OnTriggerHandled(object sender, object eventArgs)
        {
            // This stub has no CommandParameter, unlike the toolkit, where a CommandParameter that
            // is set goes to the command in place of the converted event arguments.
            var parameter = EventArgsConverter?.Convert(eventArgs, typeof(object), null, CultureInfo.CurrentUICulture) ?? eventArgs;
            if (Command?.CanExecute(parameter) == true)
            {
                Command.Execute(parameter);
            }
        }
    }
}
