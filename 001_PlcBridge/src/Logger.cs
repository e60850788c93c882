using System;
using System.IO;

namespace PlcRegister.Register
{
    /// <summary>Appends dated lines to a log file beside the program.</summary>
    public class Logger
    {
        private readonly string _path;
        private readonly object _lock = new object();

        public Logger(string fileName)
        {
            _path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        public void Log(System.Enum level, string message, Exception ex)
        {
            string line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, level, message,
                ex == null ? string.Empty : " " + ex);
            lock (_lock)
            {
                File.AppendAllText(_path, line + Environment.NewLine);
            }
        }
    }
}
