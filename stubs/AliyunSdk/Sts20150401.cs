// Stand-in for the Alibaba Cloud SDK packages AlibabaCloud.SDK.Sts20150401, AlibabaCloud.OpenApiClient,
// AlibabaCloud.TeaUtil, Tea and Aliyun.Credentials (not served here): only the members the library calls.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using AliyunSdk;

namespace AlibabaCloud.SDK.Sts20150401
{
    public class Client
    {
        private readonly OpenApiClient.Models.Config _config;

        public Client(OpenApiClient.Models.Config config)
        {
            _config = config;
        }

        public async Task<Models.AssumeRoleResponse> AssumeRoleWithOptionsAsync(Models.AssumeRoleRequest request, TeaUtil.Models.RuntimeOptions runtime)
        {
            var (status, json) = await StsHttp.AssumeRoleAsync(_config.Endpoint!,
                ("AccessKeyId", _config.Credential?.Config.AccessKeyId), ("DurationSeconds", request.DurationSeconds),
                ("RoleArn", request.RoleArn), ("RoleSessionName", request.RoleSessionName),
                ("SourceIdentity", request.SourceIdentity), ("ExternalId", request.ExternalId));
            if (status >= 400)
            {
                throw new Tea.TeaException(new Dictionary<string, object>
                {
                    { "code", StsHttp.Field(json, "Code")! },
                    { "message", $"code: {status}, {StsHttp.Field(json, "Message")}" }
                });
            }
            return new Models.AssumeRoleResponse { StatusCode = status, Body = JsonSerializer.Deserialize<Models.AssumeRoleResponseBody>(json)! };
        }
    }
}

namespace AlibabaCloud.SDK.Sts20150401.Models
{
    public class AssumeRoleRequest
    {
        public long? DurationSeconds { get; set; }
        public string? RoleArn { get; set; }
        public string? RoleSessionName { get; set; }
        public string? SourceIdentity { get; set; }
        public string? ExternalId { get; set; }
    }

    public class AssumeRoleResponse
    {
        public int? StatusCode { get; set; }
        public AssumeRoleResponseBody Body { get; set; } = new AssumeRoleResponseBody();
    }

    public class AssumeRoleResponseBody
    {
        public string? RequestId { get; set; }
        public RoleUser AssumedRoleUser { get; set; } = new RoleUser();
        public Credential Credentials { get; set; } = new Credential();

        public class RoleUser
        {
            public string? Arn { get; set; }
        }

        public class Credential
        {
            public string? AccessKeyId { get; set; }
            public string? AccessKeySecret { get; set; }
            public string? Expiration { get; set; }
            public string? SecurityToken { get; set; }
        }
    }
}

namespace AlibabaCloud.OpenApiClient.Models
{
    public class Config
    {
        public Aliyun.Credentials.Client? Credential { get; set; }
        public string? Endpoint { get; set; }
    }
}

namespace AlibabaCloud.TeaUtil.Models
{
    public class RuntimeOptions
    {
    }
}

namespace AlibabaCloud.TeaUtil
{
    public static class Common
    {
        public static string AssertAsString(object value)
        {
            return value as string ?? throw new ArgumentException(value + " is not a string");
        }
    }
}

namespace Tea
{
    public class TeaException : Exception
    {
        public TeaException(Dictionary<string, object> entries) : base(entries.GetValueOrDefault("message")?.ToString())
        {
            foreach (var entry in entries)
            {
                Data[entry.Key] = entry.Value;
            }
        }
    }
}

namespace Aliyun.Credentials
{
    public class Client
    {
        internal Models.Config Config { get; }

        public Client(Models.Config config)
        {
            Config = config;
        }
    }
}

namespace Aliyun.Credentials.Models
{
    public class Config
    {
        public string? Type { get; set; }
        public string? AccessKeyId { get; set; }
        public string? AccessKeySecret { get; set; }
    }
}
