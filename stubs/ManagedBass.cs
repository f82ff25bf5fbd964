// Stand-in for the ManagedBass and ManagedBass.Fx wrappers of the BASS audio library, which are not
// to be had here, nor a sound device. It keeps a table of channels and their state; nothing is heard.
namespace ManagedBass
{
    [Flags]
    public enum BassFlags
    {
        Default = 0,
        Loop = 4,
        Decode = 0x200000
    }

    public enum ChannelAttribute
    {
        Tempo
    }

    public static class Bass
    {
        internal class Channel
        {
            public BassFlags Flags;
            public bool Playing;
            public long Position;
            public float Tempo;
        }

        internal static readonly Dictionary<int, Channel> channels = new Dictionary<int, Channel>();
        static bool initialised;
        static int nextHandle = 1;

        public static bool Init()
        {
            if (initialised)
            {
                return false;
            }
            return initialised = true;
        }

        public static bool Free()
        {
            channels.Clear();
            bool wasInitialised = initialised;
            initialised = false;
            return wasInitialised;
        }

        internal static int Add(BassFlags flags)
        {
            if (!initialised)
            {
                return 0;
            }
            channels[nextHandle] = new Channel { Flags = flags };
            return nextHandle++;
        }

        /// <summary>
        /// Only the file's existence is checked, and offset and length are ignored. BASS itself
        /// also fails on a file it cannot decode, but this stub gives a handle for any existing
        /// file.
        /// </summary>
        public static int CreateStream(string file, long offset, long length, BassFlags flags)
        {
            return File.Exists(file) ? Add(flags) : 0;
        }

        public static BassFlags ChannelFlags(int handle, BassFlags flags, BassFlags mask)
        {
            if (!channels.TryGetValue(handle, out Channel channel))
            {
                return (BassFlags)(-1);
            }
            return channel.Flags = (channel.Flags & ~mask) | (flags & mask);
        }

        static bool Change(int handle, Action<Channel> change)
        {
            if (!channels.TryGetValue(handle, out Channel channel))
            {
                return false;
            }
            change(channel);
            return true;
        }

        public static bool ChannelPlay(int handle)
        {
            // A decoding channel only feeds another one and is never played itself.
            if (!channels.TryGetValue(handle, out Channel channel) || channel.Flags.HasFlag(BassFlags.Decode))
            {
                return false;
            }
            channel.Playing = true;
            return true;
        }

        public static bool ChannelPause(int handle) => Change(handle, c => c.Playing = false);

        public static bool ChannelStop(int handle) => ChannelPause(handle);

        public static bool ChannelSetPosition(int handle, long position) => Change(handle, c => c.Position = position);

        public static bool ChannelSetAttribute(int handle, ChannelAttribute attribute, float value) => Change(handle, c => c.Tempo = value);

        public static bool StreamFree(int handle)
        {
            return channels.Remove(handle);
        }
    }
}

namespace ManagedBass.Fx
{
    public static class BassFx
    {
        public static int TempoCreate(int channel, BassFlags flags)
        {
            return Bass.channels.ContainsKey(channel) ? Bass.Add(flags) : 0;
        }
    }
}
