// Stand-in for UnityEngine.WWW and WWWForm: a real HttpClient request (GET, or form-urlencoded POST with a form),
// started at construction; the result shows (isDone, text, error) at the start of a Host frame once it arrived.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        internal static readonly List<WWW> pending = new List<WWW>();
        readonly Task<(string text, string error)> task;

        public string text { get; private set; } = "";
        public string error { get; private set; }
        public bool isDone { get; private set; }
        public override bool keepWaiting => !isDone;

        public WWW(string url) : this(url, null) { }

        public WWW(string url, WWWForm form)
        {
            task = Send(url, form);
            pending.Add(this);
        }

        static async Task<(string, string)> Send(string url, WWWForm form)
        {
            try
            {
                using HttpResponseMessage r = form == null ? await client.GetAsync(url).ConfigureAwait(false)
                    : await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
            }
            catch (Exception e)
            {
                return ("", e.Message);
            }
        }

        // While requests are out, a frame waits up to one frame step of real time for them, so game time keeps
        // pace with the network as on a device.
        internal static void Poll(bool wait)
        {
            if (pending.Count == 0)
            {
                return;
            }
            if (wait)
            {
                Task.WaitAny(pending.Select(w => w.task).ToArray(), (int)(Host.FrameStep * 1000));
            }
            foreach (WWW w in pending.Where(w => w.task.IsCompleted).ToArray())
            {
                (w.text, w.error) = w.task.Result;
                w.isDone = true;
                pending.Remove(w);
            }
        }
    }
}
