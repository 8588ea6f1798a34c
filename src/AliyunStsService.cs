/*
 * Obtains temporary Alibaba Cloud STS credentials by assuming a RAM role, along two paths. The
 * async V2 path builds a Tea SDK client on each call from the keys and region the caller passes,
 * and returns the SDK's AssumeRoleResponse; it logs errors and then rethrows them. The V1 path
 * takes its keys, role, session name and region from options captured at construction. It sends a
 * session policy built from bucket names through the older ACS core client, and wraps either the
 * credentials or a ClientException in an AliyunStsDto with a status code.
 */
using AlibabaCloud.SDK.Sts20150401;
using AlibabaCloud.SDK.Sts20150401.Models;
using Aliyun.Credentials.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using System;
using System.Threading.Tasks;
using DRALAVAN.Lib.Aliyun.Sts.Dtos;
using AlibabaCloud.TeaUtil.Models;
using DRALAVAN.Lib.Aliyun.Sts.Configuration;
using Aliyun.Acs.Core.Http;
using Aliyun.Acs.Core.Exceptions;
using Aliyun.Acs.Core;
using Aliyun.Acs.Core.Profile;
using DRALAVAN.Lib.Aliyun.Core;
using System.Text.Json;

namespace DRALAVAN.Lib.Aliyun.Sts
{
    /// <summary>
    /// 阿里云sts服务
    /// </summary>
    public class AliyunStsService : IAliyunStsService
    {
        /// <summary>
        /// 配置项
        /// </summary>
        private readonly AliyunAcsStsOptions _aliyunconfig;
        private readonly ILogger<AliyunStsService> _logger;
        public AliyunStsService(IOptionsMonitor<AliyunAcsStsOptions> optionsMonitor, ILogger<AliyunStsService> logger)
        {
            // The options are read once here, so this instance keeps that snapshot. Because the
            // service is registered as scoped, each new scope reads the value current at that
            // moment.
            _aliyunconfig = optionsMonitor.CurrentValue ?? throw new ArgumentException("配置错误");
            _logger = logger;
        }
        #region V2版本
        /// <summary>
        /// 生成sts工具
        /// </summary>
        /// <exception cref="ArgumentException"></exception>
        private Client CreateClient(string accessKeyId, string accessKeySecret, string regionId)
        {
            // A blank region is rejected before any client is built, because the region is spliced
            // into the endpoint host.
            if (string.IsNullOrWhiteSpace(regionId))
            {
                throw new ArgumentException("regionId不能为空");
            }
            // Access-key credentials are built from the arguments exactly as given, so empty keys
            // are only reported later, when the remote call fails.
            var credConfig = new Config
            {
                Type = "access_key",
                AccessKeyId = accessKeyId,
                AccessKeySecret = accessKeySecret
            };
            var cred = new global::Aliyun.Credentials.Client(credConfig);
            // The endpoint is derived from the region, for example "cn-beijing" becomes
            // "sts.cn-beijing.aliyuncs.com".
            var config = new AlibabaCloud.OpenApiClient.Models.Config()
            {
                Credential = cred,
                Endpoint = "sts." + regionId + ".aliyuncs.com",
            };
            return new Client(config);
        }

        /// <summary>
        /// 获取阿里云的sts token
        /// </summary>
        /// <param name="accessKeyId">你的ak值</param>
        /// <param name="accessKeySecret">你的sk值</param>
        /// <param name="roleArn">扮演role的arn值</param>
        /// <param name="regionId">你的区域</param>
        /// <param name="expiresIn">有效期，单位为秒</param>
        /// <param name="roleSession">角色会话名称,用于区分不同的令牌，可自定义会话名称，用来标识和区分使用同一角色的不同用户。</param>
        /// <exception cref="ArgumentException"></exception>
        public async Task<AssumeRoleResponse> GetAliyunStsToken(string accessKeyId, string accessKeySecret, string roleArn, string regionId = "cn-beijing", long expiresIn = 3600, string roleSession = "default-sts", string sourceIdentity = "sts", string externalId = "ext-sts-id")
        {
            // A new client is created for every call, so different calls can use different keys
            // and regions.
            Client client = CreateClient(accessKeyId, accessKeySecret, regionId);
            AssumeRoleRequest assumeRoleRequest = new AssumeRoleRequest
            {
                DurationSeconds = expiresIn,
                RoleArn = roleArn,
                RoleSessionName = roleSession,
                SourceIdentity = sourceIdentity,
                ExternalId = externalId
            };
            // Default runtime options are used, so timeouts and retries are whatever the SDK sets
            // by default.
            RuntimeOptions runtime = new RuntimeOptions();
            try
            {
                return await client.AssumeRoleWithOptionsAsync(assumeRoleRequest, runtime);
            }
            catch (Tea.TeaException error)
            {
                // Tea errors are logged with the message and any "Recommend" entry, then rethrown
                // unchanged to the caller.
                _logger.LogError(error.Message);
                _logger.LogError(error.Data["Recommend"]?.ToString());
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);
                throw;
            }
            catch (Exception _error)
            {
                // This TeaException is built only to log the message. The bare throw below
                // rethrows the original caught exception, not this one.
                Tea.TeaException error = new Tea.TeaException(new System.Collections.Generic.Dictionary<string, object>
                {
                    { "message", _error.Message }
                });
                _logger.LogError(error.Message);
                _logger.LogError(error.Data["Recommend"]?.ToString());
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);
                throw;
            }
        }

        #endregion
        #region V1版本
        /// <summary>
        /// 不推荐
        /// </summary>
        /// <param name="expiresIn"></param>
        /// <param name="buckets"></param>
        public AliyunStsDto GetAliyunStsToken(long expiresIn = 3600, params string[] buckets)
        {
            // This overload uses the expiresIn argument as the duration, and the buckets argument
            // for the policy.
            return GenerateTokenV1(expiresIn,buckets);
        }      
        /// <summary>
        /// 生成sts令牌
        /// </summary>
        /// <param name="expiresIn">有效期</param>
        private AliyunStsDto GenerateTokenV1(long expiresIn = 3600, params string[] buckets)
        {
            // An empty session name from configuration is passed on unchanged.
            var roleSessionName = _aliyunconfig.RoleSessionName;
            try
            {
                //请求Token服务接口获取STS Token
                var accessPolicy = new AliyunRAMPolicy();
                // The bucket names go into the policy object, which is serialized with
                // System.Text.Json and sent as the session policy for the assumed role.
                accessPolicy.AddStatement("", true, buckets);
                var policy = JsonSerializer.Serialize(accessPolicy);
                // The configured key pair and role ARN are passed to the call, while the duration
                // comes from the caller.
                var response = requestAssumeRole(_aliyunconfig.AccessKeyId, _aliyunconfig.AccessKeySecret, _aliyunconfig.RoleArn, roleSessionName, policy, expiresIn);
                _logger.LogInformation("GetAliyunStsToken");
                // Status 200 marks success. Policy holds the object itself, not the JSON text that
                // was sent.
                return new AliyunStsDto
                {
                    Status = 200,
                    AccessKeyId = response.Credentials.AccessKeyId,
                    AccessKeySecret = response.Credentials.AccessKeySecret,
                    Expiration = response.Credentials.Expiration,
                    Security = response.Credentials.SecurityToken,
                    Policy = accessPolicy
                };
            }
            catch (ClientException ex)
            {
                // A ClientException is turned into a result instead of thrown; an ErrorCode that
                // is not numeric text, such as STS's textual codes, gives status 400, and other
                // exception types still propagate.
                return new AliyunStsDto
                {
                    Status = int.TryParse(ex.ErrorCode, out var status) ? status : 400,
                    Message = ex.Message
                };
            }
        }

        /// <summary>
        /// 使用sts assumerole获取令牌
        /// </summary>
        /// <param name="accessKeyId">调用门户接口的密钥AccessKeyId按照样例格式传入AccessKeyId</param>
        /// <param name="accessKeySecret">调用门户接口的密钥AccessKeyId按照样例格式传入AccessSecret</param>
        /// <param name="roleArn">采取RAM鉴权调用方式的API必须传的入参</param>
        /// <param name="roleSessionName">角色会话名称,用于区分不同的令牌，可自定义会话名称，用来标识和区分使用同一角色的不同用户。</param>
        /// <param name="policy">权限策略JSON格式</param>
        /// <param name="durationSeconds">有效期</param>
        private global::Aliyun.Acs.Core.Auth.Sts.AssumeRoleResponse requestAssumeRole(string accessKeyId, string accessKeySecret, string roleArn, string roleSessionName, string policy, long durationSeconds)
        {
            try
            {
                // The region comes from the REGIONID option, which defaults to "oss-cn-beijing",
                // and not from any caller argument.
                var clientProfile = DefaultProfile.GetProfile(_aliyunconfig.REGIONID, accessKeyId, accessKeySecret);
                var client = new DefaultAcsClient(clientProfile);
                var request = new global::Aliyun.Acs.Core.Auth.Sts.AssumeRoleRequest
                {
                    // The request is sent as POST over HTTPS.
                    Method = MethodType.POST,
                    Protocol = ProtocolType.HTTPS,
                    RoleArn = roleArn,
                    RoleSessionName = roleSessionName,
                    Policy = policy,
                    DurationSeconds = durationSeconds
                };

                // The call is synchronous and blocks until STS answers. A ClientException from it
                // reaches the catch in GenerateTokenV1, where it is turned into a result.
                return client.GetAcsResponse(request);
            }
            catch (ClientException)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }
        #endregion
    }
}
