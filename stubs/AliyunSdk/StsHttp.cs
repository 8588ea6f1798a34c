// Stand-in for the HTTP transport of the Alibaba Cloud SDK (the packages are not served here):
// sends one STS AssumeRole call as an unsigned form POST, to ALIYUN_STS_URL when that is set.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace AliyunSdk
{
    internal static class StsHttp
    {
        private static readonly HttpClient _http = new HttpClient();

        /// <summary>
        /// Posts Action=AssumeRole and the fields that have a value; returns the reply's status and body.
        /// </summary>
        internal static async Task<(int Status, string Json)> AssumeRoleAsync(string endpoint, params (string Name, object? Value)[] fields)
        {
            var url = Environment.GetEnvironmentVariable("ALIYUN_STS_URL") ?? "https://" + endpoint + "/";
            var form = fields.Where(field => field.Value != null)
                .Select(field => new KeyValuePair<string?, string?>(field.Name, field.Value!.ToString()))
                .Prepend(new KeyValuePair<string?, string?>("Action", "AssumeRole"));
            using var reply = await _http.PostAsync(url, new FormUrlEncodedContent(form));
            return ((int)reply.StatusCode, await reply.Content.ReadAsStringAsync());
        }

        /// <summary>
        /// Reads a named text field of an STS reply.
        /// </summary>
        internal static string? Field(string json, string name)
        {
            return JsonDocument.Parse(json).RootElement.GetProperty(name).GetString();
        }
    }
}
