// Stand-in for the controls of the Windows UI platform (Windows.UI.Xaml.Controls), which can't run
// here: the members that src/ and its XAML use, with the behaviour that ../shared/DESIGN.md gives
// them. Layout and styling members that only a renderer reads are left out.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Markup;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;

namespace Windows.UI.Xaml.Controls.Primitives
{
    public delegate void RangeBaseValueChangedEventHandler(object sender, RangeBaseValueChangedEventArgs e);

    public sealed class RangeBaseValueChangedEventArgs : RoutedEventArgs
    {
        internal RangeBaseValueChangedEventArgs(double oldValue, double newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public double OldValue { get; }
        public double NewValue { get; }
    }

    /// <summary>Keeps Value within Minimum..Maximum and tells each change.</summary>
    public class RangeBase : Control
    {
        private double minimum, maximum = 1, current;

        public event RangeBaseValueChangedEventHandler ValueChanged;

        public double Minimum
        {
            get => minimum;
            set
            {
                minimum = value;
                maximum = Math.Max(maximum, value);
                Value = current;
            }
        }

        public double Maximum
        {
            get => maximum;
            set
            {
                maximum = Math.Max(value, minimum);
                Value = current;
            }
        }

        public double Value
        {
            get => current;
            set
            {
                var old = current;
                current = Math.Min(Math.Max(value, minimum), maximum);
                if (current != old)
                {
                    ValueChanged?.Invoke(this, new RangeBaseValueChangedEventArgs(old, current));
                }
            }
        }
    }
}

namespace Windows.UI.Xaml.Controls
{
    public class Control : FrameworkElement
    {
        public Brush Background { get; set; }
    }

    [ContentProperty(Name = nameof(Content))]
    public class ContentControl : Control
    {
        public object Content { get; set; }

        internal override IEnumerable<UIElement> VisualChildren => Content is UIElement element ? new[] { element } : Array.Empty<UIElement>();
    }

    public class UserControl : ContentControl
    {
    }

    public class Page : UserControl
    {
        public Frame Frame { get; internal set; }

        protected virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        /// <summary>
        /// The arguments carry nothing in this stub, unlike the platform's NavigationEventArgs,
        /// which gives the page type, the parameter and the navigation mode.
        /// </summary>
        internal void NavigatedTo() => OnNavigatedTo(new NavigationEventArgs());

        internal void NavigatedFrom() => OnNavigatedFrom(new NavigationEventArgs());
    }

    public class Frame : ContentControl
    {
        private readonly Stack<Type> backStack = new Stack<Type>();

        public bool CanGoBack => backStack.Count > 0;

        public bool Navigate(Type sourcePageType)
        {
            if (Content is Page page)
            {
                backStack.Push(page.GetType());
            }
            Show(sourcePageType);
            // Navigation always reports success here, while on the platform Navigate returns false
            // when the navigation is cancelled.
            return true;
        }

        public void GoBack()
        {
            Show(backStack.Pop());
        }

        private void Show(Type pageType)
        {
            var page = (Page)Activator.CreateInstance(pageType);
            page.Frame = this;
            page.Parent = this;
            (Content as Page)?.NavigatedFrom();
            Content = page;
            page.NavigatedTo();
        }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void OnClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    [ContentProperty(Name = nameof(Children))]
    public class Panel : FrameworkElement
    {
        public IList<UIElement> Children { get; } = new List<UIElement>();

        internal override IEnumerable<UIElement> VisualChildren => Children;
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Slider : Primitives.RangeBase
    {
    }

    public static class ToolTipService
    {
        public static void SetToolTip(DependencyObject element, object value)
        {
            element.ToolTip = value;
        }
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    /// <summary>Builds one item from ItemTemplate for each item of ItemsSource, as it stands.</summary>
    public class ListView : Control
    {
        public object ItemsSource { get; set; }
        public DataTemplate ItemTemplate { get; set; }
        /// <summary>
        /// Both are read-only from outside in this stub, whereas on the platform setting
        /// SelectedItem or SelectedIndex selects that item.
        /// </summary>
        public object SelectedItem { get; private set; }
        public int SelectedIndex { get; private set; } = -1;

        public event SelectionChangedEventHandler SelectionChanged;

        internal IList<object> Items => (ItemsSource as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();

        /// <summary>Selects item index, telling SelectionChanged when it is another item; false when there is none.</summary>
        internal bool Select(int index)
        {
            var items = Items;
            if (index < 0 || index >= items.Count)
            {
                return false;
            }
            if (index != SelectedIndex)
            {
                SelectedIndex = index;
                SelectedItem = items[index];
                // The arguments are empty here, so a handler has to read SelectedItem, while the
                // platform's SelectionChangedEventArgs carries AddedItems and RemovedItems.
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
            return true;
        }

        internal FrameworkElement BuildItem(object item)
        {
            var root = (FrameworkElement)ItemTemplate.LoadContent();
            root.Parent = this;
            root.DataContext = item;
            return root;
        }
    }

    public delegate void HubSectionHeaderClickEventHandler(object sender, HubSectionHeaderClickEventArgs e);

    public sealed class HubSectionHeaderClickEventArgs
    {
    }

    [ContentProperty(Name = nameof(Sections))]
    public class Hub : Control
    {
        public object Header { get; set; }
        public IList<HubSection> Sections { get; } = new List<HubSection>();

        public event HubSectionHeaderClickEventHandler SectionHeaderClick;

        /// <summary>
        /// The arguments name no section in this stub, unlike the platform's
        /// HubSectionHeaderClickEventArgs, whose Section gives the clicked one.
        /// </summary>
        internal void ClickHeader() => SectionHeaderClick?.Invoke(this, new HubSectionHeaderClickEventArgs());

        internal override IEnumerable<UIElement> VisualChildren => (Header is UIElement header ? new[] { header } : Array.Empty<UIElement>()).Concat(Sections);
    }

    /// <summary>Its content is built from ContentTemplate, with the hub's DataContext.</summary>
    [ContentProperty(Name = nameof(ContentTemplate))]
    public class HubSection : Control
    {
        private UIElement content;

        public object Header { get; set; }
        public bool IsHeaderInteractive { get; set; }
        public DataTemplate ContentTemplate { get; set; }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                content = content ?? (UIElement)ContentTemplate?.LoadContent();
                return content == null ? Array.Empty<UIElement>() : new[] { content };
            }
        }
    }

    /// <summary>
    /// Stands in for the media pipeline and the speakers: it keeps a source, a state and a
    /// position, which the host's clock moves while it plays. Nothing is downloaded or heard.
    /// </summary>
    public class MediaElement : FrameworkElement, IClocked
    {
        private Uri source;
        private TimeSpan position;

        public MediaElement()
        {
            Host.Clocked.Add(this);
        }

        public MediaElementState CurrentState { get; private set; }
        public Duration NaturalDuration { get; private set; }
        /// <summary>
        /// Always true in this stub, whereas the platform reports whether the opened media can be
        /// paused.
        /// </summary>
        public bool CanPause => true;

        /// <summary>Setting it starts opening the source; the host's "open" finishes it.</summary>
        public Uri Source
        {
            get => source;
            set
            {
                source = value;
                position = TimeSpan.Zero;
                NaturalDuration = default;
                CurrentState = MediaElementState.Opening;
            }
        }

        /// <summary>Setting it seeks, to no further than the length.</summary>
        public TimeSpan Position
        {
            get => position;
            set => position = NaturalDuration.HasTimeSpan && value > NaturalDuration.TimeSpan ? NaturalDuration.TimeSpan : value;
        }

        public event RoutedEventHandler MediaOpened;
        public event RoutedEventHandler MediaEnded;

        private bool IsOpen => CurrentState != MediaElementState.Closed && CurrentState != MediaElementState.Opening;

        public void Play()
        {
            if (IsOpen)
            {
                CurrentState = MediaElementState.Playing;
            }
        }

        public void Pause()
        {
            if (CurrentState == MediaElementState.Playing)
            {
                CurrentState = MediaElementState.Paused;
            }
        }

        public void Stop()
        {
            if (IsOpen)
            {
                CurrentState = MediaElementState.Stopped;
                position = TimeSpan.Zero;
            }
        }

        /// <summary>The source finishes opening, with that length, or none for a live or unknown one.</summary>
        internal void Open(TimeSpan? length)
        {
            NaturalDuration = length.HasValue ? new Duration(length.Value) : default;
            // Opening leaves the media stopped until Play is called, while on the platform
            // AutoPlay is true by default, so playback starts by itself once MediaOpened is
            // raised.
            CurrentState = MediaElementState.Stopped;
            MediaOpened?.Invoke(this, new RoutedEventArgs());
        }

        TimeSpan? IClocked.Due => CurrentState == MediaElementState.Playing && NaturalDuration.HasTimeSpan && NaturalDuration.TimeSpan > TimeSpan.Zero
            ? NaturalDuration.TimeSpan - position
            : (TimeSpan?)null;

        void IClocked.Advance(TimeSpan span)
        {
            if (CurrentState == MediaElementState.Playing)
            {
                Position += span;
            }
        }

        /// <summary>At the length it stops, and tells MediaEnded.</summary>
        void IClocked.Fire()
        {
            Stop();
            MediaEnded?.Invoke(this, new RoutedEventArgs());
        }
    }
}
