namespace DRALAVAN.Lib.Aliyun.Sts.Configuration
{
    /// <summary>
    /// The service reads the concrete options class, not this interface, so members added here
    /// alone are not used by it.
    /// </summary>
    public interface IAliyunAcsStsOptions
    {
        /// <summary>
        /// 区域
        /// </summary>
        string? REGIONID { get; }
        /// <summary>
        /// 域名
        /// </summary>
        string? ENDPOINT { get; }
        /// <summary>
        /// 跨账号授权时要授权的目标角色的RAM角色的TRN
        /// </summary>
        string? RoleArn { get; }
        /// <summary>
        /// 角色会话名称,用于区分不同的令牌，可自定义会话名称，用来标识和区分使用同一角色的不同用户。
        /// </summary>
        string? RoleSessionName { get; }
        /// <summary>
        /// 秘钥
        /// </summary>
        string? AccessKeySecret { get; }
        /// <summary>
        /// id
        /// </summary>
        string? AccessKeyId { get; }
        /// <summary>
        /// 过期时间
        /// </summary>
        long TokenExpireTime { get; }
        /// <summary>
        /// 授权的桶
        /// </summary>
        string[] Bucket { get; }
        /// <summary>
        /// 根
        /// </summary>
        string? Root { get; }
    }
}
