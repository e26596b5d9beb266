// Stand-in for Unity's UnityEngine.WWW: a real HTTP GET or POST that starts at construction; a coroutine yielding it resumes when it is done.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private readonly Task request;
        private byte[] body = new byte[0];
        private string failure;

        public WWW(string url)
        {
            request = Task.Run(() => Send(url, null));
        }

        public WWW(string url, byte[] postData)
        {
            request = Task.Run(() => Send(url, postData));
        }

        private async Task Send(string url, byte[] postData)
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    // A request that runs past 20 seconds ends here with the timeout exception's
                    // message as its error; Unity's WWW sets no timeout of its own.
                    client.Timeout = TimeSpan.FromSeconds(20);
                    HttpResponseMessage response;
                    if (postData == null)
                    {
                        response = await client.GetAsync(url);
                    }
                    else
                    {
                        ByteArrayContent content = new ByteArrayContent(postData);
                        content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                        response = await client.PostAsync(url, content);
                    }
                    body = await response.Content.ReadAsByteArrayAsync();
                    if (!response.IsSuccessStatusCode)
                    {
                        failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                failure = e.Message;
            }
        }

        // Blocks up to the given real time for the request to finish.
        internal void WaitDone(float seconds)
        {
            request.Wait(TimeSpan.FromSeconds(seconds));
        }

        public bool isDone { get { return request.IsCompleted; } }

        public string error { get { return isDone ? failure : null; } }

        public byte[] bytes { get { return isDone ? body : new byte[0]; } }

        public string text { get { return Encoding.UTF8.GetString(bytes); } }
    }
}
