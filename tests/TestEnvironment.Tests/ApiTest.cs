/*
 * Each test gets its own running copy of the program with a fresh database, and the copy is torn
 * down once the test ends.
 */
using System.Net.Http.Json;
using Microsoft.AspNetCore.Mvc.Testing;

namespace TestEnvironment.Tests {
    /// <summary>
    /// Starts the real program for each test, over HTTP, on a new SQLite file in a temporary folder.
    /// </summary>
    public abstract class ApiTest : IDisposable {
        private readonly string _folder = Directory.CreateTempSubdirectory().FullName;
        private readonly WebApplicationFactory<Program> _factory;
        protected readonly HttpClient Client;

        protected ApiTest() {
            // Overrides the BookDb connection string, so that Program's EnsureCreated builds
            // books.db inside this test's folder.
            _factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder => builder.UseSetting("ConnectionStrings:BookDb", $"Data Source={Path.Combine(_folder, "books.db")}"));
            Client = _factory.CreateClient();
        }

        protected async Task PostOk(string url, object body) {
            var response = await Client.PostAsJsonAsync(url, body);
            // Throws on any non-success status, which fails the calling test.
            response.EnsureSuccessStatusCode();
        }

        public void Dispose() {
            Client.Dispose();
            _factory.Dispose();
            // Runs after the factory is disposed, so the program has stopped before its database
            // folder is deleted with everything inside it.
            Directory.Delete(_folder, true);
        }
    }
}
