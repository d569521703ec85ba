/*
 * Shared test host. It starts the API in memory through WebApplicationFactory, pointing the
 * connection string at a new SQLite file in the temp folder and at the scripts under
 * 001_WelmetroData/Database. Since that file does not yet exist, its first Open runs Schema.sql.
 * Get and Post call routes as JSON, and Sql runs raw SQL on the same file so tests can change or
 * read rows directly. All classes in the Api collection share one instance, and with it one
 * database.
 */
using System.Net.Http.Json;
using Microsoft.Data.Sqlite;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace Welmetro.Tests;

public class Api : WebApplicationFactory<Program>
{
    public static readonly string Root = FindRoot();
    public string Database { get; } = Path.Combine(Path.GetTempPath(), $"welmetro-{Guid.NewGuid():N}.db");

    private static string FindRoot()
    {
        var directory = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(directory, "Welmetro.slnx")))
            directory = Path.GetDirectoryName(directory);
        return directory;
    }

    protected override void ConfigureWebHost(IWebHostBuilder builder) =>
        builder.UseSetting("ConnectionStrings:DefaultConnection",
            $"Data Source={Database};Procedures={Path.Combine(Root, "001_WelmetroData", "Database")}");

    public async Task<T> Get<T>(string url) => await CreateClient().GetFromJsonAsync<T>(url);

    public async Task<T> Post<T>(string url, object body)
    {
        var response = await CreateClient().PostAsJsonAsync(url, body);
        response.EnsureSuccessStatusCode();
        // An empty reply body gives default(T) instead of a JSON parse error.
        return response.Content.Headers.ContentLength == 0 ? default : await response.Content.ReadFromJsonAsync<T>();
    }

    public Task Post(string url, object body) => Post<object>(url, body);

    public object Sql(string text, params object[] values)
    {
        using var db = new SqliteConnection($"Data Source={Database}");
        db.Open();
        var command = db.CreateCommand();
        command.CommandText = text;
        for (var i = 0; i < values.Length; i++)
            command.Parameters.AddWithValue($"@p{i}", values[i]);
        return command.ExecuteScalar();
    }
}

[CollectionDefinition("Api")]
public class ApiCollection : ICollectionFixture<Api> { }
