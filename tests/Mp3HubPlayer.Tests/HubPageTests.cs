using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Mp3HubPlayer.Tests
{
    /// <summary>
    /// Starts the program as its host does, types the input lines and reads what the window draws.
    /// The host has one window, so these tests share one class and run one at a time.
    /// </summary>
    public class HubPageTests
    {
        /// <summary>Everything the window printed, each line without its indentation.</summary>
        private static string Run(params string[] input)
        {
            var window = new StringWriter();
            Console.SetOut(window);
            Console.SetIn(new StringReader(string.Join("\n", input)));
            typeof(HubPage).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            return string.Join("\n", window.ToString().Split('\n').Select(line => line.Trim()));
        }

        /// <summary>The last drawing of the window.</summary>
        private static string Last(string window) => window.Substring(window.LastIndexOf("Frame\n"));

        private static string Item(int index, string cover, string title, string artist)
        {
            return $"Item {index}\nGrid\nImage {cover}\nStackPanel\nTextBlock \"{title}\"\nTextBlock \"{artist}\"";
        }

        [Fact]
        public void StartShowsTheCatalogueAndTheNowPlayingHeader()
        {
            var window = Run();

            Assert.Contains("TextBlock \"MP3 Hub Player\"", window);
            Assert.Contains("Image albumCover (no image)\nStackPanel\nButton loopButton \"Loop\" tooltip \"Loop: Off\" background Transparent\nButton \"Play\"\nButton \"Pause\"", window);
            Assert.Contains("TextBlock currentTimeText \"0:00\"\nSlider playbackSlider 0 of 0 to 100\nTextBlock totalTimeText \"0:00\"", window);
            Assert.Contains("HubSection \"All Tracks\"\nListView\n" + Item(0, "https://booth.pximg.net/c/620x620/29f6d1b7-bce2-4e6b-b97e-32d85c75c032/i/3530545/594babbc-f567-4c5d-a2fc-70932225b2f4_base_resized.jpg", "ROCKIN' Hardcore", "Fastway"), window);
            Assert.Contains(Item(64, "https://art.example/Assets/ncs/5.jpg", "Electro light - Symbolism", ""), window);
            Assert.Contains(Item(99, "(no image)", "Windows", "K391") + "\nHubSection \"New Tracks\"\nListView\n" + Item(0, "https://audio.example/retaliation.png", "RETALIATION", "fatestchan"), window);
            Assert.Equal(109, Regex.Matches(window, "^Item ", RegexOptions.Multiline).Count);
            Assert.EndsWith("Button HomeButton \"Home\"\nButton LibraryButton \"Library\"\nButton PlaylistsButton \"Playlists\"\nButton SettingsButton \"Settings\"\n", window);
            Assert.DoesNotContain("backButton", window);
        }
    }
}
