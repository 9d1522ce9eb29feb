/*
 * Keeps one process-wide switch for logging views and a list of the views created while that
 * switch is on. The Option attribute binds the enableLoggingView option to the instance property,
 * which writes the static field. Setting it on any instance therefore changes what every caller of
 * the static methods gets.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Cryptography;
using Mono.GetOptions;
using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.Common
{
    public class StandardAppOptions : Options
    {
        public static readonly string PLUGIN_DIRECTORY = "Plugins";
        public static readonly string PLUGIN_EXTENSION = "*.dll";

        private static bool enableLoggingView = false;
        private static List<LoggingView> loggingViews = new List<LoggingView>();

        [Option("Enable logging view", "enableLoggingView")]
        public bool EnableLoggingView
        {
            get { return enableLoggingView; }
            set { enableLoggingView = value; }
        }

        /// <summary>
        /// Returns null while the switch is off; otherwise the new view is also added to the shared
        /// list so GetLoggingViews can reach it.
        /// </summary>
        public static LoggingView GetALoggingView()
        {
            if(enableLoggingView)
            {
                LoggingView loggingView = new LoggingView();
                loggingViews.Add(loggingView);
                return loggingView;
            }
            else
            {
                return null;
            }
        }

        public static List<LoggingView> GetLoggingViews()
        {
            if (enableLoggingView)
            {
                return loggingViews;
            }
            else
            {
                return null;
            }
        }
    }
}
