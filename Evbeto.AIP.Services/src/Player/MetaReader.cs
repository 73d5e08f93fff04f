/*
 * Reads an audio file's title or its duration through libVLC. Each call creates its own libVLC
 * instance, builds a media item from the file's URI, parses it to load metadata and length, reads
 * the value, and releases the media and the instance.
 */
using System;
using System.Runtime.InteropServices;

namespace Evbeto.AIP.Services.Player
{
    public static class MetaReader
    {
        public static string TituloAudio(string path)
        {
            IntPtr ptrTitulo = IntPtr.Zero;

            // The path becomes an absolute URI because media_new_location takes a location. A
            // relative path makes the Uri constructor throw.
            Uri fichero = new Uri(path);
            var vlc_instance = Vlc.libvlc_new(0, string.Empty);

            if (vlc_instance == IntPtr.Zero)
            {
                return string.Empty;
            }

            var vlc_media = Vlc.libvlc_media_new_location(vlc_instance, fichero.AbsoluteUri);

            if (vlc_media == IntPtr.Zero)
            {
                return "";
            }

            // Parsing first is what fills in the metadata that get_meta reads.
            Vlc.libvlc_media_parse(vlc_media);
            ptrTitulo = Vlc.libvlc_media_get_meta(vlc_media, Vlc.libvlc_meta_t.libvlc_meta_Title);
            Vlc.libvlc_media_release(vlc_media);
            Vlc.libvlc_release(vlc_instance);

            if (ptrTitulo == IntPtr.Zero)
            {
                return "";
            }

            // The title is decoded as ANSI text.
            return Marshal.PtrToStringAnsi(ptrTitulo);
        }

        public static int DuracionAudio(string path)
        {
            int res = -1;
            var vlc_instance = Vlc.libvlc_new(0, "");

            if (vlc_instance == IntPtr.Zero)
            {
                // Failures return 0, the same value as a file shorter than a second, so callers
                // cannot tell them apart.
                return 0;
            }

            Uri fichero = new Uri(path);
            var vlc_media = Vlc.libvlc_media_new_location(vlc_instance, fichero.AbsoluteUri);

            if (vlc_media == IntPtr.Zero)
            {
                return 0;
            }

            Vlc.libvlc_media_parse(vlc_media);

            // libVLC reports milliseconds, and integer division truncates: 95,800 ms gives 95. The
            // -1 returned for an unknown duration also becomes 0.
            res = Convert.ToInt32(Vlc.libvlc_media_get_duration(vlc_media) / 1000);
            Vlc.libvlc_media_release(vlc_media);

            Vlc.libvlc_release(vlc_instance);

            return res;
        }
    }
}
