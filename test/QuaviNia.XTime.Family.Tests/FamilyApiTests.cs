using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Mvc.Testing;
using Xunit;
using static System.Net.Http.HttpMethod;

namespace QuaviNia.XTime.Family.Tests;

public class FamilyApiTests
{
    private readonly HttpClient _client = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
        builder.UseSetting("ConnectionStrings:Default", $"Data Source={Path.GetTempPath()}{Guid.NewGuid()}.db")).CreateClient();

    private async Task<(int Status, JsonNode? Json)> Send(HttpMethod method, string url, Guid? user = null, object? body = null)
    {
        var request = new HttpRequestMessage(method, "api/app/" + url) { Content = body == null ? null : JsonContent.Create(body) };
        if (user != null) request.Headers.Authorization = new("Bearer", $"{user}");
        var response = await _client.SendAsync(request);
        return ((int)response.StatusCode, JsonNode.Parse(await response.Content.ReadAsStringAsync() is var text and not "" ? text : "null"));
    }

    [Fact]
    public async Task Sample_get_and_get_authorized()
    {
        Assert.Equal(42, (int)(await Send(Get, "sample/get")).Json!["value"]!);
        Assert.Equal(401, (await Send(Get, "sample/get-authorized")).Status);
        Assert.Equal(42, (int)(await Send(Get, "sample/get-authorized", Guid.NewGuid())).Json!["value"]!);
    }
}
