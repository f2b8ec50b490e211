/*
 * Holds a product's display name and description, read from or written to JSON keys of the same
 * names.
 */
using Newtonsoft.Json;

namespace TextVoiceConvert.Helper
{
    public class ProductInformationModel
    {
        [JsonProperty("DisplayName")]
        public string DisplayName { get; set; }
        [JsonProperty("Description")]
        public string Description { get; set; }
    }
}
