// Stand-in for the Windows UI platform, which can't run here: the element base types, the
// application and its one window, the dispatcher timer, colours, brushes and images, the message
// dialog and the argument types that src/ names. Only what src/ and its XAML use. Nothing is drawn
// in pixels, downloaded or heard: the window is drawn as text by Host.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Windows.ApplicationModel.Activation
{
    public sealed class LaunchActivatedEventArgs
    {
    }
}

namespace Windows.UI
{
    public struct Color
    {
        public byte A, R, G, B;
    }

    public static class Colors
    {
        public static Color Green => new Color { A = 255, R = 0, G = 128, B = 0 };
        public static Color Transparent => new Color { A = 0, R = 255, G = 255, B = 255 };
    }
}

namespace Windows.UI.Popups
{
    public sealed class MessageDialog
    {
        private readonly string content;

        public MessageDialog(string content)
        {
            this.content = content;
        }

        /// <summary>The dialog is a line of the window's text; it is dismissed at once.</summary>
        public Task ShowAsync()
        {
            Console.WriteLine("MessageDialog: " + content);
            return Task.CompletedTask;
        }
    }
}

namespace Windows.UI.Xaml.Markup
{
    /// <summary>Names the property that a XAML element's child elements go to.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ContentPropertyAttribute : Attribute
    {
        public string Name { get; set; }
    }
}

namespace Windows.UI.Xaml.Media
{
    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public class ImageSource
    {
    }

    public enum MediaElementState
    {
        Closed,
        Opening,
        Playing,
        Paused,
        Stopped,
    }
}

namespace Windows.UI.Xaml.Media.Imaging
{
    /// <summary>Keeps its URI; nothing is downloaded.</summary>
    public sealed class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace Windows.UI.Xaml.Input
{
    public delegate void PointerEventHandler(object sender, PointerRoutedEventArgs e);

    public sealed class PointerRoutedEventArgs : RoutedEventArgs
    {
    }
}

namespace Windows.UI.Xaml.Navigation
{
    public sealed class NavigationEventArgs
    {
    }
}

namespace Windows.UI.Xaml
{
    public enum Visibility
    {
        Visible,
        Collapsed,
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs
    {
    }

    public class DependencyObject
    {
        /// <summary>Set through ToolTipService.</summary>
        internal object ToolTip;
    }

    public class UIElement : DependencyObject
    {
        public Visibility Visibility { get; set; }

        public event PointerEventHandler PointerPressed;
        public event PointerEventHandler PointerReleased;

        internal void RaisePointer(bool pressed)
        {
            (pressed ? PointerPressed : PointerReleased)?.Invoke(this, new PointerRoutedEventArgs());
        }

        /// <summary>The elements drawn inside this one.</summary>
        internal virtual IEnumerable<UIElement> VisualChildren => Array.Empty<UIElement>();
    }

    public class FrameworkElement : UIElement
    {
        private object dataContext;
        private readonly List<(PropertyInfo Property, string Path)> bindings = new List<(PropertyInfo, string)>();

        public string Name { get; set; }
        public ResourceDictionary Resources { get; set; } = new ResourceDictionary();

        /// <summary>Inherited from the parent until set here; setting it applies the bindings below.</summary>
        public object DataContext
        {
            get => dataContext ?? Parent?.DataContext;
            set
            {
                dataContext = value;
                ApplyBindings();
            }
        }

        internal FrameworkElement Parent { get; set; }

        internal void Bind(PropertyInfo property, string path)
        {
            bindings.Add((property, path));
            ApplyBindings();
        }

        private void ApplyBindings()
        {
            var source = DataContext;
            foreach (var (property, path) in bindings)
            {
                var value = source?.GetType().GetProperty(path)?.GetValue(source);
                if (value is string text && property.PropertyType == typeof(ImageSource))
                {
                    value = text.Length == 0 ? null : new BitmapImage(new Uri(text));
                }
                property.SetValue(this, value);
            }
            foreach (var child in VisualChildren)
            {
                (child as FrameworkElement)?.ApplyBindings();
            }
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    /// <summary>Keeps its XAML and builds it anew on each LoadContent.</summary>
    public class DataTemplate
    {
        private readonly XamlLoader loader;
        private readonly XElement content;
        private readonly FrameworkElement scope;

        internal DataTemplate(XamlLoader loader, XElement content, FrameworkElement scope)
        {
            this.loader = loader;
            this.content = content;
            this.scope = scope;
        }

        public DependencyObject LoadContent()
        {
            return (DependencyObject)loader.Build(content, scope);
        }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
            HasTimeSpan = true;
        }

        public bool HasTimeSpan { get; }
        public TimeSpan TimeSpan { get; }
    }

    public sealed class Window
    {
        public static Window Current { get; internal set; }

        public UIElement Content { get; set; }

        /// <summary>The one window is always in front; the host draws it on "show".</summary>
        public void Activate()
        {
        }
    }

    public delegate void ApplicationInitializationCallback(ApplicationInitializationCallbackParams p);

    public sealed class ApplicationInitializationCallbackParams
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }

        protected virtual void OnLaunched(LaunchActivatedEventArgs args)
        {
        }

        /// <summary>Loads ms-appx:///NAME, the XAML embedded in the component's assembly as NAME.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var name = resourceLocator.AbsolutePath.TrimStart('/');
            using (var stream = component.GetType().Assembly.GetManifestResourceStream(name))
            {
                new XamlLoader(component).Fill(component, XElement.Load(stream), null);
            }
        }

        /// <summary>Creates and launches the app, draws its window, then carries out each input line.</summary>
        public static void Start(ApplicationInitializationCallback callback)
        {
            Window.Current = new Window();
            Host.Clocked.Clear();
            callback(new ApplicationInitializationCallbackParams());
            Current.OnLaunched(new LaunchActivatedEventArgs());
            Host.Execute("show");
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                Host.Execute(line);
            }
        }
    }

    /// <summary>Ticks every Interval of the host's clock while it is enabled.</summary>
    public class DispatcherTimer : IClocked
    {
        private TimeSpan untilTick;

        public DispatcherTimer()
        {
            Host.Clocked.Add(this);
        }

        public TimeSpan Interval { get; set; }
        public bool IsEnabled { get; private set; }

        public event EventHandler<object> Tick;

        public void Start()
        {
            IsEnabled = true;
            untilTick = Interval;
        }

        public void Stop()
        {
            IsEnabled = false;
        }

        TimeSpan? IClocked.Due => IsEnabled ? untilTick : (TimeSpan?)null;

        void IClocked.Advance(TimeSpan span)
        {
            untilTick -= span;
        }

        void IClocked.Fire()
        {
            untilTick = Interval;
            Tick?.Invoke(this, null);
        }
    }
}
