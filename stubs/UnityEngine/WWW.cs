// Part of the Unity engine stand-in: UnityEngine.WWW. There is no network: `file:` URLs are read from
// disk, every other address fails with the error "no network". `yield return www` resumes a frame later.
using System.IO;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        public string error { get; }

        public WWW(string url)
        {
            if (!url.StartsWith("file:")) { error = "no network"; return; }
            string path = url.StartsWith("file://") ? url.Substring(7) : url.Substring(5);
            try { File.ReadAllBytes(path); }
            catch (IOException e) { error = e.Message; }
        }

        public Texture2D texture => new Texture2D(1, 1);

        // The transfer ends at the first check.
        public override bool keepWaiting => false;
    }
}
