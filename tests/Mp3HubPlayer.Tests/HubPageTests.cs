/*
 * Tests drive the hub player from end to end. Run sends console output to a shared writer, feeds
 * the given lines as standard input and invokes the program's entry point with no arguments. Show
 * then types further lines through Host.Execute, appending "show" so the window is drawn again.
 * Printed trims each line's indentation, and Last cuts the text down to the final drawing, which
 * starts at its "Frame" line. Times and Item build the expected text for the time row and for one
 * list entry, so the assertions match exact drawn lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Xunit;

namespace Mp3HubPlayer.Tests
{
    /// <summary>
    /// Starts the program as its host does, types the input lines and reads what the window draws.
    /// The host has one window, so these tests share one class and run one at a time.
    /// </summary>
    public class HubPageTests
    {
        /// <summary>
        /// Collects every drawing made during one test, so a second Run in the same test appends to
        /// the first; Last is what separates the drawings.
        /// </summary>
        private readonly StringWriter output = new StringWriter();

        /// <summary>Starts the program with that input; returns what the window printed.</summary>
        private string Run(params string[] input)
        {
            Console.SetOut(output);
            // Lines are joined with "\n", so each input string becomes one command line on
            // standard input.
            Console.SetIn(new StringReader(string.Join("\n", input)));
            // Runs the program's own entry point with an empty argument array, the same way its
            // host starts it.
            typeof(HubPage).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            // Returns everything printed so far, not only this run's output.
            return Printed();
        }

        /// <summary>All that the window printed so far, each line without its indentation.</summary>
        private string Printed() => string.Join("\n", output.ToString().Split('\n').Select(line => line.Trim()));

        /// <summary>The last drawing of the window.</summary>
        private static string Last(string window) => window.Substring(window.LastIndexOf("Frame\n"));

        /// <summary>Types more lines into the running program, then draws the window and returns that drawing.</summary>
        private string Show(params string[] input)
        {
            // The trailing "show" forces a fresh drawing after the typed commands, so Last picks
            // up their effect.
            foreach (var line in input.Append("show"))
            {
                Host.Execute(line);
            }
            return Last(Printed());
        }

        /// <summary>
        /// The slider text is its value followed by its range, and the two time texts show minutes
        /// and seconds with no hour part. For example, 4504 seconds prints as "75:04".
        /// </summary>
        private static string Times(string elapsed, string slider, string total)
        {
            return $"TextBlock currentTimeText \"{elapsed}\"\nSlider playbackSlider {slider}\nTextBlock totalTimeText \"{total}\"";
        }

        /// <summary>
        /// One list entry as drawn: its index, cover image and the title and artist text blocks,
        /// one per line.
        /// </summary>
        private static string Item(int index, string cover, string title, string artist)
        {
            return $"Item {index}\nGrid\nImage {cover}\nStackPanel\nTextBlock \"{title}\"\nTextBlock \"{artist}\"";
        }

        [Fact]
        public void StartShowsTheCatalogueAndTheNowPlayingHeader()
        {
            var window = Run();

            Assert.Contains("TextBlock \"MP3 Hub Player\"", window);
            Assert.Contains("Image albumCover (no image)\nStackPanel\nButton loopButton \"Loop\" tooltip \"Loop: Off\" background Transparent\nButton \"Play\"\nButton \"Pause\"\nButton \"Stop\"", window);
            Assert.Contains(Times("0:00", "0 of 0 to 100", "0:00"), window);
            // Each section starts with "HubSection", then "ListView", then its first entry at
            // index 0.
            Assert.Contains("HubSection \"All Tracks\"\nListView\n" + Item(0, "https://booth.pximg.net/c/620x620/29f6d1b7-bce2-4e6b-b97e-32d85c75c032/i/3530545/594babbc-f567-4c5d-a2fc-70932225b2f4_base_resized.jpg", "ROCKIN' Hardcore", "Fastway"), window);
            Assert.Contains(Item(64, "https://art.example/Assets/ncs/5.jpg", "Electro light - Symbolism", ""), window);
            Assert.Contains(Item(99, "(no image)", "Windows", "K391") + "\nHubSection \"New Tracks\"\nListView\n" + Item(0, "https://audio.example/retaliation.png", "RETALIATION", "fatestchan"), window);
            // The window holds 109 entries: indices 0 to 99 under "All Tracks" and the rest under
            // "New Tracks", each numbered from 0.
            Assert.Equal(109, Regex.Matches(window, "^Item ", RegexOptions.Multiline).Count);
            Assert.EndsWith("Button HomeButton \"Home\"\nButton LibraryButton \"Library\"\nButton PlaylistsButton \"Playlists\"\nButton SettingsButton \"Settings\"\n", window);
            Assert.DoesNotContain("backButton", window);
        }

        [Fact]
        public void PickingATrackShowsItAndLoadsItsStream()
        {
            // A selection in each section is shown; only the later pick, entry 2 of "New Tracks",
            // is playing.
            var window = Last(Run("select All Tracks 0", "select New Tracks 2", "show"));

            Assert.Contains("MediaElement mediaPlayer Opening at 0s https://audio.example/wakeup.mp3", window);
            Assert.Contains("Image albumCover https://i.scdn.co/image/ab67616d0000b273a3a0d9665cc88b29b1d69f8f", window);
            Assert.Contains("TextBlock nowPlayingTitle \"WAKEUP (REMIX)\"\nTextBlock nowPlayingArtist \"MOONDEITY, EPROVES REMIX\"", window);
            Assert.Contains(Times("0:00", "0 of 0 to 100", "0:00"), window);
            // Both lists keep a selected entry at the same time.
            Assert.Equal(new[] { "Item 0 (selected)", "Item 2 (selected)" }, Regex.Matches(window, "^Item .*selected.*$", RegexOptions.Multiline).Select(match => match.Value));

            // A track with no cover clears the one before.
            Assert.Contains("Image albumCover (no image)", Show("select All Tracks 99"));
        }

        [Fact]
        public void AnAudioPathThatIsNoUriShowsAPlaybackErrorAndThePageGoesOn()
        {
            Run();
            var page = (HubPage)((Frame)Window.Current.Content).Content;
            // A relative path is added after startup. With 100 entries already at 0 to 99, it
            // becomes entry 100.
            page.AllTracks.Add(new TrackItem { Title = "Broken", AudioPath = "tracks/broken.mp3" });

            Show("select All Tracks 100", "select New Tracks 0");

            var window = Printed();
            // The failure is reported in a dialog, and the next selection still loads and plays.
            Assert.Contains("MessageDialog: Playback error: Invalid URI: The format of the URI could not be determined.", window);
            Assert.Contains("MediaElement mediaPlayer Opening at 0s https://audio.example/retaliation.mp3", window);
            Assert.Contains("TextBlock nowPlayingTitle \"RETALIATION\"", window);
        }

        [Fact]
        public void OpeningSetsTheLengthStartsTheTimerAndPlays()
        {
            var window = Last(Run("select All Tracks 0", "open 200", "show"));

            Assert.Contains("MediaElement mediaPlayer Playing at 0s of 200s", window);
            Assert.Contains(Times("0:00", "0 of 0 to 200", "3:20"), window);
            // After 1 second the elapsed text reads 0:01, while the slider shows 0.6; the slider
            // value trails the position.
            Assert.Contains(Times("0:01", "0.6 of 0 to 200", "3:20"), Show("wait 1"));
        }

        [Fact]
        public void AnUnknownLengthKeepsThePlaceholderRangeAndStillPlays()
        {
            // "open" with no length leaves the length unknown.
            var window = Last(Run("select All Tracks 2", "open", "wait 5", "show"));

            Assert.Contains("MediaElement mediaPlayer Playing at 5s https://audio.example/miraclerose.mp3", window);
            // The range stays 0 to 100 and the total reads 0:00, yet the position still advances
            // to 5s.
            Assert.Contains(Times("0:00", "0 of 0 to 100", "0:00"), window);
        }

        [Fact]
        public void EachTickTheSliderAndElapsedTimeFollowThePosition()
        {
            Run("select All Tracks 1", "open 4504");

            // At 95 seconds the slider reads 94.8. At 3661 seconds the elapsed text reads 61:01,
            // so minutes keep counting past 59.
            Assert.Contains(Times("1:35", "94.8 of 0 to 4504", "75:04"), Show("wait 95"));
            Assert.Contains(Times("61:01", "3660.6 of 0 to 4504", "75:04"), Show("wait 3566"));
        }

        [Fact]
        public void PlayPauseAndStop()
        {
            Run("select All Tracks 0", "open 200", "wait 95");

            // While paused, ten seconds pass and the elapsed time stays at 1:35.
            var paused = Show("click Pause", "wait 10");
            Assert.Contains("MediaElement mediaPlayer Paused at 95s of 200s", paused);
            Assert.Contains(Times("1:35", "94.8 of 0 to 200", "3:20"), paused);
            Assert.Contains(Times("1:40", "99.6 of 0 to 200", "3:20"), Show("click Play", "wait 5"));
            // Stop returns the position to 0s and keeps the 200-second length. Play then starts
            // again from zero.
            var stopped = Show("click Stop", "wait 5");
            Assert.Contains("MediaElement mediaPlayer Stopped at 0s of 200s", stopped);
            Assert.Contains(Times("0:00", "0 of 0 to 200", "3:20"), stopped);
            Assert.Contains(Times("0:02", "1.8 of 0 to 200", "3:20"), Show("click Play", "wait 2"));
        }

        [Fact]
        public void DraggingTheSliderSeeksAndPlaysOnRelease()
        {
            // Before the track has opened the slider is no time yet: it moves, and nothing seeks.
            var unopened = Last(Run("select All Tracks 0", "drag 30", "show"));
            Assert.Contains("MediaElement mediaPlayer Opening at 0s", unopened);
            Assert.Contains(Times("0:00", "30 of 0 to 100", "0:00"), unopened);

            Run("select All Tracks 0", "open 200", "wait 10", "click Pause");
            // Dragging while paused seeks to 95.4s and resumes playback on release, so five more
            // seconds read 1:40.
            var dragged = Show("drag 95.4");
            Assert.Contains("MediaElement mediaPlayer Playing at 95.4s of 200s", dragged);
            Assert.Contains(Times("1:35", "95.4 of 0 to 200", "3:20"), dragged);
            Assert.Contains(Times("1:40", "100.2 of 0 to 200", "3:20"), Show("wait 5"));
        }

        [Fact]
        public void LoopPlaysATrackAgainAtItsEndAndOffLeavesItAtTheStart()
        {
            // Loop is switched on before the track is picked. The button turns green with the
            // tooltip "Loop: On".
            Run("click Loop", "select All Tracks 3", "open 3");

            // The track is 3 seconds long, so after 4 seconds it has restarted once and sits at
            // 1s.
            var looped = Show("wait 4");
            Assert.Contains("Button loopButton \"Loop\" tooltip \"Loop: On\" background Green", looped);
            Assert.Contains("MediaElement mediaPlayer Playing at 1s of 3s", looped);
            Assert.Contains(Times("0:01", "0.8 of 0 to 3", "0:03"), looped);

            // With loop off, the track plays to its end and then stops at 0s, keeping its length.
            var ended = Show("click Loop", "wait 3");
            Assert.Contains("Button loopButton \"Loop\" tooltip \"Loop: Off\" background Transparent", ended);
            Assert.Contains("MediaElement mediaPlayer Stopped at 0s of 3s", ended);
            Assert.Contains(Times("0:00", "0 of 0 to 3", "0:03"), ended);
        }
    }
}
