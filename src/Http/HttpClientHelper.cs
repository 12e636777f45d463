/*
 * Sends blocking DELETE, GET, POST and PUT requests through System.Net.Http and returns the
 * outcome either as a bool/string pair or as a plain string. Every request overload ends in one of
 * sixteen full implementations; the shorter overloads only supply DefaultEncoding or unwrap the
 * pair. Each full implementation follows the same steps. It builds its own handler and HttpClient,
 * sets fixed headers and routes the caller's headers, applies the timeout, then sends and waits on
 * .Result. A 200 response maps to (true, body); anything else maps to (false, status code) and an
 * exception to (false, message). Overloads taking ref CookieContainer send the caller's cookies
 * and hand back the handler's container; the others start with an empty container each time.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Lanravia.Http {
    /// <summary>
    /// HttpClient更安全，推荐使用方法来请求http
    /// </summary>
    public class HttpClientHelper : IHttpHelper {

        /// <summary>
        /// A static constructor runs once, before the first use of the type, so the connection
        /// limit is set before any request is built here.
        /// ServicePointManager.DefaultConnectionLimit is a process-wide setting, so it also applies
        /// to ServicePoint-based requests made elsewhere in the process.
        /// </summary>
        static HttpClientHelper() {
            ServicePointManager.DefaultConnectionLimit = 1000;
        }

        /// <summary>
        /// 默认编码
        /// </summary>
        public static Encoding DefaultEncoding => HttpHelper.DefaultEncoding;

        /// <summary>
        /// http请求请求头黑名单
        /// </summary>
        /// <returns></returns>
        public static List<string> RequestHeadersList() {
            // Every header loop below calls this once per caller header. A match uses
            // List<string>.Contains, which is an exact, case-sensitive comparison against the
            // lowercased key, so only lowercase entries in the list can ever match.
            return HttpHelper.RequestHeadersList();
        }

        /// <summary>
        /// This overload and the three below it only add defaults. A call with just a URL resolves
        /// to DefaultEncoding, a 10 second timeout and no extra headers before reaching
        /// DeleteWithStatus.
        /// </summary>
        public string Delete(string url, int timeOut = 10, Dictionary<string, string> header = null) {
            return Delete(url, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Returns the body only when DeleteWithStatus reports success. A 200 with an empty body
        /// and any failure both come back as "", so use DeleteWithStatus when the caller must tell
        /// them apart.
        /// </summary>
        public string Delete(string url, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = DeleteWithStatus(url, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            // The status code or exception text held in the pair's Value is dropped here.
            return "";
        }

        /// <summary>
        /// Forwards to the four-argument overload with DefaultEncoding; its timeOut and header
        /// defaults are resolved here, because the target overload has no default for timeOut.
        /// </summary>
        public KeyValuePair<bool, string> DeleteWithStatus(string url, int timeOut = 10, Dictionary<string, string> header = null) {
            return DeleteWithStatus(url, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Full DELETE without cookie persistence. The handler gets a fresh CookieContainer, so any
        /// cookie the server sets lives only for this call. The returned pair is (true, body) only
        /// for status 200, and otherwise (false, numeric status) or (false, exception message).
        /// </summary>
        public KeyValuePair<bool, string> DeleteWithStatus(string url, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Constructing the Uri happens before the try below. A null url throws
            // ArgumentNullException and a relative or malformed one throws UriFormatException
            // straight to the caller, not as a false result.
            var URI = new Uri(url);
            // This default only survives if no branch below assigns result, which every path
            // through the try does; it keeps the compiler satisfied that result is definitely
            // assigned.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            // UseCookies with a new, empty container means cookies set during this request are
            // kept only until the handler is disposed at the end of the using block.
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            // The handler is wrapped in HttpHandlerCustom, which the ref-cookie overloads do not
            // do. Disposing the HttpClient at the end of the block also disposes the handler chain
            // it was given.
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                // A fixed browser User-Agent is put on the client defaults, so every request this
                // client sends carries it in addition to any user-agent value the caller adds
                // later.
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                // This is sent literally as a header named KeepAlive with value false; it is an
                // ordinary custom header and does not change the Connection header HttpClient
                // sends.
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                // Accept-Charset carries the encoding's WebName, for example "utf-8" for UTF8. The
                // response body is still decoded by ReadAsStringAsync from the response's own
                // Content-Type charset, not from this argument.
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Delete, URI);
                // A null header dictionary skips the loop. Keys that are null, empty or whitespace
                // are ignored one by one, so a dictionary with only a blank-named entry adds
                // nothing.
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            // The lowercased key decides the destination. Names found in
                            // RequestHeadersList go onto the client's DefaultRequestHeaders, and
                            // all others go onto this request message.
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                // DefaultRequestHeaders.Add appends rather than replaces, so a
                                // listed name that is already set above ends up with both values.
                                // Add also throws for a name that is invalid there, and that
                                // exception leaves the method, since this loop runs before the
                                // try.
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                // The dictionary's keys are case-sensitive but HTTP header names
                                // are not. With keys "X-Id" and "x-id", the second entry removes
                                // the first one's value and replaces it, so only one value is
                                // sent.
                                if (httpRequestMessage.Headers.Contains(item.Key)) {
                                    httpRequestMessage.Headers.Remove(item.Key);
                                }
                                httpRequestMessage.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                // timeOut is in whole seconds; 10 becomes 00:00:10. Zero or a negative value
                // leaves HttpClient's own default of 100 seconds in place. The setter throws
                // ArgumentOutOfRangeException beyond Int32.MaxValue milliseconds, about 2,147,483
                // seconds, and it does so outside the try.
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                try {
                    // .Result blocks the calling thread until the response headers arrive or the
                    // timeout fires. Any failure, including a timeout, surfaces as an
                    // AggregateException that the catch below turns into a false result.
                    using (var httpResponseMessage = httpClient.SendAsync(httpRequestMessage).Result) {
                        // The body is read fully before the status check, for every status. For
                        // non-200 responses it is read and then discarded.
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // Only exactly 200 counts as success; 201, 204 or any redirect that is not
                        // followed all take the else branch.
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // The status is returned as its number, so a 404 response yields
                            // (false, "404") and its body is not returned.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // The caught exception is usually the AggregateException from .Result, so
                    // Value holds that wrapper's message rather than the inner exception's text.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// Cookie-aware DELETE wrapper that fills in DefaultEncoding. The ref cookie is passed
        /// straight through, so whatever the inner call assigns reaches the caller.
        /// </summary>
        public string Delete(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Delete(url, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Same unwrapping as the non-cookie Delete: body on 200, "" otherwise. The cookie
        /// container is still updated on a non-200 response, because the assignment in
        /// DeleteWithStatus happens before the status check.
        /// </summary>
        public string Delete(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = DeleteWithStatus(url, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }

        /// <summary>
        /// Adds only DefaultEncoding; timeOut and header have no defaults in the cookie overloads
        /// and must be given.
        /// </summary>
        public KeyValuePair<bool, string> DeleteWithStatus(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return DeleteWithStatus(url, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出DELETE请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="encoding">编码</param>
        /// <param name="timeOut">超时时间，默认10秒(0不超时)</param>
        /// <param name="header">请求头的数据信息，Accept-Encoding是自动读取编码的</param>
        /// <param name="cookie">执行请求的Cookie值</param>
        /// <returns>作出请求得到的字符信息 和 执行请求的Cookie值</returns>
        public KeyValuePair<bool, string> DeleteWithStatus(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // As in the non-cookie version, the Uri is built outside the try, so an invalid url
            // throws instead of producing a false result.
            var URI = new Uri(url);
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // When cookie is null, the handler keeps the default CookieContainer that
            // HttpClientHandler creates itself. A non-null container is used directly, so cookies
            // the server sets are added to the caller's own object.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            // The result starts as failure; the try below always replaces it with a concrete
            // outcome.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            // The bare handler is passed here without HttpHandlerCustom. Disposing the client
            // disposes the handler, but the CookieContainer is not disposable and stays usable
            // after the block.
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Delete, URI);
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                // Listed names go to client defaults exactly as in the non-cookie
                                // DELETE, appended to the fixed User-Agent and KeepAlive values.
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpRequestMessage.Headers.Contains(item.Key)) {
                                    httpRequestMessage.Headers.Remove(item.Key);
                                }
                                // Unlisted names become request-message headers after removing any
                                // earlier value under a case-insensitive match of the same name.
                                httpRequestMessage.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                // Same timeout rule: whole seconds, and a value of zero or below keeps the 100
                // second default.
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                try {
                    using (var httpResponseMessage = httpClient.SendAsync(httpRequestMessage).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // This runs only after the response and its body arrived. A null cookie
                        // argument therefore comes back as the handler's default container, now
                        // holding cookies from this response. On an exception this line is
                        // skipped, so a null argument stays null.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // A failed status still updates the cookie before this line runs, so
                            // cookies set on error responses are returned too.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // No cookie reassignment happens on this path; a caller-supplied container may
                    // still hold cookies the handler stored before the failure.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// Plain GET wrapper that fills in DefaultEncoding; its timeOut and header defaults match
        /// the Get(url, encoding, ...) overload below.
        /// </summary>
        public string Get(string url, int timeOut = 10, Dictionary<string, string> header = null) {
            return Get(url, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Returns the body on a 200 and "" for every other status or exception, the same contract
        /// as Delete.
        /// </summary>
        public string Get(string url, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = GetWithStatus(url, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// http作出Get请求并忽略Cookie
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="timeOut">超时时间，默认10秒(0不超时)</param>
        /// <param name="header">请求头的数据信息，Accept-Encoding是自动读取编码的</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> GetWithStatus(string url, int timeOut = 10, Dictionary<string, string> header = null) {
            // Forwards with DefaultEncoding. The target overload has no defaults of its own, so
            // this overload is the one that supplies 10 and null.
            return GetWithStatus(url, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Full GET without cookie persistence. It follows the same order as the DELETE method:
        /// Uri, handler with a fresh container, HttpHandlerCustom, fixed headers, caller headers,
        /// timeout, send, then mapping the response.
        /// </summary>
        public KeyValuePair<bool, string> GetWithStatus(string url, Encoding encoding, int timeOut, Dictionary<string, string> header) {
            // An invalid or relative url throws here, before the try, so it is not reported as a
            // false result.
            var URI = new Uri(url);
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // Only this overload sets ClientCertificateOptions to Automatic, which lets the
            // handler pick a client certificate itself; every other method keeps the handler's
            // default of Manual.
            httpClientHandler.ClientCertificateOptions = ClientCertificateOption.Automatic;
            // Because the container is new, a GET through this overload never sends cookies from
            // earlier calls.
            httpClientHandler.CookieContainer = new CookieContainer();
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                // GET carries no body here; caller headers can only land on the client defaults or
                // on this message.
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, URI);
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            // The key is lowercased only for the lookup; the original casing is
                            // what gets added as the header name.
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                // Remove before Add makes the last of two case-variant keys win
                                // instead of producing a header with two values.
                                if (httpRequestMessage.Headers.Contains(item.Key)) {
                                    httpRequestMessage.Headers.Remove(item.Key);
                                }
                                httpRequestMessage.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                // With the default timeOut of 10, a server that has not answered within ten
                // seconds causes a cancellation that ends up in the catch block.
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                try {
                    // SendAsync is used with the prepared message rather than GetAsync, so the
                    // headers added to httpRequestMessage above go out with this request.
                    using (var httpResponseMessage = httpClient.SendAsync(httpRequestMessage).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // Success requires status 200 exactly; a 304 or 206 response is reported
                        // as failure with its code.
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // The body read just above is not kept for non-200 responses; only the
                            // code, such as "500", is returned.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // Timeouts, DNS failures and refused connections all end up here as a message
                    // string with Key false.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }




        /// <summary>
        /// Cookie-aware GET wrapper; the same ref container flows through to GetWithStatus and
        /// back.
        /// </summary>
        public string Get(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Get(url, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Unwraps to the body on success. The ref cookie is updated even when this returns "", so
        /// long as a response was received.
        /// </summary>
        public string Get(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = GetWithStatus(url, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies only DefaultEncoding; it does not set the automatic client certificate option
        /// that the non-cookie GET uses.
        /// </summary>
        public KeyValuePair<bool, string> GetWithStatus(string url, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return GetWithStatus(url, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Get请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="encoding">编码</param>
        /// <param name="timeOut">超时时间，默认10秒(0不超时)</param>
        /// <param name="header">请求头的数据信息，Accept-Encoding是自动读取编码的</param>
        /// <param name="cookie">执行请求的Cookie值</param>
        /// <returns>作出请求得到的字符信息 和 执行请求的Cookie值</returns>
        public KeyValuePair<bool, string> GetWithStatus(string url, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full GET that shares cookies with the caller. Passing the same container to
            // successive calls carries a session across requests, for example a login POST
            // followed by this GET.
            var URI = new Uri(url);
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // A null cookie leaves the handler's own default container in place; it is returned
            // through ref after a response arrives.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            // The handler is used directly, without the HttpHandlerCustom wrapper used by the
            // non-cookie overloads.
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                HttpRequestMessage httpRequestMessage = new HttpRequestMessage(HttpMethod.Get, URI);
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpRequestMessage.Headers.Contains(item.Key)) {
                                    httpRequestMessage.Headers.Remove(item.Key);
                                }
                                httpRequestMessage.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                try {
                    using (var httpResponseMessage = httpClient.SendAsync(httpRequestMessage).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // The caller's reference is set to the handler's container before the
                        // status is checked, so cookies from a 302 or 500 response are kept as
                        // well.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // Failure reports the numeric code as text and drops the body.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // An exception skips the cookie assignment above; a null input container is
                    // therefore still null afterwards.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// POST with a raw byte body; this wrapper only adds DefaultEncoding.
        /// </summary>
        public string Post(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return Post(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Unwraps PostWithStatus: the body on 200, "" for everything else.
        /// </summary>
        public string Post(string url, byte[] paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = PostWithStatus(url, paramList, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies DefaultEncoding and the optional timeOut and header to the full byte[] POST.
        /// </summary>
        public KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return PostWithStatus(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// http作出Post请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Full byte[] POST without cookie persistence. Unlike DELETE and GET, it passes the
            // url string to PostAsync inside the try, so a malformed url comes back as (false,
            // message) instead of throwing.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            // Same HttpHandlerCustom wrapping and fresh cookie container as the other non-cookie
            // overloads.
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                // For a byte[] body the encoding argument only shapes Accept-Charset; the bytes
                // are sent exactly as given.
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                // Here the timeout is applied before the content is built, while DELETE and GET
                // apply it after the headers; either order takes effect before the send.
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // ByteArrayContent keeps a reference to the array and sends it as-is. A null
                // paramList throws ArgumentNullException here, outside the try.
                HttpContent httpContent = new ByteArrayContent(paramList);
                // Content-Type is forced to application/x-www-form-urlencoded whatever the bytes
                // hold; a caller header named Content-Type that is not in RequestHeadersList
                // replaces it in the loop below.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            // Listed names go to client defaults; all others go onto the content
                            // headers instead of the request, because PostAsync builds its own
                            // request message.
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                // Removing first is what allows a caller's Content-Type to replace
                                // the one set above; adding a second value to that single-valued
                                // header would throw.
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                // HttpContentHeaders.Add throws for names that are request-only
                                // headers, such as a custom X- name, unless they are in
                                // RequestHeadersList. The exception leaves the method, since this
                                // loop is outside the try.
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    // PostAsync with a string url has no BaseAddress to resolve against, so a
                    // relative url fails inside this try and becomes a false result.
                    using (var httpResponseMessage = httpClient.PostAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // Only 200 is success; an API answering 201 Created is reported as (false,
                        // "201").
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // The code is formatted with ToString on the int, for example 400
                            // becomes "400".
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // Exceptions from the send, the timeout or the body read become (false,
                    // message).
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Cookie-aware byte[] POST wrapper; it adds DefaultEncoding and passes the ref container
        /// through.
        /// </summary>
        public string Post(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Post(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Returns the body only on 200; cookies may still have been updated when this returns "".
        /// </summary>
        public string Post(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = PostWithStatus(url, paramList, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// The full method this wrapper calls has no defaults, so timeOut and header must be given.
        /// </summary>
        public KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return PostWithStatus(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Post请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <param name="cookie">请求携带的Cookie数据和返回的Cookie数据</param>
        /// <returns>作出请求得到的字符信息 和 返回的Cookie数据</returns>
        public KeyValuePair<bool, string> PostWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full byte[] POST sharing cookies with the caller; the body and header rules match
            // the non-cookie byte[] POST above.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // A null cookie means the handler's own default container is used and later returned
            // through ref.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            // The bare handler is passed in, without the HttpHandlerCustom wrapper.
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // The array is sent as given; a null array throws before the try, and the ref
                // cookie is then left unchanged.
                HttpContent httpContent = new ByteArrayContent(paramList);
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                // Non-listed headers become content headers, with the same
                                // remove-then-add replacement as the non-cookie byte[] POST.
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    using (var httpResponseMessage = httpClient.PostAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // This assignment comes after the body is read and before the status
                        // check, so every received response, whatever its status, returns the
                        // container.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // On an exception the ref cookie keeps the value the caller passed in.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Form POST wrapper for a key/value dictionary; it only adds DefaultEncoding.
        /// </summary>
        public string Post(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return Post(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Returns the body on 200, otherwise "".
        /// </summary>
        public string Post(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = PostWithStatus(url, paramList, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies DefaultEncoding and the optional defaults to the full form POST.
        /// </summary>
        public KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return PostWithStatus(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// http作出Post请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Full form POST without cookie persistence; the dictionary is URL-encoded into the
            // body.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            // Same handler setup as the other non-cookie overloads: a fresh container wrapped in
            // HttpHandlerCustom.
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                // The encoding argument only affects Accept-Charset here; FormUrlEncodedContent
                // does its own escaping and byte conversion.
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // Pairs are escaped and joined with & in the dictionary's enumeration order, so
                // {a:"1 2", b:"x"} is sent as a=1+2&b=x. A null dictionary throws
                // ArgumentNullException outside the try.
                HttpContent httpContent = new FormUrlEncodedContent(paramList);
                // FormUrlEncodedContent already uses this media type; assigning a new value also
                // clears any parameters such as charset.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                // A caller can still replace Content-Type through the header
                                // dictionary, provided the name is not in RequestHeadersList.
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    // The url string is resolved inside this try, so an invalid one returns
                    // (false, message).
                    using (var httpResponseMessage = httpClient.PostAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // Only 200 yields the body; other statuses return their code.
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // Send, timeout and read failures all end up in Value as a message.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Cookie-aware form POST wrapper with DefaultEncoding.
        /// </summary>
        public string Post(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Post(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Body on 200, "" otherwise; the cookie container can still change when "" is returned.
        /// </summary>
        public string Post(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = PostWithStatus(url, paramList, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Fills only the encoding; the full method has no defaults for timeOut or header.
        /// </summary>
        public KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return PostWithStatus(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Post请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <param name="cookie">请求携带的Cookie数据和返回的Cookie数据</param>
        /// <returns>作出请求得到的字符信息 和 返回的Cookie数据</returns>
        public KeyValuePair<bool, string> PostWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full form POST that shares cookies, the usual shape for submitting a login form and
            // keeping the session cookies it sets.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // With a null argument the handler's default container is used and handed back after a
            // response arrives.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // Same form encoding as the non-cookie overload; a null dictionary throws here
                // before the try, leaving cookie untouched.
                HttpContent httpContent = new FormUrlEncodedContent(paramList);
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    using (var httpResponseMessage = httpClient.PostAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // The container is assigned back whatever the status, so a login answered
                        // with a 302 and a Set-Cookie header still returns those cookies.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // No cookie reassignment happens on this path.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// POST with a string body; this wrapper adds DefaultEncoding.
        /// </summary>
        public string Post(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return Post(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Body on 200, "" otherwise.
        /// </summary>
        public string Post(string url, string paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = PostWithStatus(url, paramList, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies DefaultEncoding, which also becomes the byte encoding of the string body in the
        /// full method.
        /// </summary>
        public KeyValuePair<bool, string> PostWithStatus(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return PostWithStatus(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// http作出Post请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> PostWithStatus(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Full string-body POST without cookie persistence. Here the encoding argument matters
            // twice: it encodes the body and it names Accept-Charset.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                // Accept-Charset and the body bytes both come from the same encoding object.
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // StringContent turns paramList into bytes with the given encoding, so "é" becomes
                // two bytes under UTF-8 and one under Latin-1. A null string throws here, outside
                // the try.
                HttpContent httpContent = new StringContent(paramList, encoding);
                // This replaces the text/plain; charset=... header that StringContent sets, so the
                // request carries no charset parameter even though the body was encoded with the
                // encoding argument.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                // Remove-then-add lets a caller header such as Content-Type:
                                // application/json replace the form type set above, if that name
                                // is not in RequestHeadersList.
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    // The url string is resolved inside the try, like the other POST overloads.
                    using (var httpResponseMessage = httpClient.PostAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // Failure returns only the numeric status.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // The message of the caught exception, often the AggregateException from
                    // .Result, becomes Value.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Cookie-aware string-body POST wrapper with DefaultEncoding.
        /// </summary>
        public string Post(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Post(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Body on 200, "" otherwise; the ref cookie is forwarded unchanged to PostWithStatus.
        /// </summary>
        public string Post(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = PostWithStatus(url, paramList, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Only the encoding is defaulted here.
        /// </summary>
        public KeyValuePair<bool, string> PostWithStatus(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return PostWithStatus(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Post请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <param name="cookie">请求携带的Cookie数据和返回的Cookie数据</param>
        /// <returns>作出请求得到的字符信息 和 返回的Cookie数据</returns>
        public KeyValuePair<bool, string> PostWithStatus(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full string-body POST that shares cookies; body encoding and Content-Type follow the
            // non-cookie string POST.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // A null container leaves the handler's default in place; that default is what comes
            // back through ref.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // The string is encoded with the encoding argument; a null string throws before
                // the try.
                HttpContent httpContent = new StringContent(paramList, encoding);
                // The form type replaces StringContent's text/plain header, and with it the
                // charset parameter.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    using (var httpResponseMessage = httpClient.PostAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // The container is assigned back after any received response, before the
                        // 200 check.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // On failure the ref argument keeps the reference the caller passed in.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// PUT with a raw byte body; this wrapper only adds DefaultEncoding.
        /// </summary>
        public string Put(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return Put(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Body on 200, "" otherwise, the same contract as the POST wrappers.
        /// </summary>
        public string Put(string url, byte[] paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = PutWithStatus(url, paramList, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies DefaultEncoding and the optional defaults to the full byte[] PUT.
        /// </summary>
        public KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return PutWithStatus(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// http作出Put请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Full byte[] PUT without cookie persistence; it matches the byte[] POST except for
            // the HTTP method used.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            // A fresh container is wrapped in HttpHandlerCustom, as in the other non-cookie
            // overloads.
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // The array is sent unchanged; a null array throws outside the try.
                HttpContent httpContent = new ByteArrayContent(paramList);
                // The form media type is forced even for arbitrary bytes; a non-listed
                // Content-Type header from the caller replaces it.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                // This removal is what lets the caller's Content-Type replace the
                                // one set above without a multiple-value error.
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    // PutAsync takes the url string inside the try, so an invalid url is reported
                    // as (false, message).
                    using (var httpResponseMessage = httpClient.PutAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // A PUT answered with 204 No Content counts as failure here and yields
                            // "204".
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // Exceptions become a false result carrying their message.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Cookie-aware byte[] PUT wrapper with DefaultEncoding.
        /// </summary>
        public string Put(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Put(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Body on 200, "" otherwise; the ref cookie is still returned from PutWithStatus.
        /// </summary>
        public string Put(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = PutWithStatus(url, paramList, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Only the encoding is defaulted; timeOut and header are required.
        /// </summary>
        public KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return PutWithStatus(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Put请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <param name="cookie">请求携带的Cookie数据和返回的Cookie数据</param>
        /// <returns>作出请求得到的字符信息 和 返回的Cookie数据</returns>
        public KeyValuePair<bool, string> PutWithStatus(string url, byte[] paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full byte[] PUT sharing cookies with the caller.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // With a null argument the handler's own default container is used and later returned.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // Bytes are sent as given; a null array throws before the try, leaving cookie
                // unchanged.
                HttpContent httpContent = new ByteArrayContent(paramList);
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    using (var httpResponseMessage = httpClient.PutAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // Assigned for every received response, before the status is checked.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // The cookie argument is not reassigned on this path.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// Form PUT wrapper for a key/value dictionary with DefaultEncoding.
        /// </summary>
        public string Put(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return Put(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Body on 200, "" otherwise.
        /// </summary>
        public string Put(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = PutWithStatus(url, paramList, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies DefaultEncoding and the optional defaults to the full form PUT.
        /// </summary>
        public KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return PutWithStatus(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// http作出Put请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Full form PUT without cookie persistence; the body is built exactly as in the form
            // POST.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            // Same fresh container and HttpHandlerCustom wrapping as the other non-cookie
            // overloads.
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // The dictionary is URL-encoded, so {id:"7", name:"a b"} becomes id=7&name=a+b. A
                // null dictionary throws outside the try.
                HttpContent httpContent = new FormUrlEncodedContent(paramList);
                // This reassigns the form type that FormUrlEncodedContent already uses and drops
                // any parameters on it.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    // The url string is resolved inside the try.
                    using (var httpResponseMessage = httpClient.PutAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // Non-200 statuses return only their code.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // Failures become (false, message).
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Cookie-aware form PUT wrapper with DefaultEncoding.
        /// </summary>
        public string Put(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Put(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Body on 200, "" otherwise.
        /// </summary>
        public string Put(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = PutWithStatus(url, paramList, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Only the encoding is defaulted here.
        /// </summary>
        public KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return PutWithStatus(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Put请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <param name="cookie">请求携带的Cookie数据和返回的Cookie数据</param>
        /// <returns>作出请求得到的字符信息 和 返回的Cookie数据</returns>
        public KeyValuePair<bool, string> PutWithStatus(string url, Dictionary<string, string> paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full form PUT sharing cookies with the caller.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // A null argument leaves the handler's default container, which is returned through
            // ref after a response.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // Same encoding as the non-cookie form PUT; a null dictionary throws before the
                // try.
                HttpContent httpContent = new FormUrlEncodedContent(paramList);
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    using (var httpResponseMessage = httpClient.PutAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // The container is handed back before the 200 check, so it comes back for
                        // any received response.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // No cookie assignment happens on this path.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }


        /// <summary>
        /// PUT with a string body; this wrapper adds DefaultEncoding.
        /// </summary>
        public string Put(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return Put(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// Body on 200, "" otherwise.
        /// </summary>
        public string Put(string url, string paramList, Encoding encoding, int timeOut = 10, Dictionary<string, string> header = null) {
            KeyValuePair<bool, string> requestResult = PutWithStatus(url, paramList, encoding, timeOut, header);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Supplies DefaultEncoding, which also encodes the string body.
        /// </summary>
        public KeyValuePair<bool, string> PutWithStatus(string url, string paramList, int timeOut = 10, Dictionary<string, string> header = null) {
            return PutWithStatus(url, paramList, DefaultEncoding, timeOut, header);
        }
        /// <summary>
        /// http作出Put请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <returns>作出请求得到的字符信息</returns>
        public KeyValuePair<bool, string> PutWithStatus(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header = null) {
            // Full string-body PUT without cookie persistence; the encoding argument sets both the
            // body bytes and Accept-Charset.
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            httpClientHandler.CookieContainer = new CookieContainer();
            // A fresh container is wrapped in HttpHandlerCustom, so no cookies carry over from
            // earlier calls.
            using (HttpClient httpClient = new HttpClient(new HttpHandlerCustom(httpClientHandler))) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // The string is encoded with the encoding argument; a null string throws outside
                // the try.
                HttpContent httpContent = new StringContent(paramList, encoding);
                // StringContent's text/plain type and its charset parameter are replaced by the
                // bare form type.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    // The url string is resolved inside the try.
                    using (var httpResponseMessage = httpClient.PutAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            // Non-200 statuses return their numeric code as text.
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    // Exception messages become Value with Key false.
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            return result;
        }

        /// <summary>
        /// Cookie-aware string-body PUT wrapper with DefaultEncoding.
        /// </summary>
        public string Put(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return Put(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// Body on 200, "" otherwise.
        /// </summary>
        public string Put(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            KeyValuePair<bool, string> requestResult = PutWithStatus(url, paramList, encoding, timeOut, header, ref cookie);
            if (requestResult.Key) {
                return requestResult.Value;
            }
            return "";
        }
        /// <summary>
        /// Only the encoding is defaulted; the ref container passes through.
        /// </summary>
        public KeyValuePair<bool, string> PutWithStatus(string url, string paramList, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            return PutWithStatus(url, paramList, DefaultEncoding, timeOut, header, ref cookie);
        }
        /// <summary>
        /// http作出Put请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="paramList">请求参数</param>
        /// <param name="encoding">自动压缩编码</param>
        /// <param name="timeOut">连接超时时间</param>
        /// <param name="header">请求头的数据信息</param>
        /// <param name="cookie">请求携带的Cookie数据和返回的Cookie数据</param>
        /// <returns>作出请求得到的字符信息 和 返回的Cookie数据</returns>
        public KeyValuePair<bool, string> PutWithStatus(string url, string paramList, Encoding encoding, int timeOut, Dictionary<string, string> header, ref CookieContainer cookie) {
            // Full string-body PUT sharing cookies with the caller; the body and header rules
            // match the non-cookie string PUT.
            HttpClientHandler httpClientHandler = new HttpClientHandler();
            httpClientHandler.UseCookies = true;
            // A null argument keeps the handler's default container, which becomes the returned
            // one.
            if (cookie != null) {
                httpClientHandler.CookieContainer = cookie;
            }
            KeyValuePair<bool, string> result = new KeyValuePair<bool, string>(false, "");
            using (HttpClient httpClient = new HttpClient(httpClientHandler)) {
                httpClient.DefaultRequestHeaders.Add("user-agent", "Mozilla/5.0 (Windows NT 6.1; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/36.0.1985.143 Safari/537.36");
                httpClient.DefaultRequestHeaders.Add("KeepAlive", "false");
                httpClient.DefaultRequestHeaders.AcceptCharset.Add(new StringWithQualityHeaderValue(encoding.WebName));
                if (timeOut > 0) {
                    httpClient.Timeout = new TimeSpan(0, 0, timeOut);
                }
                // Encoded with the encoding argument; a null string throws before the try and
                // leaves cookie as passed.
                HttpContent httpContent = new StringContent(paramList, encoding);
                // The form type replaces StringContent's header, dropping its charset parameter.
                httpContent.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                if (header != null) {
                    foreach (var item in header) {
                        if (!String.IsNullOrWhiteSpace(item.Key)) {
                            if (RequestHeadersList().Contains(item.Key.ToLower())) {
                                httpClient.DefaultRequestHeaders.Add(item.Key, item.Value);
                            }
                            else {
                                if (httpContent.Headers.Contains(item.Key)) {
                                    httpContent.Headers.Remove(item.Key);
                                }
                                httpContent.Headers.Add(item.Key, item.Value);
                            }
                        }
                    }
                }
                try {
                    using (var httpResponseMessage = httpClient.PutAsync(url, httpContent).Result) {
                        string backResult = httpResponseMessage.Content.ReadAsStringAsync().Result;
                        // Assigned for any received response, before the status check.
                        cookie = httpClientHandler.CookieContainer;
                        if (httpResponseMessage.StatusCode == HttpStatusCode.OK) {
                            result = new KeyValuePair<bool, string>(true, backResult);
                        }
                        else {
                            result = new KeyValuePair<bool, string>(false, ((int)httpResponseMessage.StatusCode).ToString() ?? "");
                        }
                    }
                }
                catch (Exception ex) {
                    result = new KeyValuePair<bool, string>(false, ex.Message);
                }

            }
            // The pair is (true, body) only for 200; otherwise it holds the status code or the
            // exception message.
            return result;
        }




    }
}
