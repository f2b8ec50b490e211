/*
 * Holds one product entry read from JSON (a field name, a link, per-language information keyed by
 * string and a base64 thumbnail) plus a display name and description that raise PropertyChanged
 * when set, so WPF bindings refresh. The thumbnail image is rebuilt from the base64 text on every
 * read.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;

namespace TextVoiceConvert.Helper
{
    public class ProductModel:INotifyPropertyChanged
    {
        [JsonProperty("FieldName")]
        public string FieldName { get; set; }
        [JsonProperty("ProductHyperLink")]
        public string ProductHyperLink { get; set; }
        [JsonProperty("MultiLanguageDictionary")]
        public Dictionary<string, ProductInformationModel> MultiLanguageDictionary { get; set; }
        [JsonProperty("ThumbBase64")]
        public string ThumbBase64 { get; set; }

        
        private string _displayName;
        private string _description;
        public event PropertyChangedEventHandler PropertyChanged;
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
                // Raises the event on every assignment, even when the new value equals the old
                // one.
                if (PropertyChanged != null)
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("DisplayName"));
                }
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged.Invoke(this, new PropertyChangedEventArgs("Description"));
                }
            }
        }


        /// <summary>
        /// Has no setter and raises no change notification, so bindings see a new ThumbBase64 only
        /// when they read this property again.
        /// </summary>
        public BitmapSource ThumbBitmapSource
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(ThumbBase64))
                {
                    // Throws FormatException if ThumbBase64 is not valid base64.
                    byte[] thumbBytes = Convert.FromBase64String(ThumbBase64);
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource=new MemoryStream(thumbBytes);
                    image.EndInit();
                    return image;
                }

                // A null, empty or whitespace-only ThumbBase64 yields no image.
                return null;
            }
        }
    }
}
