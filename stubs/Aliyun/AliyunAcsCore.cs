// Stands in for the Aliyun SDK core (NuGet aliyun-net-sdk-core, namespace Aliyun.Acs.Core), which no reachable
// registry serves. Only the members SmsHelper calls: a profile holding the AccessKey pair, a client that signs a
// CommonRequest as an Aliyun RPC call (HMAC-SHA1, SignatureVersion 1.0) and sends it over HTTP to http://{Domain}/,
// the response body, and the two exception types (4xx -> ClientException, 5xx -> ServerException).
using Aliyun.Acs.Core.Exceptions;
using Aliyun.Acs.Core.Http;
using Aliyun.Acs.Core.Profile;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace Aliyun.Acs.Core.Profile
{
    public interface IClientProfile
    {
        string RegionId { get; }
        string AccessKeyId { get; }
        string AccessKeySecret { get; }
    }

    public class DefaultProfile : IClientProfile
    {
        public string RegionId { get; private set; }
        public string AccessKeyId { get; private set; }
        public string AccessKeySecret { get; private set; }

        public static DefaultProfile GetProfile(string regionId, string accessKeyId, string secret)
        {
            return new DefaultProfile { RegionId = regionId, AccessKeyId = accessKeyId, AccessKeySecret = secret };
        }
    }
}

namespace Aliyun.Acs.Core.Http
{
    public enum MethodType
    {
        GET,
        PUT,
        POST,
        DELETE,
        HEAD,
        OPTIONS
    }

    public class HttpResponse
    {
        public int Status { get; set; }
        public byte[] Content { get; set; }
    }
}

namespace Aliyun.Acs.Core.Exceptions
{
    public class ClientException : Exception
    {
        public string ErrorCode { get; private set; }
        public string ErrorMessage { get; private set; }
        public ClientException(string errorCode, string errorMessage) : base(errorCode + " : " + errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }
    }

    public class ServerException : ClientException
    {
        public ServerException(string errorCode, string errorMessage) : base(errorCode, errorMessage)
        {
        }
    }
}

namespace Aliyun.Acs.Core
{
    public class CommonRequest
    {
        public MethodType Method { get; set; } = MethodType.GET;
        public string Domain { get; set; }
        public string Version { get; set; }
        public string Action { get; set; }
        public Dictionary<string, string> QueryParameters { get; } = new Dictionary<string, string>();

        public void AddQueryParameters(string name, string value)
        {
            QueryParameters[name] = value;
        }
    }

    public class CommonResponse
    {
        public string Data { get; set; }
        public int HttpStatus { get; set; }
        public HttpResponse HttpResponse { get; set; }
    }

    public interface IAcsClient
    {
        CommonResponse GetCommonResponse(CommonRequest request);
    }

    public class DefaultAcsClient : IAcsClient
    {
        private readonly IClientProfile profile;

        public DefaultAcsClient(IClientProfile profile)
        {
            this.profile = profile;
        }

        /// <summary>
        /// RFC 3986 编码(阿里云签名要求: 仅 A-Z a-z 0-9 - _ . ~ 不编码, 空格为%20)
        /// </summary>
        public static string PercentEncode(string value)
        {
            return Uri.EscapeDataString(value ?? "");
        }

        /// <summary>
        /// 计算RPC签名: Base64(HMAC-SHA1(secret + "&", Method + "&%2F&" + PercentEncode(排序后的参数串)))
        /// </summary>
        public static string Sign(string method, IDictionary<string, string> parameters, string secret)
        {
            var canonical = string.Join("&", parameters.OrderBy(m => m.Key, StringComparer.Ordinal).Select(m => PercentEncode(m.Key) + "=" + PercentEncode(m.Value)));
            var stringToSign = method + "&" + PercentEncode("/") + "&" + PercentEncode(canonical);
            using (var hmac = new HMACSHA1(Encoding.UTF8.GetBytes((secret ?? "") + "&")))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(stringToSign)));
            }
        }

        public CommonResponse GetCommonResponse(CommonRequest request)
        {
            var parameters = new Dictionary<string, string>(request.QueryParameters)
            {
                ["Action"] = request.Action,
                ["Version"] = request.Version,
                ["Format"] = "JSON",
                ["RegionId"] = profile.RegionId,
                ["AccessKeyId"] = profile.AccessKeyId,
                ["SignatureMethod"] = "HMAC-SHA1",
                ["SignatureVersion"] = "1.0",
                ["SignatureNonce"] = Guid.NewGuid().ToString(),
                ["Timestamp"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'"),
            };
            foreach (var key in parameters.Where(m => m.Value == null).Select(m => m.Key).ToList())
            {
                parameters[key] = "";
            }
            var method = request.Method.ToString();
            parameters["Signature"] = Sign(method, parameters, profile.AccessKeySecret);
            var url = "http://" + request.Domain + "/?" + string.Join("&", parameters.Select(m => PercentEncode(m.Key) + "=" + PercentEncode(m.Value)));
            HttpWebResponse webResponse;
            try
            {
                var webRequest = (HttpWebRequest)WebRequest.Create(url);
                webRequest.Method = method;
                webRequest.Timeout = 30 * 1000;
                if (request.Method == MethodType.POST || request.Method == MethodType.PUT)
                {
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    webRequest.ContentLength = 0;
                }
                try
                {
                    webResponse = (HttpWebResponse)webRequest.GetResponse();
                }
                catch (WebException ex) when (ex.Response is HttpWebResponse)
                {
                    webResponse = (HttpWebResponse)ex.Response;
                }
            }
            catch (WebException ex)
            {
                throw new ClientException("SDK.ServerUnreachable", "Server unreachable: " + ex.Message);
            }
            byte[] content;
            using (webResponse)
            using (var stream = webResponse.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                content = memory.ToArray();
            }
            var status = (int)webResponse.StatusCode;
            var data = Encoding.UTF8.GetString(content);
            if (status >= 400)
            {
                string code = "SDK.UnknownError", message = data;
                try
                {
                    var jo = Newtonsoft.Json.Linq.JObject.Parse(data);
                    code = (string)jo["Code"] ?? code;
                    message = (string)jo["Message"] ?? message;
                }
                catch (Exception)
                {
                }
                if (status >= 500) throw new ServerException(code, message);
                throw new ClientException(code, message);
            }
            return new CommonResponse { Data = data, HttpStatus = status, HttpResponse = new HttpResponse { Status = status, Content = content } };
        }
    }
}
