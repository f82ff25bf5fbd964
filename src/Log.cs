using System.Collections.Concurrent;
using System.Text;

namespace POC_man
{
    public static class Log
    {
        public static ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        /// <summary>
        /// Opened on the first use of Log and kept open, readable by others. FileMode.Open throws if
        /// log.txt does not exist.
        /// </summary>
        static readonly FileStream fs = File.Open(AppDomain.CurrentDomain.BaseDirectory + @"Properties\log.txt", FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
        public static void addLog(string message)
        {
            log.Enqueue(message);
        }

        public static void writeToFile()
        {
            if (!fs.CanWrite)
            {
                return;
            }
            // Writes after what log.txt already holds, and leaves the stream open for a later call.
            fs.Seek(0, SeekOrigin.End);
            using (StreamWriter writer = new StreamWriter(fs, new UTF8Encoding(false), 1024, true))
            {
                string message = "";
                // Drains everything queued up to this point.
                while (log.TryDequeue(out message))
                {
                    writer.WriteLine(message);
                }
            }
        }

    }

}
