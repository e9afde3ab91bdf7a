/*
 * Plays audio from two hard-coded track lists through the page's mediaPlayer control and keeps a
 * seek slider and two time labels in step with playback. Selecting a TrackItem in a ListView
 * (SongSelected) stops playback, fills the now-playing fields and sets the source. MediaOpened
 * then sizes the slider in seconds, starts the 200 ms DispatcherTimer and starts playing. Each
 * tick copies the position into the slider and labels. Pressing the slider sets isUserDragging,
 * which stops the tick from writing and lets ValueChanged seek instead; releasing clears it and
 * resumes. MediaEnded either replays from zero when looping is on or resets the display.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;
using Windows.UI.Xaml.Input;
using Windows.UI.Xaml.Media;
using Windows.UI.Xaml.Navigation;
using System;
using System.Collections.ObjectModel;
using Windows.UI;

namespace Mp3HubPlayer
{
    public sealed partial class HubPage : Page
    {
        /// <summary>
        /// Shared by every playback handler: started by MediaOpened, Play, PointerReleased and the
        /// loop restart, and stopped by Pause, Stop, MediaEnded, SongSelected and navigation away,
        /// so its running state follows the player's.
        /// </summary>
        private DispatcherTimer playbackTimer;
        /// <summary>
        /// True only between a pointer press and release on the slider. While it is true,
        /// PlaybackTimer_Tick does not write to the slider, and PlaybackSlider_ValueChanged is
        /// allowed to seek.
        /// </summary>
        private bool isUserDragging = false;
        /// <summary>
        /// Toggled by LoopButton_Click and read only in MediaEnded, so a change mid-track takes
        /// effect when the current track finishes.
        /// </summary>
        private bool isLooping = false;
        /// <summary>
        /// Set by SongSelected and read only by MediaEnded, where a null value prevents looping
        /// before any track has been chosen.
        /// </summary>
        private TrackItem currentTrack;

        /// <summary>
        /// An ObservableCollection, so a bound list follows items added or removed later. The page
        /// raises no property-change notification, so a binding does not see a new collection
        /// assigned after it has been read.
        /// </summary>
        public ObservableCollection<TrackItem> AllTracks { get; set; }
        /// <summary>
        /// Filled in the constructor as its own TrackItem instances, separate from the entries in
        /// AllTracks.
        /// </summary>
        public ObservableCollection<TrackItem> NewTracks { get; set; }

        /// <summary>
        /// The order matters here: named controls are created first, then the timer and both
        /// collections, and DataContext is set last so bindings resolve against collections that
        /// are already filled.
        /// </summary>
        public HubPage()
        {
            // Creates the named controls (mediaPlayer, playbackSlider, the time texts and others)
            // that every handler below uses, so it has to run before anything touches them.
            this.InitializeComponent();

            // Initialize the timer for playback updates
            playbackTimer = new DispatcherTimer();
            // Gives five ticks a second. The timer is not started here; it first runs when media
            // opens or when Play is pressed.
            playbackTimer.Interval = TimeSpan.FromMilliseconds(200);
            // DispatcherTimer raises Tick on the UI thread, which lets the handler set slider and
            // text properties directly without marshalling.
            playbackTimer.Tick += PlaybackTimer_Tick;

            // Insertion order is display order. Some entries leave out AlbumCoverPath or Artist;
            // SongSelected turns an empty or missing cover path into no image. A few entries
            // repeat another entry's audio path or title, and each one is still a separate item in
            // the list.
            AllTracks = new ObservableCollection<TrackItem>
            {
                new TrackItem { Title = "ROCKIN' Hardcore", AlbumCoverPath = "https://booth.pximg.net/c/620x620/29f6d1b7-bce2-4e6b-b97e-32d85c75c032/i/3530545/594babbc-f567-4c5d-a2fc-70932225b2f4_base_resized.jpg", AudioPath = "https://ia804506.us.archive.org/1/items/initial-d-5th-stage-soundtrack-rockin-hardcore-reupload_202107/Initial%20D%205th%20Stage%20Soundtrack%20-%20Rockin%27%20Hardcore%20%28REUPLOAD%29.mp3", Artist = "Fastway" },
                new TrackItem { Title = "PROJECT III Remix", AudioPath = "https://ia600906.us.archive.org/29/items/penseesdeauville/Initial%20D%205th%20Stage%20Sound%20File%20-%20Project%20D%20III.mp3", AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273f0d6546794cb5d0b5d41588b" ,Artist= "ARYHM Remix" },
                new TrackItem { Title = "Galla - Miracle Rose",AudioPath = "https://audio.example/miraclerose.mp3", AlbumCoverPath= "https://static.zerochan.net/Initial.D.full.1184790.jpg", Artist = "Galla, いさみんチャンネル" },
                new TrackItem { Title = "Precious Heart - SSG",AudioPath = "https://audio.example/preciousheart.mp3", AlbumCoverPath = "https://blogger.googleusercontent.com/img/b/R29vZ2xl/AVvXsEg6Apzv91t3j7f9FqJdrAnzXxAocDgI8E4IuWnpyPSBO7k5q837Ov2GWHxBTrhoLjU_Skp-xFGEyky2yuwNMsA_7Ht2GxjSZVg4O5D_Kp6d91LvVB_eQOn21LbnkGnJsA-5kftYf1D1uatc/w1200-h630-p-k-no-nu/street_fighter_ex3_cover.jpg" , Artist = "Capcom, SSG" },
                new TrackItem { Title = "DeLeo - Save Another day for me",AudioPath = "https://audio.example/saveanotherdayforme.mp3", AlbumCoverPath = "https://i.discogs.com/fFGJBrZI_jyGAdrprDaThtBt0gjecrn2Tgt9RtHiFME/rs:fit/g:sm/q:90/h:400/w:397/czM6Ly9kaXNjb2dz/LWRhdGFiYXNlLWlt/YWdlcy9SLTE0MTUw/MjEzLTE1Njg3NjMw/NDMtNDczMC5qcGVn.jpeg", Artist = "Deleo" },
                new TrackItem { Title = "Still I love you (NC)", AudioPath = "https://audio.example/stilliloveyou.mp3",AlbumCoverPath = "https://static.wikia.nocookie.net/school-days/images/d/dc/Cover.jpg/revision/latest?cb=20200511110231", Artist = "JPREMIXI"},
                new TrackItem { Title = "イノセント・ブルー (NC)",AudioPath = "https://audio.example/pureblue.mp3",AlbumCoverPath = "https://static.wikia.nocookie.net/school-days/images/d/dc/Cover.jpg/revision/latest?cb=20200511110231" , Artist = "JP REMIXI"},
                new TrackItem { Title = "紅蓮華 EUROBEAT Remix",AudioPath = "https://audio.example/gurenge.mp3" , AlbumCoverPath = "https://i1.sndcdn.com/artworks-000587244338-vn5orc-t500x500.jpg",Artist = "Turbo"},
                new TrackItem { Title = "Onegai Muscle Eurobeat Remix",AudioPath = "https://audio.example/onegaimuscle.mp3",AlbumCoverPath = "https://i1.sndcdn.com/artworks-000587937692-ya2zt6-t500x500.jpg" , Artist = "Turbo"},
                new TrackItem { Title = "Number Two - 009 sound system",AudioPath = "https://audio.example/no2.mp3", AlbumCoverPath = "https://dl.marmak.net.pl/images/009%20Sound%20System/009%20Sound%20System.jpg",  Artist = "009 sound system" },
                new TrackItem { Title = "Shine Down - 009 sound system", AudioPath = "https://audio.example/shinedown.mp3",AlbumCoverPath = "https://dl.marmak.net.pl/images/009%20Sound%20System/009%20Sound%20System.jpg",  Artist = "009 sound system"},
                new TrackItem { Title = "Holy Ghost - 009 sound system", AudioPath = "https://audio.example/holyghost.mp3", AlbumCoverPath = "https://dl.marmak.net.pl/images/009%20Sound%20System/009%20Sound%20System.jpg",  Artist = "009 sound system" },
                new TrackItem { Title = "Trinity - 009 sound system",AudioPath = "https://audio.example/trinity.mp3", AlbumCoverPath = "https://dl.marmak.net.pl/images/009%20Sound%20System/009%20Sound%20System.jpg",  Artist = "009 sound system" },
                new TrackItem { Title = "Turbo - Il Vento D'oro Eurobeat Remix", AudioPath = "https://audio.example/jojor.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000610578931-oybc3y-t500x500.jpg", Artist = "Turbo"},
                new TrackItem { Title = "Turbo - A Cruel Angels Thesis Eurobeat Remix", AudioPath = "https://audio.example/eva.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000567230594-q8qfvo-t1080x1080.jpg", Artist = "Turbo"},
                new TrackItem { Title = "pugcat - 立ち上がリーヨ", AudioPath = "https://audio.example/立ち上がリーヨ.mp3", AlbumCoverPath = "https://cdn.aniplaylist.com/thumbnails/aE93evFQvpEFc1CeKHTXdgvVrKnPLEoJdizRE2MJ.jpeg",  Artist = "T-Pistonz, pugcat" },
                new TrackItem { Title = "KEEP ON MOVIN - BLINKU (MIKU REMIX)", AudioPath = "https://audio.example/kom.mp3", AlbumCoverPath = "https://content.bookoff.co.jp/goodsimages/LL/001589/0015890003LL.jpg",  Artist = "m.o.v.e , Blinku" },
                new TrackItem { Title = "BLAZIN BEAT - BLINKU (MIKU REMIX)", AudioPath = "https://audio.example/blazinbeat.mp3",  AlbumCoverPath = "https://content.bookoff.co.jp/goodsimages/LL/001589/0015890003LL.jpg", Artist = "m.o.v.e , Blinku" },
                new TrackItem { Title = "With a spirit - 009 sound system", AudioPath = "https://audio.example/wtaspirit.mp3", AlbumCoverPath = "https://dl.marmak.net.pl/images/009%20Sound%20System/009%20Sound%20System.jpg", Artist = "009 sound system" },
                new TrackItem { Title = "SmokeDeau - Mes pensées le soir (V1)", AudioPath = "https://audio.example/penseesdeauville.mp3", AlbumCoverPath = "https://source.boomplaymusic.com/group10/M00/06/29/ffeab3b4a91f46daa89f504b1958261d_320_320.jpg",  Artist = "Smoking Deauville" },
                new TrackItem { Title = "Kidous - caramelldansen (NC)", AudioPath = "https://audio.example/caramelldansen.mp3", AlbumCoverPath = "https://i.kfs.io/album/global/68318497,0v1/fit/500x500.jpg",  Artist = "Caramella Girls, KidousRemix" },
                new TrackItem { Title = "DIVE INTO STREAM - BLINKU (MIKU REMIX)", AudioPath = "https://audio.example/dintos.mp3",  AlbumCoverPath = "https://content.bookoff.co.jp/goodsimages/LL/001589/0015890003LL.jpg", Artist = "m.o.v.e , Blinku" },
                new TrackItem { Title = "love n Money - BLINKU (MIKU REMIX)", AudioPath = "https://audio.example/lnm.mp3", AlbumCoverPath = "https://i.discogs.com/fFGJBrZI_jyGAdrprDaThtBt0gjecrn2Tgt9RtHiFME/rs:fit/g:sm/q:90/h:400/w:397/czM6Ly9kaXNjb2dz/LWRhdGFiYXNlLWlt/YWdlcy9SLTE0MTUw/MjEzLTE1Njg3NjMw/NDMtNDczMC5qcGVn.jpeg", Artist = "ZaZa , Blinku" },
                new TrackItem { Title = "Get the future - Maiko", AudioPath = "https://audio.example/getthefuture.mp3", AlbumCoverPath = "https://i.discogs.com/fFGJBrZI_jyGAdrprDaThtBt0gjecrn2Tgt9RtHiFME/rs:fit/g:sm/q:90/h:400/w:397/czM6Ly9kaXNjb2dz/LWRhdGFiYXNlLWlt/YWdlcy9SLTE0MTUw/MjEzLTE1Njg3NjMw/NDMtNDczMC5qcGVn.jpeg", Artist = "Maiko" },
                new TrackItem { Title = "savior of the sky - odyssey", AudioPath = "https://audio.example/sots.mp3",  AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273a26d6981fe9eb597edf6f64c", Artist = "Odyseey" },
                new TrackItem { Title = "センヲコエテ - Koshida",AudioPath = "https://audio.example/swt.mp3", AlbumCoverPath = "https://audio.example/VOL2.jpg", Artist = "Koshida" },
                new TrackItem { Title = "夜乃風車 - crazy beats",AudioPath = "https://audio.example/fc.mp3", AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273a26d6981fe9eb597edf6f64c", Artist = "Crazy beats" },
                new TrackItem { Title = "SPEEDY NIGHT - 越田Rute隆人",AudioPath = "https://audio.example/sn.mp3" , AlbumCoverPath = "https://audio.example/VOL2.jpg", Artist = "越田Rute隆人"},
                new TrackItem { Title = "JJD - Adventure", AudioPath = "https://audio.example/Adventure.mp3",AlbumCoverPath = "https://art.example/Assets/ncs/3.jpg" , Artist = "JJD"},
                new TrackItem { Title = "Jim Yosef - Arrow",AudioPath = "https://audio.example/Arrow.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/1.jpg", Artist = "Jim Yosef" },
                new TrackItem { Title = "Disfigure - Blank",AudioPath = "https://audio.example/Blank.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg" , Artist = "Disfigure"},
                new TrackItem { Title = "Tobu - Candyland", AudioPath = "https://audio.example/Candyland.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/4.jpeg", Artist = "Tobu" },
                new TrackItem { Title = "Lensko - Cetus", AudioPath = "https://audio.example/Cetus.mp3",  AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg", Artist = "Lensko" },
                new TrackItem { Title = "Lensko - Circles",AudioPath = "https://audio.example/Circles%20Lensko.mp3" , AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg", Artist = "Lensko" },
                new TrackItem { Title = "Tobu - Cloud 9",AudioPath = "https://audio.example/Cloud%209.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/1.jpg" , Artist = "Tobu"},
                new TrackItem { Title = "Elektronomia - Energy", AudioPath = "https://audio.example/Energy.mp3",AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg", Artist = "Elektronomia"},
                new TrackItem { Title = "Distrion ft Alex - Entropy",AudioPath = "https://audio.example/Entropy.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" , Artist = "Distrion, Alex"},
                new TrackItem { Title = "Tobu - Good Times",AudioPath = "https://audio.example/Good%20Times.mp3" , AlbumCoverPath = "https://art.example/Assets/ncs/1.jpg", Artist = "Tobu"},
                new TrackItem { Title = "Desmon - Hellcat", AudioPath = "https://audio.example/Hellcat.mp3",AlbumCoverPath = "https://art.example/Assets/ncs/3.jpg", Artist = "Desmon"},
                new TrackItem { Title = "OMFG - Hello",  AudioPath = "https://audio.example/Hello.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000101331401-iecrgv-t500x500.jpg",  Artist = "OMFG"},
                new TrackItem { Title = "JPB - High", AudioPath = "https://audio.example/High.mp3",AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg" , Artist = "JPB"},
                new TrackItem { Title = "Tobu - Higher",AudioPath = "https://audio.example/Higher%20tobu.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg" , Artist = "Tobu"},
                new TrackItem { Title = "Tobu - Hope",  AudioPath = "https://audio.example/Hope.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg" , Artist = "Tobu"},
                new TrackItem { Title = "Tobu - Infectious",AudioPath = "https://audio.example/Infectious.mp3" , AlbumCoverPath = "https://art.example/Assets/ncs/4.jpeg" , Artist = "Tobu"},
                new TrackItem { Title = "Turbo - Il Vento D'oro Eurobeat Remix", AudioPath = "https://audio.example/jojor.mp3", Artist = "Turbo" },
                new TrackItem { Title = "DEAF KEV - Invincible",AudioPath = "https://audio.example/Invincible.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/3.jpg" , Artist = "DEAF KEV"},
                new TrackItem { Title = "TheFatRat - Jackpot",AudioPath = "https://audio.example/Jackpot.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/3.jpg" , Artist = "TheFatRat"},
                new TrackItem { Title = "Elektronomia - Limitless",AudioPath = "https://audio.example/Limitless.mp3" , AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" , Artist = "Elektronomia"},
                new TrackItem { Title = "Jim Yusef - Link", AudioPath = "https://audio.example/Link.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg" , Artist = "Jim Yusef"},
                new TrackItem { Title = "TheFatRat - Monody", AudioPath = "https://audio.example/Monody.mp3",AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg" , Artist = "TheFatRat" },
                new TrackItem { Title = "Different Heaven - My heart",AudioPath = "https://audio.example/My%20Heart.mp3" ,AlbumCoverPath = "https://art.example/Assets/ncs/1.jpg", Artist = "Different Heaven" },
                new TrackItem { Title = "Cartoon ft. Jeja - On & On",AudioPath = "https://audio.example/On%20&%20On.mp3" , AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg", Artist = "Cartoon" },
                new TrackItem { Title = "RetroVision - Puzzle",AudioPath = "https://audio.example/Puzzle.mp3" , AlbumCoverPath = "https://art.example/Assets/ncs/4.jpeg", Artist = "RetroVision" },
                new TrackItem { Title = "TheFatRat - Time Lapse",AudioPath = "https://audio.example/Time%20Lapse.mp3",AlbumCoverPath = "https://art.example/Assets/ncs/3.jpg", Artist = "TheFatRat" },
                new TrackItem { Title = "TheFatRat - Windfall",AudioPath = "https://audio.example/Windfall.mp3" ,  AlbumCoverPath = "https://art.example/Assets/ncs/1.jpg" , Artist = "TheFatRat"},
                new TrackItem { Title = "TheFatRat - Xenogenesis",AudioPath = "https://audio.example/Xenogenesis.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" , Artist = "TheFatRat"},
                new TrackItem { Title = "fate$tchan - Betrayal LV.2",AudioPath = "https://audio.example/betrayal2.mp3", AlbumCoverPath = "https://audio.example/VOL2.jpg" , Artist = "fate$tchan"},
                new TrackItem { Title = "D Team - Speed Car",AudioPath = "https://audio.example/speedcar.mp3", AlbumCoverPath = "https://images.steamusercontent.com/ugc/91602195880297962/30F251D981CE47D9BB590D485C5961F945E16AC2/?imw=512&&ima=fit&impolicy=Letterbox&imcolor=%23000000&letterbox=false", Artist = "D TEAM" },
                new TrackItem { Title = "Lensko - Let's Go!",AudioPath = "https://audio.example/Let's%20Go!.mp3",  AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" , Artist = "Lensko"},
                new TrackItem { Title = "Different Heaven - Nekozilla",AudioPath = "https://audio.example/Nekozilla.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg",  Artist = "Different Heaven" },
                new TrackItem { Title = "Ahrix - Nova", AudioPath = "https://audio.example/Nova.mp3",AlbumCoverPath = "https://art.example/Homework%20Assets/n.jpg" , Artist = "Ahrix"},
                new TrackItem { Title = "LFZ - Popsicle", AudioPath = "https://audio.example/Popsicle.mp3",  AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" ,Artist = "LFZ"},
                new TrackItem { Title = "Elektronomia - Sky High",AudioPath = "https://audio.example/Sky%20High.mp3",  AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" , Artist = "Elektronomia"},
                new TrackItem { Title = "Tobu - Sun burst", AudioPath = "https://audio.example/Sunburst.mp3", AlbumCoverPath = "https://art.example/Homework%20Assets/t.jpg" , Artist = "Tobu"},
                new TrackItem { Title = "Electro light - Symbolism",AudioPath = "https://audio.example/Symbolism.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg"  },
                new TrackItem { Title = "Unity", AudioPath = "https://audio.example/Unity.mp3", AlbumCoverPath = "https://art.example/Homework%20Assets/ft.jpg" , Artist = "TheFatRat"},
                new TrackItem { Title = "Fluxxwave (REMIX)", AudioPath = "https://audio.example/fluxrm.mp3", AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273aa00c31473fe4542a1ed81a2",Artist = "clovis reyes, EPROVES REMIX" },
                new TrackItem { Title = "WAKEUP (REMIX)", AudioPath = "https://audio.example/wakeup.mp3",  AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273a3a0d9665cc88b29b1d69f8f" , Artist = "MOONDEITY, EPROVES REMIX"},
                new TrackItem { Title = "fate$tchan - betrayal LV.2 ( JP REMIX )",AudioPath = "https://audio.example/betrayal2o.mp3",   AlbumCoverPath = "https://audio.example/VOL2.jpg" , Artist = "fate$tchan"},
                new TrackItem { Title = "fate$tchan - betrayal LV.1",AudioPath = "https://audio.example/betrayal1.mp3",  AlbumCoverPath = "https://audio.example/VOL1.jpg" , Artist = "fate$tchan"},
                new TrackItem { Title = "ORQUESTRA MALDITA_BR (EPROVES REMIX)",AudioPath = "https://audio.example/br.mp3",  AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b2735443e7ddafe075e963a6bd34" , Artist = "EPROVES REMIX"},
                new TrackItem { Title = "Preserved Vampire Remix",AudioPath = "https://audio.example/pvam.mp3", AlbumCoverPath = "https://audio.example/VOL2.jpg", Artist = "Dimention Movie" },
                new TrackItem { Title = "No Life Queen - DJ Command Remix", AudioPath = "https://audio.example/nlq.mp3",  AlbumCoverPath = "https://audio.example/VOL1.jpg", Artist = "DJ COMMAND" },
                new TrackItem { Title = "MaxBrhon - CyberpunkBass",AudioPath = "https://audio.example/MaxBrhonCyberpunkBass.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg", Artist = "MaxBarthon" },
                new TrackItem { Title = "Battle Formula - Sudo Kyoichii",AudioPath = "https://audio.example/sudo.mp3",  AlbumCoverPath = "https://static.wikia.nocookie.net/initiald/images/5/58/Dbestselect.jpg/revision/latest?cb=20200317063958" ,Artist = "INITIAL D" },
                new TrackItem { Title = "Maybe Tonight Remix - Mako&Sayuki",AudioPath = "https://audio.example/maybetonight.mp3",  AlbumCoverPath = "https://i1.sndcdn.com/artworks-000123477049-b0o5t1-t500x500.jpg" , Artist = "MAKO & SAYUKI"},
                new TrackItem { Title = "Lchavasse - Lunar Abyss",AudioPath = "https://audio.example/lunarabyss.mp3", AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273f0d6546794cb5d0b5d41588b" ,Artist = "Lchavasse"},
                new TrackItem { Title = "rgLed - Win7 Error Dubstep Remix", AudioPath = "https://audio.example/w7er.mp3",  AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg",Artist = "rgLed" },
                new TrackItem { Title = "rgLed - Win8 Error Dubstep Remix", AudioPath = "https://audio.example/w8er.mp3",  AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg" ,Artist = "rgLed"},
                new TrackItem { Title = "Crowd Pleasers - SPD remix", AudioPath = "https://audio.example/vol1.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg"  , Artist = "SPD TEAM"},
                new TrackItem { Title = "Sugar & Spice - DJ Rexy Remix",AudioPath = "https://audio.example/sugarspice.mp3",  AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg" , Artist = "SPD TEAM"},
                new TrackItem { Title = "Rainbow in the sky - SPD Remix", AudioPath = "https://audio.example/rainbow.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg"  , Artist = "SPD TEAM"},
                new TrackItem { Title = "Akina Mountain - SPD Remix", AudioPath = "https://audio.example/headpac.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg"   , Artist = "SPD TEAM"},
                new TrackItem { Title = "Crowd Pleasers - Vol 1",AudioPath = "https://audio.example/vol1.mp3",  AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg", Artist = "SPD TEAM"},
                new TrackItem { Title = "Lia - All Around", AudioPath = "https://audio.example/allaround.mp3", AlbumCoverPath = "https://static.wikia.nocookie.net/eurobeat/images/6/63/EYCA-12185-6_Cover.jpg/revision/latest/scale-to-width/360?cb=20220314234118" ,Artist = "Lia"},
                new TrackItem { Title = "Nutty - Secret Love",  AudioPath = "https://audio.example/secretlove.mp3", AlbumCoverPath = "https://static.wikia.nocookie.net/eurobeat/images/4/4c/Initial_D_Vocal_Battle_Special_feat_Takahashi_Bros_Red_Suns.jpg/revision/latest?cb=20210515170210" , Artist = "Nutty" },
                new TrackItem { Title = "IMPACT BLUE - D_remix", AudioPath = "https://audio.example/impactblue.mp3", AlbumCoverPath = "https://static.wikia.nocookie.net/eurobeat/images/f/f0/Mako_%26_Sayuki.png/revision/latest?cb=20240913102823" ,Artist = "MAKO&SAYUKI" },
                new TrackItem { Title = "Rage Your Dream - Miku VER.",AudioPath = "https://audio.example/RYD.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000080513631-qri2uk-t500x500.jpg"  , Artist = "Hatsune Miku"},
                new TrackItem { Title = "Feel the fire - Ace Warrior", AudioPath = "https://audio.example/feelthefire.mp3", AlbumCoverPath = "https://static.wikia.nocookie.net/eurobeat/images/6/63/EYCA-12185-6_Cover.jpg/revision/latest/scale-to-width/360?cb=20220314234118",  Artist = "Ace Warrior" },
                new TrackItem { Title = "Eat Me - Desire",AudioPath = "https://audio.example/desireeatme.mp3" , AlbumCoverPath = "https://static.wikia.nocookie.net/eurobeat/images/6/63/EYCA-12185-6_Cover.jpg/revision/latest/scale-to-width/360?cb=20220314234118" , Artist = "Desire"},
                new TrackItem { Title = "STARVING RAVEN", AudioPath = "https://ia800906.us.archive.org/29/items/penseesdeauville/%E3%80%90%E6%9D%B1%E6%96%B9Vocal%EF%BC%8FEurobeat%E3%80%91%20STARVING%20RAVEN%20%E3%80%8CSOUND%20HOLIC%E3%80%8D.mp3", AlbumCoverPath = "https://booth.pximg.net/c/620x620/29f6d1b7-bce2-4e6b-b97e-32d85c75c032/i/3530545/594babbc-f567-4c5d-a2fc-70932225b2f4_base_resized.jpg", Artist = "nana takahashi, jp remixi" },
                new TrackItem { Title = "NIGHTS OF NIGHTS", AudioPath = "https://ia601500.us.archive.org/12/items/all-night-of-knights-cool-and-create/01.%20Night%20of%20Knights.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-eSFCJwALz1vHiUmq-YyP7Fg-t500x500.jpg", Artist = "Flowering Night Remix" },
                new TrackItem { Title = "IGNITE THE POWER", AudioPath = "https://ia800906.us.archive.org/29/items/penseesdeauville/IGNITE%20THE%20POWER.mp3", AlbumCoverPath = "https://i1.sndcdn.com/artworks-000587244338-vn5orc-t500x500.jpg", Artist = "nana takahashi, th remix" },
                new TrackItem { Title = "00 HEAVEN", AudioPath = "https://ia800906.us.archive.org/29/items/penseesdeauville/%E3%80%90%E6%9D%B1%E6%96%B9Vocal%EF%BC%8FEurobeat%E3%80%91%2000%20HEAVEN%20%E3%80%8CSOUND%20HOLIC%E3%80%8D.mp3", AlbumCoverPath = "https://booth.pximg.net/c/620x620/29f6d1b7-bce2-4e6b-b97e-32d85c75c032/i/3530545/594babbc-f567-4c5d-a2fc-70932225b2f4_base_resized.jpg", Artist = "nana takahashi, th remix" },
                new TrackItem { Title = "FIRST STORM", AudioPath = "https://ia800906.us.archive.org/29/items/penseesdeauville/FIRST%20STORM%20%EF%BD%9C%20%F0%9D%90%BB%F0%9D%91%8E%F0%9D%91%A1%F0%9D%91%A0%F0%9D%91%A2%F0%9D%91%9B%F0%9D%91%92%20%F0%9D%91%80%F0%9D%91%96%F0%9D%91%98%F0%9D%91%A2%20%EF%BD%9C%20No%20Copyright%20%F0%9F%8E%B5.mp3", AlbumCoverPath = "https://4.bp.blogspot.com/-AWpspn7Y3s8/W5cF7ARoIOI/AAAAAAAAB94/3Ei2aP2wRpge-RDOuhvVqAifJUybiGvzwCLcBGAs/s640/433737.jpg", Artist = "Hatsune Miku" },
                new TrackItem { Title = "HAZY MOON", AudioPath = "https://ia600906.us.archive.org/29/items/penseesdeauville/Hazy%20Moon%20-%20Hatsune%20Miku%20%28%20no%20copyright%20music%20%29.mp3", AlbumCoverPath = "https://4.bp.blogspot.com/-AWpspn7Y3s8/W5cF7ARoIOI/AAAAAAAAB94/3Ei2aP2wRpge-RDOuhvVqAifJUybiGvzwCLcBGAs/s640/433737.jpg", Artist = "Hatsune Miku" },
                new TrackItem { Title = "Ievan Polkka (Sped up)", AudioPath = "https://ia800906.us.archive.org/29/items/penseesdeauville/Ievan%20Polkka%20Song%20-%20Hatsune%20Miku%20%28Copyright%20Free%20Song%29.mp3", AlbumCoverPath = "https://4.bp.blogspot.com/-AWpspn7Y3s8/W5cF7ARoIOI/AAAAAAAAB94/3Ei2aP2wRpge-RDOuhvVqAifJUybiGvzwCLcBGAs/s640/433737.jpg", Artist = "Hatsune Miku" },
                new TrackItem { Title = "DIVE INTO STREAM", AudioPath = "https://ia600906.us.archive.org/29/items/penseesdeauville/dintos.mp3", AlbumCoverPath = "https://4.bp.blogspot.com/-AWpspn7Y3s8/W5cF7ARoIOI/AAAAAAAAB94/3Ei2aP2wRpge-RDOuhvVqAifJUybiGvzwCLcBGAs/s640/433737.jpg", Artist = "Hatsune Miku" },
                new TrackItem { Title = "Nekozilla",  AudioPath = "https://ia803109.us.archive.org/27/items/generic-nekozilla-lfz-remix-_different-heaven_-6189037-wEqcGyYvm/nekozilla-lfz-remix-_different-heaven_-6189037-wEqcGyYvm-nekozilla-lfz-remix-_different-heaven_-6189037-wEqcGyYvm.mp3", Artist = "LFZ Remix" },
                new TrackItem { Title = "Windows",  AudioPath = "https://ia801701.us.archive.org/11/items/stilliloveyou/K-391%20-%20Windows.mp3", Artist = "K391" },
            };

            // Several entries use the same audio and cover paths as AllTracks entries but are new
            // objects, so selecting a track here or its counterpart there loads the same audio
            // while currentTrack refers to whichever object was selected.
            NewTracks = new ObservableCollection<TrackItem>
            {
                new TrackItem { Title = "RETALIATION", AudioPath = "https://audio.example/retaliation.mp3", AlbumCoverPath = "https://audio.example/retaliation.png" , Artist = "fatestchan"},
                new TrackItem { Title = "Fluxxwave (REMIX)", AudioPath = "https://audio.example/fluxrm.mp3", AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273aa00c31473fe4542a1ed81a2",Artist = "clovis reyes, EPROVES REMIX" },
                new TrackItem { Title = "WAKEUP (REMIX)", AudioPath = "https://audio.example/wakeup.mp3",  AlbumCoverPath = "https://i.scdn.co/image/ab67616d0000b273a3a0d9665cc88b29b1d69f8f" , Artist = "MOONDEITY, EPROVES REMIX"},
                new TrackItem { Title = "Let's Go!", AudioPath = "https://audio.example/Let's%20Go!.mp3",  AlbumCoverPath = "https://art.example/Assets/ncs/5.jpg" , Artist = "Lensko"},
                new TrackItem { Title = "Nova", AudioPath = "https://audio.example/Nova.mp3",AlbumCoverPath = "https://art.example/Homework%20Assets/n.jpg" , Artist = "Ahrix"},
                new TrackItem { Title = "Nekozilla",AudioPath = "https://audio.example/Nekozilla.mp3", AlbumCoverPath = "https://art.example/Assets/ncs/2.jpg",  Artist = "Different Heaven" },
                new TrackItem { Title = "Hello", AudioPath = "https://audio.example/Hello.mp3",  AlbumCoverPath = "https://i1.sndcdn.com/artworks-000101331401-iecrgv-t500x500.jpg",  Artist = "OMFG"},
                new TrackItem { Title = "Time Lapse",AudioPath = "https://audio.example/Time%20Lapse.mp3",AlbumCoverPath = "http://p3.music.126.net/3J6hdwFuZrVHM7lLV87d0A==/7733964790497492.jpg", Artist = "TheFatRat" },
                new TrackItem { Title = "Puzzle", AudioPath = "https://audio.example/Puzzle.mp3",  AlbumCoverPath = "https://images.genius.com/3c9ef21847601b170e2271248d9940c9.1000x1000x1.png" , Artist = "Retro Vision"}
            };

            // Set the DataContext for binding
            this.DataContext = this;
        }

        /// <summary>
        /// Runs on every arrival at the page, including return navigation, so the back button's
        /// visibility is recomputed from the current history each time.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Collapsed when there is no back history, for example when this is the first page in
            // the Frame.
            backButton.Visibility = Frame.CanGoBack ? Visibility.Visible : Visibility.Collapsed;
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // Checked again at click time because the history can change after OnNavigatedTo set
            // the button's visibility.
            if (Frame.CanGoBack)
            {
                Frame.GoBack();
            }
        }

        private void HomeButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void LibraryButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void PlaylistsButton_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SettingsButton_Click(object sender, RoutedEventArgs e)
        {
        }

        // Helper method to format time
        private string FormatTime(TimeSpan time)
        {
            // Minutes are not wrapped at 60. For example, 125 s gives "2:05" and 3725 s gives
            // "62:05", because (int)TotalMinutes truncates 62.08 to 62 and Seconds is 5, padded to
            // two digits by D2.
            return $"{(int)time.TotalMinutes}:{time.Seconds:D2}";
        }

        // Playback slider events
        private void PlaybackSlider_ValueChanged(object sender, RangeBaseValueChangedEventArgs e)
        {
            // Slider values are seconds, because MediaOpened and the timer set Maximum from the
            // duration's TotalSeconds. The isUserDragging check lets only user drags seek. Without
            // it, the timer's own writes to Value would be sent back into Position on every
            // correction, and the resets in Stop, MediaEnded and SongSelected would also seek.
            if (isUserDragging && mediaPlayer != null && mediaPlayer.NaturalDuration.HasTimeSpan)
            {
                try
                {
                    // Dragging to 90.0 moves playback to 1:30 and updates the current-time label
                    // straight away, because the timer skips its updates while dragging.
                    mediaPlayer.Position = TimeSpan.FromSeconds(e.NewValue);
                    currentTimeText.Text = FormatTime(TimeSpan.FromSeconds(e.NewValue));
                }
                catch (Exception ex)
                {
                    // A failed seek is only written to the debug output. The slider keeps the
                    // dragged value, and the next tick after release moves it back to the real
                    // position if they differ by more than half a second.
                    System.Diagnostics.Debug.WriteLine($"Seek error: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Starts a drag. The flag has to be set before any ValueChanged from the same gesture
        /// arrives, or that first value would not seek.
        /// </summary>
        private void PlaybackSlider_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            isUserDragging = true;
            System.Diagnostics.Debug.WriteLine("Dragging started");
            
            if (mediaPlayer != null)
            {
                // Pause is only requested when the current media reports that it can pause. The
                // timer keeps running, but its ticks return early while the flag is set.
                if (mediaPlayer.CanPause)
                {
                    mediaPlayer.Pause();
                }
            }
        }

        private void PlaybackTimer_Tick(object sender, object e)
        {
            // Leaving the slider alone during a drag stops the 200 ms updates from pulling the
            // thumb back to the playing position under the user's pointer.
            if (isUserDragging) return;

            // Nothing is updated until the media reports a known duration, for example while a
            // source is still opening or when the stream reports no length.
            if (mediaPlayer != null && mediaPlayer.NaturalDuration.HasTimeSpan)
            {
                try
                {
                    var position = mediaPlayer.Position;
                    var duration = mediaPlayer.NaturalDuration.TimeSpan;

                    // A zero duration would make Maximum 0 and the labels "0:00", so that case is
                    // skipped.
                    if (duration.TotalSeconds > 0)
                    {
                        // Update slider only if changed significantly
                        if (Math.Abs(playbackSlider.Maximum - duration.TotalSeconds) > 1)
                        {
                            // The 1 s tolerance avoids re-setting Maximum on every tick. For
                            // example, if Maximum is 180 and the duration is reported as 180.4,
                            // nothing changes; 181.5 replaces it.
                            playbackSlider.Maximum = duration.TotalSeconds;
                        }
                        
                        // The 0.5 s tolerance means the slider is only corrected when it drifts.
                        // If the slider is at 10.0 with playback at 10.3, nothing changes; at 10.6
                        // it jumps. At 200 ms per tick, normal playback therefore moves the thumb
                        // about every third tick, while the labels below change on every tick.
                        if (Math.Abs(playbackSlider.Value - position.TotalSeconds) > 0.5)
                        {
                            playbackSlider.Value = position.TotalSeconds;
                        }

                        // Update time texts
                        currentTimeText.Text = FormatTime(position);
                        // Rewritten on each tick, so a duration that is refined after opening
                        // shows up in the label even when the slider's Maximum stays within its 1
                        // s tolerance.
                        totalTimeText.Text = FormatTime(duration);
                    }
                }
                catch (Exception ex)
                {
                    // Errors from reading the player are only logged. The timer keeps running, and
                    // the next tick tries again.
                    System.Diagnostics.Debug.WriteLine($"Timer error: {ex.Message}");
                }
            }
        }

        /// <summary>
        /// Ends a drag. The last ValueChanged seek has already set Position, so playback resumes
        /// from the dragged point.
        /// </summary>
        private void PlaybackSlider_PointerReleased(object sender, PointerRoutedEventArgs e)
        {
            // Cleared first so that the ticks which follow update the slider again from the
            // player.
            isUserDragging = false;
            
            // Keep playing after seek
            if (mediaPlayer != null)
            {
                // Play is called unconditionally, so releasing the slider resumes playback even if
                // it was paused or stopped before the drag began.
                mediaPlayer.Play();
                // A Pause before the drag stopped the timer, so it is started again here.
                playbackTimer.Start();
                // The timer will update the slider automatically through PlaybackTimer_Tick
            }
    }

        // Media player events
        private void MediaPlayer_MediaOpened(object sender, RoutedEventArgs e)
        {
            // Sets up the slider only when the length is known. For media without a known
            // duration, the slider keeps the placeholder range from SongSelected and the timer is
            // not started here, but playback below still begins.
            if (mediaPlayer.NaturalDuration.HasTimeSpan)
            {
                TimeSpan duration = mediaPlayer.NaturalDuration.TimeSpan;
                // A range from 0 to the duration in seconds lets slider values be used directly as
                // seek positions with TimeSpan.FromSeconds.
                playbackSlider.Minimum = 0;
                playbackSlider.Maximum = duration.TotalSeconds;
                // Resets the thumb before the timer starts, so the first tick compares against 0
                // rather than the previous track's position.
                playbackSlider.Value = 0;
                
                currentTimeText.Text = "0:00";
                // Shows the full length right away, before the first tick, for example "3:45" for
                // a 225 s track.
                totalTimeText.Text = FormatTime(duration);
                
                // Start the timer
                playbackTimer.Start();
            }
            
            // Automatically start playback
            mediaPlayer.Play();
        }

        /// <summary>
        /// Fires when playback reaches the end of the media. It is the only place where isLooping
        /// is used.
        /// </summary>
        private void MediaPlayer_MediaEnded(object sender, RoutedEventArgs e)
        {
            // Stopped before deciding, so that in the non-looping case no later tick overwrites
            // the reset values below.
            playbackTimer.Stop();
            
            // Both conditions are needed. A null currentTrack means nothing was selected through
            // SongSelected, and in that case the display is reset instead.
            if (isLooping && currentTrack != null)
            {
                // Looping is enabled - restart playback
                mediaPlayer.Position = TimeSpan.Zero;
                // Playback restarts from Position zero, which was set on the line above, and the
                // timer is resumed so the slider follows the new pass.
                mediaPlayer.Play();
                playbackTimer.Start();
            }
            else
            {
                // Maximum keeps the finished track's length, so the slider still covers the whole
                // track after this reset.
                playbackSlider.Value = 0;
                currentTimeText.Text = "0:00";
            }
        }

        // Loop button
        private void LoopButton_Click(object sender, RoutedEventArgs e)
        {
            // Only the flag changes here. Playback is not affected until the current track ends.
            isLooping = !isLooping;
            
            if (isLooping)
            {
                // The background colour and the tooltip are the only visual signs of loop state,
                // and they are set in both branches so they always match the flag.
                loopButton.Background = new SolidColorBrush(Colors.Green);
                ToolTipService.SetToolTip(loopButton, "Loop: On");
            }
            else
            {
                loopButton.Background = new SolidColorBrush(Colors.Transparent);
                ToolTipService.SetToolTip(loopButton, "Loop: Off");
            }
        }

        // Play button
        private void Play_Click(object sender, RoutedEventArgs e)
        {
            // Play and the timer are started together, so the labels and slider resume updating as
            // soon as playback resumes.
            if (mediaPlayer != null)
            {
                mediaPlayer.Play();
                playbackTimer.Start();
            }
        }

        // Pause button
        private void Pause_Click(object sender, RoutedEventArgs e)
        {
            if (mediaPlayer != null)
            {
                // Stopping the timer freezes the slider and labels at the paused position instead
                // of polling a position that does not change.
                mediaPlayer.Pause();
                playbackTimer.Stop();
            }
        }

        // Stop button
        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            if (mediaPlayer != null)
            {
                // The labels and slider are reset by hand below because the timer is stopped and
                // would not show the change.
                mediaPlayer.Stop();
                playbackTimer.Stop();
                playbackSlider.Value = 0;
                currentTimeText.Text = "0:00";
            }
        }

        // When a track is selected
        private async void SongSelected(object sender, SelectionChangedEventArgs e)
        {
            // The pattern match requires a ListView sender and a TrackItem selection. When the
            // selection is cleared (SelectedItem is null) or holds another type, the handler does
            // nothing.
            if (sender is ListView listView && listView.SelectedItem is TrackItem selectedTrack)
            {
                // Stored before loading so that MediaEnded can loop this track. The reference is
                // kept even if the source assignment below fails.
                currentTrack = selectedTrack;
                
                // Stop current playback
                if (mediaPlayer != null)
                {
                    // Stops the previous track and the timer before the source changes, so no tick
                    // reports the old track's position against the new track's UI.
                    mediaPlayer.Stop();
                    playbackTimer.Stop();
                }

                // Update UI with track information
                nowPlayingTitle.Text = selectedTrack.Title;
                // Title and artist are copied as plain strings. Entries with no Artist pass a null
                // value.
                nowPlayingArtist.Text = selectedTrack.Artist;
                // An empty or missing cover path, as in the last two AllTracks entries, clears the
                // image. Otherwise the path is parsed as an absolute URI for a BitmapImage.
                albumCover.Source = string.IsNullOrEmpty(selectedTrack.AlbumCoverPath)
                    ? null
                    : new Windows.UI.Xaml.Media.Imaging.BitmapImage(new Uri(selectedTrack.AlbumCoverPath));

                // Reset player
                playbackSlider.Value = 0;
                // A placeholder range until MediaOpened replaces it with the real duration in
                // seconds.
                playbackSlider.Maximum = 100;
                currentTimeText.Text = "0:00";
                totalTimeText.Text = "0:00";

                // Load the new track
                try
                {
                    // Setting Source starts opening the media, and MediaOpened then starts the
                    // timer and playback. new Uri throws here for a null or malformed AudioPath,
                    // which is handled by the catch below.
                    mediaPlayer.Source = new Uri(selectedTrack.AudioPath);
                }
                catch (Exception ex)
                {
                    // Only exceptions thrown while setting the source reach this dialog. Failures
                    // reported later by the player itself do not come through here.
                    var dialog = new Windows.UI.Popups.MessageDialog($"Playback error: {ex.Message}");
                    // Awaiting the dialog is why the handler is async void. Selection handling
                    // resumes only after the user closes it.
                    await dialog.ShowAsync();
                }
            }
        }

        // Header Click
        private void Hub_SectionHeaderClick(object sender, HubSectionHeaderClickEventArgs e)
        {
        }

        /// <summary>
        /// Runs when navigating away from the page.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Only the timer is stopped, so ticks stop touching the page's controls. mediaPlayer
            // itself is not stopped by this method.
            if (playbackTimer != null)
            {
                playbackTimer.Stop();
            }
            // The base call runs after the timer has been stopped.
            base.OnNavigatedFrom(e);
        }
    }
}
