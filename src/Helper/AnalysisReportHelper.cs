/*
 * Sends custom analytics events as JSON to the statistics server at ServerAddress. SendCustomEvent
 * returns at once, because the post runs on an un-awaited thread-pool task. Any exception from
 * that task is swallowed, including serialization errors, a refused connection or a bad address,
 * so callers never learn whether the event arrived.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace TextVoiceConvert.Helper
{
    public static class AnalysisReportHelper
    {
        /// <summary>
        /// The statistics server's address: the environment variable STATISTICS_SERVER, else the public one.
        /// </summary>
        public static string ServerAddress
        {
            get { return Environment.GetEnvironmentVariable("STATISTICS_SERVER") ?? "https://feedback.example/Statistics_branch/api/"; }
        }

        public static void SendCustomEvent(string eventName, Dictionary<string, object> parameters)
        {
            Task.Run(async () => {
                // The body is {"eventName": ..., "parameters": {...}}, taking its key names from
                // the anonymous type. The response is disposed unread, so its status is ignored.
                try {
                    using (HttpClient http = new HttpClient())
                    using (StringContent content = new StringContent(JsonConvert.SerializeObject(new { eventName, parameters }), Encoding.UTF8, "application/json"))
                    using (await http.PostAsync(ServerAddress + "saveCustomEvent", content))
                    {
                    }
                }
                catch (Exception) {
                }
            });
        }
    }
}
