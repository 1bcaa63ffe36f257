/*
 * Turns a callback-driven Request into a Task. ExecuteAsync registers success and error handlers
 * that complete a TaskCompletionSource, starts the request, and returns the pending task. A
 * successful task yields the response as text.
 */
using System.Threading.Tasks;

namespace Infragistics.Reveal
{
    public class HttpRequest
    {
        private Request request;

        public HttpRequest(Request request)
        {
            this.request = request;
        }

        public Task<HttpResponse> ExecuteAsync()
        {
            var tcs = new TaskCompletionSource<HttpResponse>();

			// The handlers are attached before Execute so that any completion reaches the task
			// source. The success payload is cast to string, which fits the string response type
			// that HttpRequestBuilder2 sets.
			request.SetBlocks(
				(r, o) => tcs.SetResult(new HttpResponse((string)o)),
				(r, e) => tcs.SetException(new System.Exception("Error code : " + e.ErrorCode + ", message: " + e.ErrorMessage)),
				null
				);

            request.Execute();

            return tcs.Task;
        }
    }

    public class HttpResponse
    {
        private readonly string responseText;

        public HttpResponse(string responseText)
        {
            this.responseText = responseText;
        }

        public string ResponseText
        {
            get
            {
                return this.responseText;
            }
        }
    }
}
