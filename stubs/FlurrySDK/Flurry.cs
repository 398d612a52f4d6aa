// Stand-in for the Flurry analytics SDK (FlurrySDK), with what flurry_ini calls: the builder keeps its
// settings and Build starts a session with them. No server is contacted.
using UnityEngine;

namespace FlurrySDK
{
    public static class Flurry
    {
        public enum LogLevel
        {
            VERBOSE
        }

        /// <summary>
        /// The settings of the session that Build started last.
        /// </summary>
        public static Builder session { get; private set; }

        public static string GetAgentVersion()
        {
            return "stand-in";
        }

        public static string GetReleaseVersion()
        {
            return "stand-in";
        }

        public class Builder
        {
            public string apiKey { get; private set; }
            public bool crashReporting { get; private set; }
            public bool logEnabled { get; private set; }
            public LogLevel logLevel { get; private set; }

            public Builder WithCrashReporting(bool enabled)
            {
                crashReporting = enabled;
                return this;
            }

            public Builder WithLogEnabled(bool enabled)
            {
                logEnabled = enabled;
                return this;
            }

            public Builder WithLogLevel(LogLevel level)
            {
                logLevel = level;
                return this;
            }

            public void Build(string apiKey)
            {
                this.apiKey = apiKey;
                session = this;
                if (logEnabled)
                {
                    Debug.Log("Flurry: session started, crash reporting " + (crashReporting ? "on" : "off") + ", log level " + logLevel);
                }
            }
        }
    }
}
