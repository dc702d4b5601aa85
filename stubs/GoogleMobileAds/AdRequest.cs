// Stand-in for the Google Mobile Ads ad request and its builder: the extras are kept as plain state.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public AdRequest() { }

        public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

        public class Builder
        {
            readonly Dictionary<string, string> extras = new Dictionary<string, string>();

            public Builder AddExtra(string key, string value)
            {
                extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                var request = new AdRequest();
                foreach (var pair in extras) request.Extras[pair.Key] = pair.Value;
                return request;
            }
        }
    }
}
