/*
 * Hands out log4net loggers. On the first request it configures log4net from an embedded XML
 * resource, and it reapplies the current IKConfig settings on every request and on each
 * configuration-change event. Those settings can move the first file appender to another folder
 * and set one level on all existing loggers.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml; 
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using Bravinex.eHealthPlatform.IK.Konfiguracija;
using Level = log4net.Core.Level;

namespace Bravinex.eHealthPlatform.IK
{
    public static class Logger
    {
        /// <summary>
        /// Set once the resource configuration has been applied, so later calls skip loading it.
        /// </summary>
        private static bool configured;
        private static string logFolder;

        static Logger()
        {
            configured = false;
            logFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            IKConfig.OnConfigurationChanged += IKConfig_OnConfigurationChanged;
        }

        public static ILog GetLogger(Type type)
        {
            if (!configured)
            {
                // Set before Configure so the configuration can read SpecificPath. It holds the
                // assembly folder unless a configured folder was applied earlier.
                log4net.GlobalContext.Properties["SpecificPath"] = logFolder;

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.LoadXml(Properties.Resources.Log4NetConfiguration); 
                XmlConfigurator.Configure(xmlDoc.DocumentElement);
                configured = true;
            }

            var log = LogManager.GetLogger(type);

            // Runs on every call, so loggers created after a configuration change also get the
            // configured level.
            IKConfig_OnConfigurationChanged(IKConfig.Konfiguracija);

            return log;
        }

        /// <summary>
        /// A null configuration is ignored. The level comes from IKConfig.Konfiguracija rather than
        /// the argument: Zahtevki maps to Debug, Informativno to Info, 3 to Warn, 4 to Error, and
        /// any other value to All.
        /// </summary>
        private static void IKConfig_OnConfigurationChanged(Konfiguracija.Konfiguracija konfiguracija)
        {
            if (konfiguracija != null)
            {
                if (!string.IsNullOrEmpty(konfiguracija.ImenikLogiranja))
                {
                    ConfigureLoggingPath(konfiguracija);
                }

                // Configure Loggers
                foreach (var log in LogManager.GetCurrentLoggers())
                {
                    var logger = (log4net.Repository.Hierarchy.Logger)log.Logger;

                    switch (IKConfig.Konfiguracija.NivoLogiranja)
                    {
                        case (int)Model.NivoLogiranja.Zahtevki:
                            logger.Level = Level.Debug;
                            break;
                        case (int)Model.NivoLogiranja.Informativno:
                            logger.Level = Level.Info;
                            break;
                        case 3:
                            logger.Level = Level.Warn;
                            break;
                        case 4:
                            logger.Level = Level.Error;
                            break;
                        default:
                            logger.Level = Level.All;
                            break;
                    }
                }
            }
        }

        private static void ConfigureLoggingPath(Konfiguracija.Konfiguracija konfiguracija)
        {
            try
            {
                // logFolder is updated before anything that can throw, and the catch discards any
                // failure.
                logFolder = konfiguracija.ImenikLogiranja;

                // Only the first FileAppender is moved; subclasses such as RollingFileAppender
                // also match.
                var appender = LogManager.GetRepository().GetAppenders()
                        .FirstOrDefault(item => item is FileAppender) as FileAppender;

                if (appender != null)
                {
                    // Keeps the file name and swaps only the folder, so app.log moves into
                    // ImenikLogiranja. ActivateOptions reopens the file at the new path.
                    FileInfo fileInfo = new FileInfo(appender.File);
                    appender.File = Path.Combine(logFolder, fileInfo.Name);

                    appender.ActivateOptions();
                }
            }
            catch (Exception) { }
        }
    }
}
