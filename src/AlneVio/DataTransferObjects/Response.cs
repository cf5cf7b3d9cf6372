/*
 * Holds an API reply's error and message strings, bound to lowercase JSON keys.
 */
using Newtonsoft.Json;

namespace AlneVio.DataTransferObjects
{
    public class Response
    {
        [JsonProperty("error")]
        public string Error { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }
}
