namespace Mp3HubPlayer
{
    /// <summary>
    /// One track of the catalogue: what the lists and the now-playing header show, and the
    /// stream that the media element plays.
    /// </summary>
    public class TrackItem
    {
        public string Title { get; set; }
        public string Artist { get; set; }
        public string AlbumCoverPath { get; set; }
        public string AudioPath { get; set; }
    }
}
