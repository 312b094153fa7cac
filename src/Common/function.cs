/*
 * Replaces the response with a minimal HTML page and ends the request. WriteErrMsg titles the page
 * 错误, and WriteMessage adds a meta refresh that goes to url after 10 seconds.
 */
using System.Web;

namespace EvreTix.Common
{
    public class function
    {
        /// <summary>
        /// 输出错误提示页并结束响应
        /// </summary>
        public static void WriteErrMsg(string msg)
        {
            WritePage("错误", msg, "");
        }

        /// <summary>
        /// 输出提示页，10秒后转到 url，并结束响应
        /// </summary>
        public static void WriteMessage(string msg, string url, string title = "提示")
        {
            WritePage(title, msg, "<meta http-equiv=\"refresh\" content=\"10;url=" + url + "\" />");
        }

        private static void WritePage(string title, string msg, string head)
        {
            HttpResponse response = HttpContext.Current.Response;
            // Drops any output already buffered, so the generated page is the whole body.
            response.Clear();
            response.Write("<html><head><meta charset=\"utf-8\" /><title>" + title + "</title>" + head + "</head><body>" + msg + "</body></html>");
            // Ends the response, so code after a call to WriteErrMsg or WriteMessage does not run.
            response.End();
        }
    }
}
