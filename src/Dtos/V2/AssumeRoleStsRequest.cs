/*
 * Holds the request and response shapes for the V2 path. AssumeRolePolicy and
 * AssumeRoleStsResponse declare no members, and DurationSeconds defaults to 3600 seconds.
 */
using AlibabaCloud.SDK.Sts20150401.Models;

namespace DRALAVAN.Lib.Aliyun.Sts.Dtos.V2
{
    /// <summary>
    /// 生成sts
    /// </summary>
    public class AssumeRoleStsRequest
    {
        public AssumeRolePolicy? Policy { get; set; }
        public string? RoleArn { get; set; }
        public long DurationSeconds { get; set; } = 3600L;
    }
    /// <summary>
    /// 策略
    /// </summary>
    public class AssumeRolePolicy 
    { 
    }
    /// <summary>
    /// 生成sts返回值
    /// </summary>
    public class AssumeRoleStsResponse 
    {
    }
}
