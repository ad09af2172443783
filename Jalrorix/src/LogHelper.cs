using log4net;
using System;
using System.IO;

namespace Jalrorix
{
    /// <summary>
    /// The program's one logger, configured from the program's config file; the log is written
    /// to Log\Jalrorix.log beside the program.
    /// </summary>
    public class LogHelper
    {
        private static LogHelper _logInstance = null;
        private static readonly object _locker = new object();

        public ILog log;

        private LogHelper()
        {
            GlobalContext.Properties["LogDir"] = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
            log4net.Config.XmlConfigurator.Configure(new FileInfo(typeof(LogHelper).Assembly.Location + ".config"));
            log = LogManager.GetLogger(typeof(LogHelper));
        }

        public static LogHelper LogInstance
        {
            get
            {
                lock (_locker)
                {
                    if (_logInstance == null)
                    {
                        _logInstance = new LogHelper();
                    }
                    return _logInstance;
                }
            }
        }
    }
}
