/*
 * Talks to one JSON web endpoint by GET or POST, putting a request id and task name in the query
 * string. Each internal entry point starts a private "Intern" task, awaits it, and reports
 * failures through a page's ParseException, so callers get null or false instead of an exception.
 * The Intern methods build the request, deserialize the reply and check it. GetResponse and
 * PostResponse share the same query prefix. CheckResponseContent runs on every reply and turns
 * non-JSON text or a server error object into an exception.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Jalvezo.Ch.AppBase;
using Jalvezo.Ch.StandardApp;

using Newtonsoft.Json;

namespace Jalvezo.Ch.BookingEventLib
{
    public class BookingEventJsonManager
    {
        /// <summary>
        /// Base endpoint; every request appends a query string that starts with "?jid=".
        /// </summary>
        private const string URL_JSON = "https://www.ticket-service.example/json/jsonx.aspx";

        public BookingEventJsonManager()
        {
        }

        /// <summary>
        /// Failures while sending are reported through the base page's ParseException and never
        /// reach the caller.
        /// </summary>
        internal async Task SendError(BaseContentPage page, string subject, string body)
        {
            // An async method stores its exception in the task instead of throwing at the call, so
            // keeping the task lets the catch pass theTask.Exception along with the unwrapped
            // exception.
            var theTask = SendErrorIntern(page, subject, body);
            try
            {
                await theTask;
            }
            catch (Exception ex)
            {
                await BookingEventTool.BasePage.ParseException(ex, theTask.Exception, "Send Error", false);
            }
        }
        private async Task SendErrorIntern(BaseContentPage page, string subject, string body)
        {
            AppError error = new AppError { Send = true, Context = BookingEventTool.ApplicationName, Subject = subject, Body = body };
            // PrepareForSerialization must run before JsonConvert so the serialized error carries
            // whatever it sets; the post's reply is only validated, not read.
            error.PrepareForSerialization();
            string serialized = JsonConvert.SerializeObject(error);
            await PostResponse("senderror", serialized, null);
        }

        /// <summary>
        /// Returns true only when the handshake succeeds; any failure sets page.HasInternet to
        /// false, and the error is shown only when displayErrorMsg is set.
        /// </summary>
        internal async Task<bool> CheckConnection(BookingEventPage page, bool displayErrorMsg)
        {
            var theTask = CheckConnectionIntern(page);
            try
            {
                await theTask;
                return true;
            }
            catch (Exception ex)
            {
                // HasInternet is set to true only inside CheckConnectionIntern, so every failure
                // path has to reset it here.
                page.HasInternet = false;
                if (displayErrorMsg)
                {
                    await page.ParseException(ex, theTask.Exception, "Check Connection", true);
                }
                return false;
            }
        }
        /// <summary>
        /// Handshake: the server must echo Dummy's default Text and Number, and any mismatch throws
        /// the localized "InternetRequired" text. The null result is unused; callers only care
        /// whether it throws.
        /// </summary>
        private async Task<Dummy> CheckConnectionIntern(BookingEventPage page)
        {
            string response = await this.GetResponse("checkconnection", null, null);
            Dummy retour = JsonConvert.DeserializeObject<Dummy>(response);
            if (retour.Text != Dummy.DEF_TEXT || retour.Number != Dummy.DEF_NUMBER)
            {
                throw new Exception(page.Text("InternetRequired"));
            }
            page.HasInternet = true;
            return null;
        }

        /// <summary>
        /// Returns null on any failure. A WarningException, raised by CheckResponseContent for a
        /// server warning, is dropped without a report; other errors are shown.
        /// </summary>
        internal async Task<List<AppCodebar10>> GetCodebar(BaseContentPage page, string version, string codeReprise, int id)
        {
            var theTask = GetCodebarIntern(page, version, codeReprise, id);
            try
            {
                return await theTask;
            }
            catch (Exception ex)
            {
                if (!(ex is WarningException))
                {
                    await BookingEventTool.BasePage.ParseException(ex, theTask.Exception, "GetCodebar", true);
                }
            }
            return null;
        }
        private async Task<List<AppCodebar10>> GetCodebarIntern(BaseContentPage page, string version, string codeReprise, int id)
        {
            // Fields are joined with pipes, e.g. version "10", code "ABC", id 5 gives "10|ABC|5",
            // which GetResponse then URL-encodes.
            string param = string.Format("{0}|{1}|{2}", version, codeReprise, id);
            string response = await this.GetResponse("getcodebar", param, page.CurrentLang);
            return this.DeserializeCodebar(response);
        }
        private List<AppCodebar10> DeserializeCodebar(string response)
        {
            return JsonConvert.DeserializeObject<List<AppCodebar10>>(response);
        }

        /// <summary>
        /// Returns null when loading fails, and also when the reply is not a shared object.
        /// </summary>
        internal async Task<AppConfig> LoadConfig(BaseContentPage page, string version)
        {
            var theTask = LoadConfigIntern(BookingEventTool.Version);
            try
            {
                return await theTask;
            }
            catch (Exception ex)
            {
                await page.ParseException(ex, theTask.Exception, "Load Config", true);
            }
            return null;
        }
        private async Task<AppConfig> LoadConfigIntern(string version)
        {
            string response = await this.GetResponse("getconfigbookingevent", version, null);
            // The reply is first read as a plain AppConfig to check IsSharedObject and Version.
            // When the version matches AppConfig10, the same text is deserialized again so the
            // AppConfig10 fields are filled. Otherwise the base object is returned.
            AppConfig retour = JsonConvert.DeserializeObject<AppConfig>(response);
            if (!retour.IsSharedObject)
            {
                return null;
            }
            if (retour.Version == AppConfig10.TrueVersion)
            {
                retour = JsonConvert.DeserializeObject<AppConfig10>(response);
            }
            return retour;
        }

        /// <summary>
        /// Builds "?jid=...&amp;task=..." and adds "&amp;lang=" (not encoded) and "&amp;param="
        /// (URL-encoded) only when they are non-empty. It throws on a non-success status code and
        /// returns the body only after CheckResponseContent accepts it.
        /// </summary>
        private async Task<string> GetResponse(string task, string param, string lang)
        {
            // While simulating, it throws before any HTTP client is created, so callers see the
            // same exception type as a network failure.
            if (BookingEventTool.SimulateNoInternetConnection)
            {
                throw new WebException("No internet connection");
            }
            using (var client = new HttpClient())
            {
                // The jid comes from Tool.Jid with "HS" and the current local time, and is
                // URL-encoded because its format is not controlled here.
                string jid = Tool.Jid("HS", DateTime.Now);
                string uri = String.Format("?jid={0}&task={1}", WebUtility.UrlEncode(jid), task);
                if (!String.IsNullOrEmpty(lang))
                {
                    uri += "&lang=" + lang;
                }
                if (!String.IsNullOrEmpty(param))
                {
                    uri += "&param=" + WebUtility.UrlEncode(param);
                }
                var u = new Uri(URL_JSON + uri);
                HttpResponseMessage httpResponse = null;
                string retour = null;
                // The finally disposes the response even when the status check throws; the body is
                // read into a string before disposal.
                try
                {
                    httpResponse = await client.GetAsync(u);
                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        throw new Exception(String.Format("HttpResponse Error: {0}", httpResponse.StatusCode));
                    }
                    retour = await httpResponse.Content.ReadAsStringAsync();
                }
                finally
                {
                    if (httpResponse != null)
                    {
                        httpResponse.Dispose();
                    }
                }
                CheckResponseContent(retour);
                return retour;
            }
        }
        /// <summary>
        /// Same query prefix as GetResponse, but extraFullParams is appended verbatim, so it must
        /// bring its own "&amp;" separators and encoding. The body is the serialized JSON in UTF-8.
        /// The reply is checked and then discarded.
        /// </summary>
        private async Task PostResponse(string task, string serialized, string extraFullParams)
        {
            if (BookingEventTool.SimulateNoInternetConnection)
            {
                throw new WebException("No internet connection");
            }
            using (var client = new HttpClient())
            {
                string jid = Tool.Jid("HS", DateTime.Now);
                string uri = String.Format("?jid={0}&task={1}", WebUtility.UrlEncode(jid), task);
                if (!String.IsNullOrEmpty(extraFullParams))
                {
                    uri += extraFullParams;
                }
                var u = new Uri(URL_JSON + uri);
                HttpContent postContent = new StringContent(serialized, Encoding.UTF8, "application/json");
                HttpResponseMessage httpResponse = null;
                string retour = null;
                try
                {
                    httpResponse = await client.PostAsync(u, postContent);
                    if (!httpResponse.IsSuccessStatusCode)
                    {
                        throw new Exception(String.Format("HttpResponse Error: {0}", httpResponse.StatusCode));
                    }
                    retour = await httpResponse.Content.ReadAsStringAsync();
                }
                finally
                {
                    if (httpResponse != null)
                    {
                        httpResponse.Dispose();
                    }
                }
                CheckResponseContent(retour);
            }
        }
        /// <summary>
        /// Any text that is not JSON, such as an error page, is thrown with the text itself as the
        /// message. JSON that has both "Message": and "RetCode": keys is parsed as JErrorMessage:
        /// RC_WARNING throws WarningException and RC_ERROR throws Exception. Any other code, or a
        /// parse failure, lets the content through as a normal reply.
        /// </summary>
        private void CheckResponseContent(string aContent)
        {
            if (!BaseJson.IsJsonContent(aContent))
            {
                throw new Exception(aContent);
            }
            if (aContent.IndexOf("\"Message\":") > 0 && aContent.IndexOf("\"RetCode\":") > 0)
            {
                JErrorMessage extracted = null;
                try
                {
                    extracted = JsonConvert.DeserializeObject<JErrorMessage>(aContent);
                }
                catch
                {
                }
                if (extracted != null)
                {
                    if (extracted.RetCode == JErrorMessage.RC_WARNING)
                    {
                        throw new WarningException(extracted.Message);
                    }
                    else if (extracted.RetCode == JErrorMessage.RC_ERROR)
                    {
                        throw new Exception(extracted.Message);
                    }
                }
            }
        }
    }
}
