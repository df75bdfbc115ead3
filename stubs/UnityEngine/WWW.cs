// Stand-in for the game engine: WWW/WWWForm, a real HTTP form POST run in the background.
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        volatile bool done;
        string body, err;

        public WWW(string url, WWWForm form)
        {
            Post(url, form);
        }

        async void Post(string url, WWWForm form)
        {
            try
            {
                using (var content = new FormUrlEncodedContent(form.fields))
                using (var response = await client.PostAsync(url, content).ConfigureAwait(false))
                {
                    body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e.InnerException?.Message ?? e.Message;
            }
            done = true;
        }

        /// <summary>
        /// Unity's WWW exposes isDone as a public property; in this stub it is internal.
        /// </summary>
        internal bool isDone => done;
        public string error => done ? err : null;
        public string text => done ? body ?? "" : "";
    }
}
