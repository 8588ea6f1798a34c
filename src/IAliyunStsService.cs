using AlibabaCloud.SDK.Sts20150401.Models;
using System.Threading.Tasks;
using DRALAVAN.Lib.Aliyun.Sts.Dtos;

namespace DRALAVAN.Lib.Aliyun.Sts
{
    /// <summary>
    /// 获取服务
    /// </summary>
    public interface IAliyunStsService
    {
        /// <summary>
        /// 获取sts
        /// </summary>
        /// <param name="expiresIn"></param>
        /// <param name="resources"></param>
        AliyunStsDto GetAliyunStsToken(long expiresIn = 3600, params string[] resources);
        /// <summary>
        /// 获取阿里云的sts token
        /// </summary>
        /// <param name="accessKeyId">你的ak值</param>
        /// <param name="accessKeySecret">你的sk值</param>
        /// <param name="roleArn">扮演role的arn值</param>
        /// <param name="regionId">你的区域</param>
        /// <param name="expiresIn">有效期，单位为秒</param>
        /// <param name="roleSession">角色会话名称,用于区分不同的令牌，可自定义会话名称，用来标识和区分使用同一角色的不同用户。</param>
        /// <exception cref="System.ArgumentException"></exception>
        Task<AssumeRoleResponse> GetAliyunStsToken(string accessKeyId, string accessKeySecret, string roleArn, string regionId = "cn-beijing", long expiresIn = 3600, string roleSession = "default-sts", string sourceIdentity = "sts", string externalId = "ext-sts-id");

    }
}
