/*
 * Plays one sound file through BASS with adjustable speed. The file is opened as a decode-only
 * stream and wrapped in a BASS_FX tempo stream, and every playback call works on the tempo stream.
 * skaLopa turns looping on when the object is created. Stop also rewinds to the start, and Free
 * releases both stream handles, tempo stream first.
 */
using ManagedBass;
using ManagedBass.Fx;

namespace POC_man
{
    public class SpeedySound
    {
        private readonly int tempoStream;
        private readonly int decodeStream;

        public SpeedySound(string filePath, bool skaLopa)
        {
            decodeStream = Bass.CreateStream(filePath, 0, 0, BassFlags.Decode);
            tempoStream = BassFx.TempoCreate(decodeStream, BassFlags.Default);
            if (skaLopa)
            {
                Bass.ChannelFlags(tempoStream, BassFlags.Loop, BassFlags.Loop);
            }
        }

        public void Play()
        {
            Bass.ChannelPlay(tempoStream);
        }
        public void Pause()
        {
            Bass.ChannelPause(tempoStream);
        }
        public void Stop()
        {
            Bass.ChannelStop(tempoStream);
            Bass.ChannelSetPosition(tempoStream, 0);
        }
        public void SetSpeed(float percent)
        {
            // Sets the BASS_FX tempo attribute, a percentage change where 0 keeps normal speed.
            Bass.ChannelSetAttribute(tempoStream, ChannelAttribute.Tempo, percent);
        }
        public void Free()
        {
            Bass.StreamFree(tempoStream);
            Bass.StreamFree(decodeStream);
        }
    }

}
