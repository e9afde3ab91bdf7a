// Stand-in for the window and the input of the Windows UI platform, which can't run here: the
// window's visible tree is drawn as indented text, and typed lines are carried out as the input
// commands of ../shared/DESIGN.md. A person types them; a test sends them through Execute.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Media.Imaging;

namespace Windows.UI.Xaml
{
    /// <summary>Something that the clock moves: a timer, or media while it plays.</summary>
    internal interface IClocked
    {
        /// <summary>The time until its next event, or null when none is due.</summary>
        TimeSpan? Due { get; }

        void Advance(TimeSpan span);

        void Fire();
    }

    public static class Host
    {
        /// <summary>What the clock moves; time passes only on "wait".</summary>
        internal static readonly List<IClocked> Clocked = new List<IClocked>();

        /// <summary>Carries out one input line; one that can't be carried out prints why.</summary>
        public static void Execute(string line)
        {
            var words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return;
            }
            var rest = words.Length > 1 ? words[1] : "";
            var error = words[0] switch
            {
                "show" => Show(),
                "click" => Click(rest),
                "select" => Select(rest),
                "header" => Header(rest),
                "drag" => Drag(rest),
                "open" => Open(rest),
                "wait" => Wait(rest),
                _ => "unknown command",
            };
            if (error != null)
            {
                Console.WriteLine($"cannot carry out \"{line.Trim()}\": {error}");
            }
        }

        private static string Show()
        {
            if (Window.Current.Content != null)
            {
                Draw(Window.Current.Content, 0);
            }
            return null;
        }

        /// <summary>The window's elements, each with whether it is shown (no collapsed element above it).</summary>
        private static IEnumerable<(UIElement Element, bool Shown)> Walk(UIElement element, bool shown = true)
        {
            shown &= element.Visibility == Visibility.Visible;
            yield return (element, shown);
            foreach (var child in element.VisualChildren)
            {
                foreach (var inner in Walk(child, shown))
                {
                    yield return inner;
                }
            }
        }

        private static IEnumerable<T> Shown<T>() where T : UIElement
        {
            var all = Window.Current.Content == null ? Enumerable.Empty<(UIElement Element, bool Shown)>() : Walk(Window.Current.Content);
            return all.Where(pair => pair.Shown).Select(pair => pair.Element).OfType<T>();
        }

        private static string Click(string name)
        {
            var (button, shown) = Walk(Window.Current.Content)
                .FirstOrDefault(pair => pair.Element is Button found && (found.Name == name || Equals(found.Content, name)));
            if (button == null)
            {
                return "no such button";
            }
            if (!shown)
            {
                return "the button is collapsed";
            }
            ((Button)button).OnClick();
            return null;
        }

        private static HubSection Section(string header) => Shown<HubSection>().FirstOrDefault(section => Equals(section.Header, header));

        private static string Select(string arguments)
        {
            var space = arguments.LastIndexOf(' ');
            var section = space < 0 ? null : Section(arguments.Substring(0, space));
            if (section == null)
            {
                return "no such hub section";
            }
            var list = Walk(section).Select(pair => pair.Element).OfType<ListView>().FirstOrDefault();
            if (list == null || !int.TryParse(arguments.Substring(space + 1), out var index) || !list.Select(index))
            {
                return "no such item in that section";
            }
            return null;
        }

        private static string Header(string header)
        {
            var section = Section(header);
            if (section == null || !section.IsHeaderInteractive)
            {
                return "no such interactive hub section";
            }
            ((Hub)section.Parent).ClickHeader();
            return null;
        }

        /// <summary>Presses the slider, moves it to that value and releases it.</summary>
        private static string Drag(string seconds)
        {
            var slider = Shown<Slider>().FirstOrDefault();
            if (slider == null || !TryNumber(seconds, out var value))
            {
                return slider == null ? "no slider" : "not a number";
            }
            // A real drag passes through intermediate values and raises ValueChanged for each one,
            // while here the value jumps once between a single press and a single release.
            slider.RaisePointer(true);
            slider.Value = value;
            slider.RaisePointer(false);
            return null;
        }

        private static string Open(string seconds)
        {
            // Media opens here only on this command, which also sets its length, while on the
            // platform a source opens by itself and its length comes from the media.
            var media = Shown<MediaElement>().FirstOrDefault(found => found.CurrentState == MediaElementState.Opening);
            if (media == null)
            {
                return "no media source is opening";
            }
            if (seconds.Length == 0)
            {
                media.Open(null);
            }
            else if (TryNumber(seconds, out var length) && length >= 0)
            {
                media.Open(TimeSpan.FromSeconds(length));
            }
            else
            {
                return "not a length in seconds";
            }
            return null;
        }

        /// <summary>Lets that much time pass; what falls due meanwhile happens in time order.</summary>
        private static string Wait(string seconds)
        {
            if (!TryNumber(seconds, out var span) || span < 0)
            {
                return "not a number of seconds";
            }
            // Time stands still between commands in this stub, while on the platform timers and
            // playback move with the wall clock.
            var left = TimeSpan.FromSeconds(span);
            while (true)
            {
                var next = Clocked.Where(clocked => clocked.Due <= left).OrderBy(clocked => clocked.Due).FirstOrDefault();
                var step = next?.Due ?? left;
                foreach (var clocked in Clocked)
                {
                    clocked.Advance(step);
                }
                left -= step;
                if (next == null)
                {
                    return null;
                }
                next.Fire();
            }
        }

        private static bool TryNumber(string text, out double number)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }

        private static void Draw(UIElement element, int depth)
        {
            if (element.Visibility == Visibility.Collapsed)
            {
                return;
            }
            var parts = new[] { element.GetType().Name, (element as FrameworkElement)?.Name, Shows(element) };
            Console.WriteLine(new string(' ', 2 * depth) + string.Join(" ", parts.Where(part => !string.IsNullOrEmpty(part))));
            if (element is ListView list)
            {
                var items = list.Items;
                for (int i = 0; i < items.Count; i++)
                {
                    Console.WriteLine(new string(' ', 2 * depth + 2) + "Item " + i + (i == list.SelectedIndex ? " (selected)" : ""));
                    Draw(list.BuildItem(items[i]), depth + 2);
                }
            }
            foreach (var child in element.VisualChildren)
            {
                Draw(child, depth + 1);
            }
        }

        /// <summary>What an element shows, in a few words.</summary>
        private static string Shows(UIElement element)
        {
            switch (element)
            {
                case TextBlock text:
                    return Quote(text.Text);
                case Button button:
                    return Quote(button.Content)
                        + (button.ToolTip == null ? "" : " tooltip " + Quote(button.ToolTip))
                        + (button.Background is SolidColorBrush brush ? " background " + typeof(Colors).GetProperties().First(color => color.GetValue(null).Equals(brush.Color)).Name : "");
                case Image image:
                    return (image.Source as BitmapImage)?.UriSource.OriginalString ?? "(no image)";
                case Slider slider:
                    return $"{Number(slider.Value)} of {Number(slider.Minimum)} to {Number(slider.Maximum)}";
                case HubSection section:
                    return Quote(section.Header);
                case MediaElement media:
                    return $"{media.CurrentState} at {Number(media.Position.TotalSeconds)}s"
                        + (media.NaturalDuration.HasTimeSpan ? $" of {Number(media.NaturalDuration.TimeSpan.TotalSeconds)}s" : "")
                        + (media.Source == null ? "" : " " + media.Source.OriginalString);
                default:
                    return null;
            }
        }

        private static string Quote(object value) => "\"" + value + "\"";

        private static string Number(double value) => value.ToString("0.###", CultureInfo.InvariantCulture);
    }
}
