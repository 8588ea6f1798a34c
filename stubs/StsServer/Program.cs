// A plain stand-in for Alibaba Cloud STS, which can't be reached here: it answers AssumeRole form
// POSTs on / with made-up temporary credentials. It signs nothing and checks no key.
using System.Globalization;
using System.Security.Cryptography;
using System.Text.Json;

StsServer.Create(args).Run();

public static class StsServer
{
    private static readonly JsonSerializerOptions _plain = new JsonSerializerOptions();

    /// <summary>
    /// Builds the server; start it with Run or StartAsync.
    /// </summary>
    public static WebApplication Create(params string[] args)
    {
        var app = WebApplication.CreateBuilder(args).Build();
        app.MapPost("/", async (HttpRequest request) => AssumeRole(await request.ReadFormAsync()));
        return app;
    }

    private static IResult AssumeRole(IFormCollection form)
    {
        string roleArn = form["RoleArn"].ToString(), policy = form["Policy"].ToString();
        if (string.IsNullOrEmpty(form["AccessKeyId"]))
        {
            return Refuse(404, "InvalidAccessKeyId.NotFound", "Specified access key is not found.");
        }
        if (!roleArn.StartsWith("acs:ram::"))
        {
            return Refuse(400, "InvalidParameter.RoleArn", "The parameter RoleArn is wrongly formed.");
        }
        if (!long.TryParse(form["DurationSeconds"], out var duration) || duration < 900 || duration > 43200)
        {
            return Refuse(400, "InvalidParameter.DurationSeconds", "The DurationSeconds must be in range of 900-43200.");
        }
        try
        {
            if (policy != "")
            {
                JsonDocument.Parse(policy).Dispose();
            }
        }
        catch (JsonException)
        {
            return Refuse(400, "InvalidParameter.PolicyGrammar", "The parameter Policy has not passed grammar check.");
        }
        return Results.Json(new
        {
            RequestId = Guid.NewGuid().ToString(),
            AssumedRoleUser = new { Arn = roleArn.Replace(":role/", ":assumed-role/") + "/" + form["RoleSessionName"] },
            Credentials = new
            {
                AccessKeyId = "STS." + RandomNumberGenerator.GetHexString(24),
                AccessKeySecret = RandomNumberGenerator.GetHexString(40),
                Expiration = DateTime.UtcNow.AddSeconds(duration).ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture),
                SecurityToken = Convert.ToBase64String(RandomNumberGenerator.GetBytes(96))
            }
        }, _plain);
    }

    private static IResult Refuse(int status, string code, string message)
    {
        return Results.Json(new { RequestId = Guid.NewGuid().ToString(), Code = code, Message = message }, _plain, statusCode: status);
    }
}
