/*
 * Data shapes for release information: Updater groups Release entries under FW and MITEVEX, and
 * Release maps the type, currentVersion and currentProtocol keys for Newtonsoft.Json.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MITEVEX.Utility.Core
{
    public class Updater
    {
        public List<Release> FW { get; set; }
        public List<Release> MITEVEX { get; set; }

        /// <summary>
        /// Both lists start empty rather than null.
        /// </summary>
        public Updater()
        {
            FW = new List<Release>();
            MITEVEX = new List<Release>();
        }
    }

    public class Release
    {
        [JsonProperty("type")]
        public string ProductCode { get; set; }
        [JsonProperty("currentVersion")]
        public string CurrentVersion { get; set; }
        [JsonProperty("currentProtocol")]
        public string CurrentProtocol { get; set; }
        public string URL { get; set; }

        /// <summary>
        /// Returns CurrentProtocol as an int, or 0 when it is null, empty or not a whole number,
        /// e.g. "7" gives 7 and "v7" gives 0.
        /// </summary>
        public int CurrentProtocolParsed
        {
            get
            {
                int currentProtocol;
                if (!int.TryParse(CurrentProtocol, out currentProtocol))
                    return 0;

                return currentProtocol;
            }
        }
    }
}
