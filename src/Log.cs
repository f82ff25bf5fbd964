using System.Collections.Concurrent;

namespace POC_man
{
    public static class Log
    {
        public static ConcurrentQueue<string> log = new ConcurrentQueue<string>();
        /// <summary>
        /// Opened on the first use of Log. FileMode.Open throws if log.txt does not exist.
        /// </summary>
        static readonly FileStream fs = File.Open(AppDomain.CurrentDomain.BaseDirectory + @"Properties\log.txt", FileMode.Open);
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
            using (StreamWriter writer = new StreamWriter(fs))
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
