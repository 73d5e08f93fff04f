/*
 * Lists the audio codecs MP3, AAC and Speex, numbered 0 to 2.
 */
namespace Evbeto.AIP.Private
{
    public enum CodecAudio
    {
        CodecMP3,
        CodecAAC,
        CodecSPEEX
    }
}
