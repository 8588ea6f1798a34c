// Stand-in for the Alibaba Cloud SDK package aliyun-net-sdk-core (not served here): only the
// members the library's V1 call uses.
using System;
using System.Text.Json;
using AliyunSdk;

namespace Aliyun.Acs.Core.Profile
{
    public class DefaultProfile
    {
        public string RegionId { get; }
        public string AccessKeyId { get; }
        public string AccessKeySecret { get; }

        private DefaultProfile(string regionId, string accessKeyId, string accessKeySecret)
        {
            (RegionId, AccessKeyId, AccessKeySecret) = (regionId, accessKeyId, accessKeySecret);
        }

        public static DefaultProfile GetProfile(string regionId, string accessKeyId, string accessKeySecret)
        {
            return new DefaultProfile(regionId, accessKeyId, accessKeySecret);
        }
    }
}

namespace Aliyun.Acs.Core
{
    public class DefaultAcsClient
    {
        private readonly Profile.DefaultProfile _profile;

        public DefaultAcsClient(Profile.DefaultProfile profile)
        {
            _profile = profile;
        }

        /// <summary>
        /// Sends the request and waits for the reply; an error reply becomes a ClientException with STS's textual Code.
        /// </summary>
        public Auth.Sts.AssumeRoleResponse GetAcsResponse(Auth.Sts.AssumeRoleRequest request)
        {
            var (status, json) = StsHttp.AssumeRoleAsync("sts." + _profile.RegionId + ".aliyuncs.com",
                ("AccessKeyId", _profile.AccessKeyId), ("RoleArn", request.RoleArn), ("RoleSessionName", request.RoleSessionName),
                ("Policy", request.Policy), ("DurationSeconds", request.DurationSeconds)).GetAwaiter().GetResult();
            if (status >= 400)
            {
                throw new Exceptions.ClientException(StsHttp.Field(json, "Code")!, StsHttp.Field(json, "Message"));
            }
            return JsonSerializer.Deserialize<Auth.Sts.AssumeRoleResponse>(json)!;
        }
    }
}

namespace Aliyun.Acs.Core.Auth.Sts
{
    public class AssumeRoleRequest
    {
        public Http.MethodType Method { get; set; }
        public Http.ProtocolType Protocol { get; set; }
        public string? RoleArn { get; set; }
        public string? RoleSessionName { get; set; }
        public string? Policy { get; set; }
        public long DurationSeconds { get; set; }
    }

    public class AssumeRoleResponse
    {
        public Credential Credentials { get; set; } = new Credential();

        public class Credential
        {
            public string? AccessKeyId { get; set; }
            public string? AccessKeySecret { get; set; }
            public string? Expiration { get; set; }
            public string? SecurityToken { get; set; }
        }
    }
}

namespace Aliyun.Acs.Core.Http
{
    public enum MethodType
    {
        POST
    }

    public enum ProtocolType
    {
        HTTPS
    }
}

namespace Aliyun.Acs.Core.Exceptions
{
    public class ClientException : Exception
    {
        public string ErrorCode { get; }

        public ClientException(string errorCode, string? message) : base(message)
        {
            ErrorCode = errorCode;
        }
    }
}
