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
    public static class Host
    {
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
                "select" => Select(rest),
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
