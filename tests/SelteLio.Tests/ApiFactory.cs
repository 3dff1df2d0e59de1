/*
 * Each factory gets its own new folder under the temp path, so test classes sharing one through
 * IClassFixture write only to their own database files, which Program then creates with
 * EnsureCreated.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace SelteLio.Tests
{
    // Starts the real Program with both databases in fresh temporary SQLite files.
    public class ApiFactory : WebApplicationFactory<Program>
    {
        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            var dir = Path.Combine(Path.GetTempPath(), "SelteLio.Tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            builder.UseSetting("ConnectionStrings:DBPROERP", $"Data Source={Path.Combine(dir, "DBPROERP.db")}");
            builder.UseSetting("ConnectionStrings:MINEMEX_default", $"Data Source={Path.Combine(dir, "MINEMEX_default.db")}");
        }

        /// <summary>
        /// Returns the parsed JSON body; ASP.NET Core camel-cases the names, so CAT_ID is read as
        /// "caT_ID".
        /// </summary>
        public static async Task<JsonElement> Body(HttpResponseMessage response)
        {
            return await response.Content.ReadFromJsonAsync<JsonElement>();
        }
    }
}
