/*
 * Holds the settings that are bound from configuration. On the V1 path, AliyunStsService reads
 * REGIONID, AccessKeyId, AccessKeySecret, RoleArn and RoleSessionName from them. Any key missing
 * from configuration keeps the default set here, so RoleArn and the key pair default to empty
 * strings.
 */
namespace DRALAVAN.Lib.Aliyun.Sts.Configuration
{
    /// <summary>
    /// 对象储存sts 配置文件
    /// </summary>
    public class AliyunAcsStsOptions : IAliyunAcsStsOptions
    {
        public string REGIONID { get; set; } = "oss-cn-beijing";
        public string ENDPOINT { get; set; } = "sts.cn-beijing.aliyuncs.com";
        /// <summary>
        /// 角色的arn
        /// </summary>
        public string RoleArn { get; set; } = "";
        /// <summary>
        /// 角色的会话，如果这俩个角色之间授权，这个OSS.Demo.RWCopy
        /// </summary>
        public string RoleSessionName { get; set; } = "oss.rolsession";
        public string AccessKeySecret { get; set; } = "";
        public string AccessKeyId { get; set; } = "";
        /// <summary>
        /// 过期时间
        /// </summary>
        public long TokenExpireTime { get; set; } = 3600;
        /// <summary>
        /// 能够使用的桶
        /// </summary>
        public string[] Bucket { get; set; } = new string[0];
        /// <summary>
        /// 根目录
        /// </summary>
        public string Root { get; set; } = "";
    }
}
