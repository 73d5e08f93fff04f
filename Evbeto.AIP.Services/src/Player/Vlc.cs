using System;
using System.Runtime.InteropServices;
 
namespace Evbeto.AIP.Services.Player
{
    /// <summary>
    /// Every entry point here uses the Cdecl convention and passes engine, player, list and media
    /// objects as bare IntPtr handles, so nothing is released automatically. Each handle returned
    /// by a _new call has to be paired by the caller with its matching _release call, and a handle
    /// must not be used once it is released. A VlcEventCallback passed to libvlc_event_attach is
    /// held only by native code. The caller has to keep that delegate referenced until
    /// libvlc_event_detach, or the garbage collector can reclaim it while the engine may still call
    /// it.
    /// </summary>
    public static class Vlc
    {
 		//create instance of libvlc
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_new(
            int argc, [MarshalAs(UnmanagedType.LPArray, ArraySubType = UnmanagedType.LPStr)] params string[] argv);
 	 	//destroy (free) a libvlc instance
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_release(IntPtr pVlcInstance);

 	 	//decrease the reference count of a media list instance. if the reference count reaches 0, the list will be released.
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_list_release(IntPtr pVlcCollection);
 
 	 	//create new media player object
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_media_player_new(
			IntPtr pVlcInstance);

 	 	//create new media list object new blank play list
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_media_list_new(
			IntPtr pVlcInstance);

 	 	//get event manager from media player instance
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_media_player_event_manager(
			IntPtr pVlcPlayer);

 	 	//release media player object
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_player_release(IntPtr pVlcPlayer);

		// register for an event notification
         [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_event_attach(
		    IntPtr pEventManager, 
    		libvlc_event_e eventType, 
    		[MarshalAs(UnmanagedType.FunctionPtr)] VlcEventCallback callback, 
    		IntPtr userData);

		// unregister a notification
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_event_detach(
		    IntPtr pEventManager, 
    		libvlc_event_e eventType, 
    		[MarshalAs(UnmanagedType.FunctionPtr)] VlcEventCallback callback, 
    		IntPtr userData);

		// lock media list object 
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_list_lock(IntPtr pVlcCollection);

		// unlock media list object
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_list_unlock(IntPtr pVlcCollection);        

		// remove index from media list object
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_media_list_remove_index(
			IntPtr pVlcCollection,
			int index);
        
        // create a new media object with MRL(file path) as data source
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_media_new_location(
			IntPtr pVlcInstance, 
			[MarshalAs(UnmanagedType.LPStr)] string pathAsUri);
 
 		// parse media object	
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_parse(IntPtr pMediaItem);        

 		// get media object duration	
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern long libvlc_media_get_duration(
			IntPtr pMediaItem);

 		// add media object to media list	
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_media_list_add_media(
		    IntPtr pVlcCollection, 
		    IntPtr pMediaItem);

		// get media object meta data    
        [DllImport("libvlc.dll", 
            EntryPoint="libvlc_media_get_meta", 
            CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_media_get_meta(
		    IntPtr pMediaItem, 
		    libvlc_meta_t metaFlag);
        
  		// get the number of items in the media list 
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_media_list_count(IntPtr pVlcCollection);

 		// returns true if player is currently playing	
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool libvlc_media_player_is_playing(
		    IntPtr pVlcPlayer);

 		// stops player	current media item
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_media_player_stop(IntPtr pVlcPlayer);

 		// get media object from media list index
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr libvlc_media_list_item_at_index(
		    IntPtr pPlayer, 
		    int idx);

  		// add media object to media player
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_player_set_media(
		    IntPtr pVlcPlayer, 
		    IntPtr pMediaItem);

   		//start playing	current of media item
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_media_player_play(IntPtr pVlcPlayer);

  		// retrieve current audio level for media player
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_audio_get_volume(IntPtr pVlcPlayer);

 		// set current audio level
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int libvlc_audio_set_volume(
			IntPtr pVlcPlayer, 
			int volume);

 		//Release a media descriptor's reference count		
        [DllImport("libvlc.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void libvlc_media_release(IntPtr pMediaItem);

        //Callback prototype for VLC event notification
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void VlcEventCallback(IntPtr ev, IntPtr data);

        // Vlc events
        public enum libvlc_event_e
        {
            // A media descriptor's meta data was modified.
            // libvlc_media_meta_changed
            libvlc_MediaMetaChanged = 0,
    
            // A media descriptor's sub-item tree was modified.
            // libvlc_media_subitem_added
            libvlc_MediaSubItemAdded = 1,
    
            // A media descriptor's duration was modified.
            // libvlc_media_duration_changed
            libvlc_MediaDurationChanged = 2,
    
            // A media descriptor was (un)parsed.
            // libvlc_media_parsed_changed
            libvlc_MediaParsedChanged = 3,
            
            // reserved
            libvlc_MediaFreed = 4,
            
            // reserved
            libvlc_MediaStateChanged = 5,
            
            // Media player related events
            libvlc_MediaPlayerMediaChanged = 0x100,
            /// <summary>
            /// These values are passed straight to native code as event identifiers, so each one
            /// must equal the number the engine uses. This group starts at 0x100 and counts up by
            /// one, which makes NothingSpecial 0x101.
            /// </summary>
            libvlc_MediaPlayerNothingSpecial = 0x101,
            /// <summary>
            /// Opening is 0x102. Any member inserted above it in this group would shift this value
            /// and every implicit value after it.
            /// </summary>
            libvlc_MediaPlayerOpening = 0x102,
            /// <summary>
            /// Buffering is 0x103. The members from SeekableChanged onward have no explicit value
            /// and keep counting from PositionChanged. For example, SeekableChanged is 0x10D and
            /// PausableChanged is 0x10E.
            /// </summary>
            libvlc_MediaPlayerBuffering = 0x103,
            
            // The media player started playing one of its elementary (audio, 
            // video) streams.
            // libvlc_media_player_playing
            libvlc_MediaPlayerPlaying = 0x104,
            
            // Media player paused
            // libvlc_media_player_paused
            libvlc_MediaPlayerPaused = 0x105,

            // Media player stopped
            // libvlc_media_player_stopped
            libvlc_MediaPlayerStopped = 0x106,

            // Media player forward (eg. skip x secs)
            // libvlc_media_player_forward
            libvlc_MediaPlayerForward = 0x107,
            
            // Media player backward (eg. skip back y secs)
            // libvlc_media_player_backward
            libvlc_MediaPlayerBackward = 0x108,
            
            // Play queue ended
            // libvlc_media_player_end_reached
            libvlc_MediaPlayerEndReached = 0x109,
            
            // Play failure
            // libvlc_media_player_farewell
            libvlc_MediaPlayerEncounteredError = 0x10A,
            
            // Media player timebase is changed.
            // (convert to time_t to get elepased play time since start)
            // libvlc_media_player_time_changed
            libvlc_MediaPlayerTimeChanged = 0x10B,
            
            // Media player position is changed.  
            // (value is time since current media started playing)
            // libvlc_media_player_position_changed
            libvlc_MediaPlayerPositionChanged = 0x10C,
            
            // Media player seekable changed
            // libvlc_media_player_seekable_changed
            libvlc_MediaPlayerSeekableChanged,
            
            // Media player pausable changed
            // libvlc_media_player_pausable_changed
            libvlc_MediaPlayerPausableChanged,
            
            // Media player title changed
            // libvlc_media_player_title_changed
            libvlc_MediaPlayerTitleChanged,
            
            // Media player Snapshot taken
            // libvlc_media_player_snapshot_taken
            libvlc_MediaPlayerSnapshotTaken,
            
            // Media player Length changed
            // libvlc_media_player_length_changed
            libvlc_MediaPlayerLengthChanged,

            // vout related events
            libvlc_MediaPlayerVout,
            
            // Media list related events
            
            // an item was added to a media list
            // libvlc_media_list_item_added
            libvlc_MediaListItemAdded = 0x200,
            
            // an item will be added to a media list
            // libvlc_media_list_will_add_item
            libvlc_MediaListWillAddItem,
            
            // an item was deleted from media list
            // libvlc_media_list_item_deleted
            libvlc_MediaListItemDeleted,
            
            // an item will be deleted
            // libvlc_media_list_will_delete_item
            libvlc_MediaListWillDeleteItem,

            // Media list view related events
            
            // an item was added to media list view
            // libvlc_media_list_view_item_added
            libvlc_MediaListViewItemAdded = 0x300,
            
            // an item is about to be added to media list view
            // libvlc_media_list_view_will_add_item
            libvlc_MediaListViewWillAddItem,
            
            // an item was deletetd from media list view
            // libvlc_media_list_view_item_deleted
            libvlc_MediaListViewItemDeleted,
            
            // an item is about to be deleted from media list view
            // libvlc_media_list_view_will_delete_item
            libvlc_MediaListViewWillDeleteItem,

            // Media list player related events
            // playback of media list item has ended and next selected to play
            // libvlc_media_list_player_played
            libvlc_MediaListPlayerPlayed = 0x400,
            
            // next item was selected (either by user or to follow play mode)
            // libvlc_media_list_player_next_item_set
            libvlc_MediaListPlayerNextItemSet,
            
            // stop was called while player was playing
            // libvlc_media_list_player_stopped
            libvlc_MediaListPlayerStopped,

            // Media discoverer related events
            
            // libvlc_media_discoverer_started
            libvlc_MediaDiscovererStarted = 0x500,
            // libvlc_media_discoverer_ended
           libvlc_MediaDiscovererEnded,


            // VLM related events
            libvlc_VlmMediaAdded = 0x600,
            /// <summary>
            /// Members from here to the end of the enum take implicit values that continue from
            /// VlmMediaAdded = 0x600, so VlmMediaRemoved is 0x601. Reordering or inserting a member
            /// here changes the number sent to libvlc_event_attach for every later member.
            /// </summary>
            libvlc_VlmMediaRemoved,
            /// <summary>
            /// VlmMediaChanged is 0x602.
            /// </summary>
            libvlc_VlmMediaChanged,
            /// <summary>
            /// VlmMediaInstanceStarted is 0x603.
            /// </summary>
            libvlc_VlmMediaInstanceStarted,
            /// <summary>
            /// VlmMediaInstanceStopped is 0x604.
            /// </summary>
            libvlc_VlmMediaInstanceStopped,
            /// <summary>
            /// VlmMediaInstanceStatusInit is 0x605.
            /// </summary>
            libvlc_VlmMediaInstanceStatusInit,
            /// <summary>
            /// VlmMediaInstanceStatusOpening is 0x606.
            /// </summary>
            libvlc_VlmMediaInstanceStatusOpening,
            /// <summary>
            /// VlmMediaInstanceStatusPlaying is 0x607.
            /// </summary>
            libvlc_VlmMediaInstanceStatusPlaying,
            /// <summary>
            /// VlmMediaInstanceStatusPause is 0x608.
            /// </summary>
            libvlc_VlmMediaInstanceStatusPause,
            /// <summary>
            /// VlmMediaInstanceStatusEnd is 0x609.
            /// </summary>
            libvlc_VlmMediaInstanceStatusEnd,
            /// <summary>
            /// VlmMediaInstanceStatusError is the last member, at 0x60A.
            /// </summary>
            libvlc_VlmMediaInstanceStatusError
        }		
	
        // meta data flags
        public enum libvlc_meta_t
        {
            /// <summary>
            /// No member of this enum has an explicit value, so the position of each member is the
            /// number passed to libvlc_media_get_meta. Title is 0, and the order must match the
            /// engine's own numbering. libvlc_media_get_meta returns a pointer to a native string
            /// rather than a managed string, so the caller has to convert it, for example with
            /// Marshal.PtrToStringAnsi, and check it for IntPtr.Zero first.
            /// </summary>
            libvlc_meta_Title,
            /// <summary>
            /// Artist is 1.
            /// </summary>
            libvlc_meta_Artist,
            /// <summary>
            /// Genre is 2.
            /// </summary>
            libvlc_meta_Genre,
            libvlc_meta_Copyright,
            /// <summary>
            /// Album is 4.
            /// </summary>
            libvlc_meta_Album,
            /// <summary>
            /// TrackNumber is 5, and its value comes back as text like every other tag.
            /// </summary>
            libvlc_meta_TrackNumber,
            /// <summary>
            /// Description is 6.
            /// </summary>
            libvlc_meta_Description,
            /// <summary>
            /// Rating is 7.
            /// </summary>
            libvlc_meta_Rating,
            /// <summary>
            /// Date is 8.
            /// </summary>
            libvlc_meta_Date,
            /// <summary>
            /// Setting is 9.
            /// </summary>
            libvlc_meta_Setting,
            /// <summary>
            /// URL is 10.
            /// </summary>
            libvlc_meta_URL,
            /// <summary>
            /// Language is 11.
            /// </summary>
            libvlc_meta_Language,
            /// <summary>
            /// NowPlaying is 12.
            /// </summary>
            libvlc_meta_NowPlaying,
            /// <summary>
            /// Publisher is 13.
            /// </summary>
            libvlc_meta_Publisher,
            /// <summary>
            /// EncodedBy is 14.
            /// </summary>
            libvlc_meta_EncodedBy,
            /// <summary>
            /// ArtworkURL is 15.
            /// </summary>
            libvlc_meta_ArtworkURL,
            /// <summary>
            /// TrackID is the last member, at 16. New tags can only be appended after it without
            /// renumbering the existing ones.
            /// </summary>
            libvlc_meta_TrackID
        }
    }
}
