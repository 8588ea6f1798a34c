using System.Collections.Generic;
using System.Linq;

namespace DRALAVAN.Lib.Aliyun.Core
{
    /// <summary>
    /// 阿里云RAM权限策略，序列化后即为sts的Policy参数
    /// </summary>
    public class AliyunRAMPolicy
    {
        /// <summary>
        /// 策略版本
        /// </summary>
        public string Version { get; set; } = "1";
        /// <summary>
        /// 授权语句
        /// </summary>
        public List<AliyunRAMStatement> Statement { get; set; } = new List<AliyunRAMStatement>();
        /// <summary>
        /// 添加授权语句
        /// </summary>
        /// <param name="path">桶内路径，空字符串为整个桶</param>
        /// <param name="allow">允许或拒绝</param>
        /// <param name="buckets">授权的桶</param>
        public void AddStatement(string path, bool allow, params string[] buckets)
        {
            Statement.Add(new AliyunRAMStatement
            {
                Effect = allow ? "Allow" : "Deny",
                Resource = buckets.Select(bucket => $"acs:oss:*:*:{bucket}/{path}*").ToList()
            });
        }
    }
    /// <summary>
    /// 授权语句
    /// </summary>
    public class AliyunRAMStatement
    {
        /// <summary>
        /// 允许或拒绝
        /// </summary>
        public string Effect { get; set; } = "Allow";
        /// <summary>
        /// 操作
        /// </summary>
        public List<string> Action { get; set; } = new List<string> { "oss:*" };
        /// <summary>
        /// 资源
        /// </summary>
        public List<string> Resource { get; set; } = new List<string>();
    }
}
