using System.Text.Json;
using DRALAVAN.Lib.Aliyun.Core;

namespace DRALAVAN.Lib.Aliyun.Sts.Dtos
{
    /// <summary>
    /// OSS STS dto
    /// </summary>
    public class AliyunStsDto
    {
        /// <summary>
        /// These credentials are temporary ones returned by STS, not the long-lived keys from
        /// configuration.
        /// </summary>
        public string? AccessKeyId { get; set; }
        public string? AccessKeySecret { get; set; }
        /// <summary>
        /// 接收返回材料的token
        /// </summary>
        public string? Security { get; set; }
        /// <summary>
        /// 过期时间
        /// </summary>
        public string? Expiration { get; set; }
        /// <summary>
        /// 描述
        /// </summary>
        public string Message { get; set; } = "";
        /// <summary>
        /// 权限
        /// </summary>
        public AliyunRAMPolicy? Policy { get; set; }
        /// <summary>
        /// 状态码
        /// </summary>
        public int Status { get; set; }
    }
}
