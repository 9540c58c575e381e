/*
 * Holds the state of one named session: its settings, search parameters, paging and scroll
 * counters, processing flags, the collected targets, leads and logs, and counts of inserted,
 * updated and ignored records, with a UTC timestamp set on construction and by SetData.
 */
using System;
using System.Collections.Generic;

namespace Obsalin
{
    public class AppSession
    {
        public string Code { get; set; }
        public string Name { get; set; }
        public string LastProcess { get; set; }
        public string SearchKeyword { get; set; }
        public string Category { get; set; }
        /// <summary>
        /// Starting values: TargetLimit is 10, Page and ScrollKe are 1, and the three counters are
        /// 0.
        /// </summary>
        public int TargetLimit { get; set; } = 10;
        public bool IsDebug { get; set; }
        public bool IsLoadImage { get; set; }
        public int Page { get; set; } = 1;
        public int ScrollKe { get; set; } = 1;
        public bool IsProcessing { get; set; } = false;
        public bool IsStopScroll { get; set; } = false;
        public AppSettings Config { get; set; }
        public List<LeadTarget> Targets { get; set; }
        public List<Lead> Results { get; set; }
        public List<Log> Logs { get; set; }
        public List<string> ListIds { get; set; }
        public List<string> ListIdsStr { get; set; }
        public int JmlInsert { get; set; } = 0;
        public int JmlUpdate { get; set; } = 0;
        public int JmlIgnored { get; set; } = 0;
        public DateTime LastUpdate { get; set; }
        /// <summary>
        /// Every string and list property except Code, Name and Config starts empty rather than
        /// null, so callers can append without null checks.
        /// </summary>
        public AppSession(string code, string name, AppSettings cfg)
        {
            Code = code;
            Name = name;
            LastProcess = "";
            SearchKeyword = "";
            Category = "";
            Config = cfg;
            Targets = new List<LeadTarget> { };
            Results = new List<Lead> { };
            Logs = new List<Log> { };
            ListIds = new List<string> { };
            ListIdsStr = new List<string> { };
            LastUpdate = DateTime.UtcNow;
        }
        /// <summary>
        /// Stores the given list references as they are, so later changes through the caller's
        /// lists show here, and passing null leaves the property null.
        /// </summary>
        public void SetData(List<Lead> results, List<Log> logs)
        {
            Results = results;
            Logs = logs;
            LastUpdate = DateTime.UtcNow;
        }
    }
}
