// Stand-in for Unity's WWW: a real HTTP POST handed on to HttpClient (which honours the standard http_proxy setting);
// a coroutine that yields it resumes once it is done.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static HttpClient client;
        readonly Task task;

        public string error { get; private set; }
        public string text { get; private set; }
        public bool isDone { get { return task.IsCompleted; } }

        public WWW(string url, byte[] postData)
        {
            if (client == null) client = new HttpClient();
            task = Post(url, postData);
        }

        async Task Post(string url, byte[] postData)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new ByteArrayContent(postData)).ConfigureAwait(false);
                text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (System.Exception e)
            {
                error = e.Message;
            }
        }
    }
}
