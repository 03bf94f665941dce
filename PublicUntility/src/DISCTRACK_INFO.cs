/*
 * Holds one disc track's audio flag and its unsigned start and end sectors.
 */
namespace PublicUntility
{
    public struct DISCTRACK_INFO
    {
        public bool bAudioTrack;
        public uint ulongStartSector;
        public uint ulongEndSector;
    }
}
