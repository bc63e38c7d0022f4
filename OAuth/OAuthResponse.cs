/*
 * Parses a response body of key=value pairs joined by '&' into a lookup by key, keeping the raw
 * text alongside it.
 */
using System;
using System.Collections.Generic;

namespace OAuth
{
    public class OAuthResponse
    {

        public string AllText { get; set; }

        public string this[string key]
        {
            get { return dict[key]; }
        }

        Dictionary<string, string> dict;

        public OAuthResponse(string alltext)
        {
            AllText = alltext;
            dict = new Dictionary<string, string>();
            foreach (string keyval in alltext.Split('&'))
            {
                string[] kv = keyval.Split('=');
                // For "a=1&b=2" this adds a→1 and b→2; values are stored exactly as written, with
                // no URL decoding.
                dict.Add(kv[0], kv[1]);
            }
        }
    }
}
