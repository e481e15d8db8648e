// Part of the Unity engine stand-in: UnityEngine.WWW. There is no network: `file:` URLs are read from
// disk, every other address fails with the error "no network". `yield return www` resumes a frame later.
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public string url { get; }
        public string error { get; }
        public byte[] bytes { get; } = new byte[0];
        public bool isDone { get; private set; }

        public WWW(string url)
        {
            this.url = url;
            if (!url.StartsWith("file:")) { error = "no network"; return; }
            string path = url.StartsWith("file://") ? url.Substring(7) : url.Substring(5);
            try { bytes = File.ReadAllBytes(path); }
            catch (IOException e) { error = e.Message; }
        }

        public string text => Encoding.UTF8.GetString(bytes);
        public Texture2D texture => new Texture2D(1, 1);

        // The transfer ends at the first check.
        public override bool keepWaiting { get { isDone = true; return false; } }
    }
}
