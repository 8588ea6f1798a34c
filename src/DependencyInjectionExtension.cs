/*
 * Registers AliyunStsService as a scoped IAliyunStsService, and binds AliyunAcsStsOptions from the
 * configuration that is passed in.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using DRALAVAN.Lib.Aliyun.Sts;
using DRALAVAN.Lib.Aliyun.Sts.Configuration;

namespace DRALAVAN.Lib.Aliyun.Sts
{
    /// <summary>
    /// 依赖注入扩展类
    /// </summary>
    public static class DependencyInjectionExtension
    {
        /// <summary>
        /// 依赖注入
        /// </summary>
        /// <param name="services"></param>
        /// <param name="configuration"></param>
        public static IServiceCollection AddAliyunStsService(this IServiceCollection services, IConfiguration configuration)
        {
            services.AddOptions();
            // The object passed in is bound directly, so the option keys must sit at its top
            // level. Passing a section (GetSection) scopes the binding.
            services.Configure<AliyunAcsStsOptions>(configuration);
            services.AddScoped<IAliyunStsService, AliyunStsService>();
            return services;
        }
    }
}
