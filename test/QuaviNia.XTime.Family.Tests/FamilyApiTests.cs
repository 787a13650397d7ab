/*
 * Runs the whole app over HTTP in memory and checks routes, sign-in status codes and the baby
 * services end to end. Send prefixes api/app/ to each url. It passes a Guid as the bearer token to
 * act as that user, and returns the status with the parsed JSON.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;
using static System.Net.Http.HttpMethod;

namespace QuaviNia.XTime.Family.Tests;

public class FamilyApiTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own new database file in
    /// the temp folder. The setting replaces the Default connection string that Program reads.
    /// </summary>
    private readonly HttpClient _client = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={Path.GetTempPath()}{Guid.NewGuid()}.db")).CreateClient();

    private async Task<(int Status, JsonNode? Json)> Send(HttpMethod method, string url, Guid? user = null, object? body = null)
    {
        var request = new HttpRequestMessage(method, "api/app/" + url) { Content = body == null ? null : JsonContent.Create(body) };
        if (user != null) request.Headers.Authorization = new("Bearer", $"{user}");
        var response = await _client.SendAsync(request);
        // An empty body is parsed as the text null, so Json is null for responses without content
        // instead of the parse throwing.
        return ((int)response.StatusCode, JsonNode.Parse(await response.Content.ReadAsStringAsync() is var text and not "" ? text : "null"));
    }

    [Fact]
    public async Task Sample_get_and_get_authorized()
    {
        Assert.Equal(42, (int)(await Send(Get, "sample/get")).Json!["value"]!);
        Assert.Equal(401, (await Send(Get, "sample/get-authorized")).Status);
        Assert.Equal(42, (int)(await Send(Get, "sample/get-authorized", Guid.NewGuid())).Json!["value"]!);
    }

    [Fact]
    public async Task Babys_insert_page_get_and_admin()
    {
        var user = Guid.NewGuid();
        var id = (await Send(Post, "babys/insert", user, new { name = "Ann", sex = 1 })).Json!["id"];
        await Send(Post, "babys/insert", user, new { name = "Bob", sex = 2 });
        await Send(Post, "babys/insert", Guid.NewGuid(), new { name = "Ann", sex = 1 });
        var page = (await Send(Get, "babys/get-page?sex=1&keyword=An", user)).Json!;
        // Only one of the two Anns with sex 1 belongs to this user. The expected total of 1
        // therefore means the page counts only the caller's babys.
        Assert.Equal($"1 {id}", $"{page["totalCount"]} {page["items"]![0]!["id"]}");
        Assert.Equal($"{user}", $"{(await Send(Get, $"babys/get?id={id}", user)).Json!["users"]![0]!["userId"]}");
        // A different signed-in user reading this baby gets 403, the status the filter gives
        // business exceptions.
        Assert.Equal(403, (await Send(Get, $"babys/get?id={id}", Guid.NewGuid())).Status);
        Assert.Equal(401, (await Send(Get, "babys-admin/get-page")).Status);
        Assert.Equal(3, (int)(await Send(Get, "babys-admin/get-page", user)).Json!["totalCount"]!);
        // A random id matches no baby, and the expected answer is 403 rather than 404.
        Assert.Equal(403, (await Send(Get, $"babys-admin/get?id={Guid.NewGuid()}", user)).Status);
    }

    [Fact]
    public async Task BabyUsers_crud_needs_a_signed_in_user()
    {
        var user = Guid.NewGuid();
        var link = new { userId = user, babyId = Guid.NewGuid(), type = 1 };
        var key = $"?userId={user}&babyId={link.babyId}";
        Assert.Equal(401, (await Send(Post, "baby-users/create", null, link)).Status);
        await Send(Post, "baby-users/create", user, link);
        await Send(Put, "baby-users/update" + key, user, new { type = 2 });
        Assert.Equal(2, (int)(await Send(Get, "baby-users/get" + key, user)).Json!["type"]!);
        await Send(Delete, "baby-users/delete" + key, user);
        Assert.Equal(0, (int)(await Send(Get, "baby-users/get-list", user)).Json!["totalCount"]!);
    }
}
