using log4net;
using log4net.Config;

namespace ConfigServerLib
{
    public static class LogHelper
    {
        /// <summary>
        /// Configured from the log4net section of the running program's config file.
        /// </summary>
        public static readonly ILog Log = CreateLog();

        private static ILog CreateLog()
        {
            XmlConfigurator.Configure();
            return LogManager.GetLogger(typeof(LogHelper));
        }
    }
}
