using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace DRALAVAN.Lib.Aliyun.Sts.Tests
{
    /// <summary>
    /// 在本机空闲端口启动sts替身，并用ALIYUN_STS_URL指向它
    /// </summary>
    public sealed class StsServerFixture : IAsyncLifetime
    {
        private readonly WebApplication _server = StsServer.Create("--urls", "http://127.0.0.1:0");

        public async Task InitializeAsync()
        {
            await _server.StartAsync();
            Environment.SetEnvironmentVariable("ALIYUN_STS_URL", _server.Urls.First());
        }

        public async Task DisposeAsync()
        {
            await _server.DisposeAsync();
        }
    }

    public class AliyunStsServiceTests : IClassFixture<StsServerFixture>
    {
        private const string RoleArn = "acs:ram::1234567890:role/uploader";

        private static IAliyunStsService CreateService(string accessKeyId)
        {
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string?>
            {
                ["AccessKeyId"] = accessKeyId,
                ["AccessKeySecret"] = "secret",
                ["RoleArn"] = RoleArn,
                ["REGIONID"] = "cn-beijing",
                ["TokenExpireTime"] = "3600"
            }).Build();
            return new ServiceCollection().AddLogging().AddAliyunStsService(configuration)
                .BuildServiceProvider().CreateScope().ServiceProvider.GetRequiredService<IAliyunStsService>();
        }

        private static void AssertExpiresIn(long seconds, string? expiration)
        {
            var left = DateTime.Parse(expiration!, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal) - DateTime.UtcNow;
            Assert.InRange(left.TotalSeconds, seconds - 60, seconds + 1);
        }

        [Fact]
        public async Task V2TokenComesFromSts()
        {
            var response = await CreateService("ak").GetAliyunStsToken("ak", "sk", RoleArn, "cn-beijing", 1800, "web-session");

            Assert.StartsWith("STS.", response.Body.Credentials.AccessKeyId);
            Assert.False(string.IsNullOrEmpty(response.Body.Credentials.AccessKeySecret));
            Assert.False(string.IsNullOrEmpty(response.Body.Credentials.SecurityToken));
            AssertExpiresIn(1800, response.Body.Credentials.Expiration);
            Assert.Equal("acs:ram::1234567890:assumed-role/uploader/web-session", response.Body.AssumedRoleUser.Arn);
        }

        [Fact]
        public async Task V2RefusalsReachTheCaller()
        {
            var service = CreateService("ak");

            await Assert.ThrowsAsync<ArgumentException>(() => service.GetAliyunStsToken("ak", "sk", RoleArn, ""));
            var error = await Assert.ThrowsAsync<Tea.TeaException>(() => service.GetAliyunStsToken("", "sk", RoleArn));
            Assert.Contains("404", error.Message);
            Assert.Equal("InvalidAccessKeyId.NotFound", error.Data["code"]);
        }

        [Fact]
        public void V1TokenHonoursExpiresInAndBuckets()
        {
            var token = CreateService("ak").GetAliyunStsToken(900, "bucket-a", "bucket-b");

            Assert.Equal(200, token.Status);
            Assert.StartsWith("STS.", token.AccessKeyId);
            Assert.False(string.IsNullOrEmpty(token.Security));
            AssertExpiresIn(900, token.Expiration);
            Assert.Equal(new[] { "acs:oss:*:*:bucket-a/*", "acs:oss:*:*:bucket-b/*" }, token.Policy!.Statement.Single().Resource);
        }

        [Fact]
        public void V1RefusalBecomesStatusAndMessage()
        {
            var token = CreateService("").GetAliyunStsToken(900, "bucket-a");

            Assert.Equal(400, token.Status);
            Assert.Equal("Specified access key is not found.", token.Message);
            Assert.Null(token.AccessKeyId);
        }
    }
}
