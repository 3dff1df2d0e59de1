/*
 * Integration tests drive the account-definition API over HTTP, posting accounts and then reading,
 * updating, searching, listing or deleting them. xUnit's class fixture gives every test in this
 * class the same ApiFactory, so accounts created by one test stay visible to the others. Each test
 * therefore uses its own account numbers (1100, 1200, and so on) to avoid collisions. Requests
 * send PascalCase field names, while responses are read with camelCase names such as accDef_No.
 */
namespace SelteLio.Tests
{
    public class AccDefTests : IClassFixture<ApiFactory>
    {
        private readonly HttpClient _client;

        public AccDefTests(ApiFactory factory)
        {
            _client = factory.CreateClient();
        }

        /// <summary>
        /// Creates an account with a fixed AccDef_ID of 7 and fails the calling test unless the API
        /// answers 201 Created, so callers can rely on the account existing afterwards.
        /// </summary>
        private async Task<HttpResponseMessage> Post(string number, int cat, string arabic = null, string english = null, string tax = null)
        {
            var response = await _client.PostAsJsonAsync("api/AccDef", new { AccDef_No = number, AccDef_ID = 7, AccCat = cat, Arb_Des = arabic, Eng_Des = english, TaxNo = tax });
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            return response;
        }

        /// <summary>
        /// Returns the accDef_No of every element in a JSON array, sorted so the assertions don't
        /// depend on the order the API returns them.
        /// </summary>
        private static string[] Numbers(JsonElement accounts)
        {
            return accounts.EnumerateArray().Select(a => a.GetProperty("accDef_No").GetString()).OrderBy(n => n).ToArray();
        }

        [Fact]
        public async Task PostAccDef_CreatesTheAccount()
        {
            var response = await Post("1100", 4, english: "Created");

            // The Location header must point at the GetAccDef route for the newly created number.
            Assert.EndsWith("/api/AccDef/GetAccDef/1100", response.Headers.Location.ToString());
            Assert.Equal("Created", (await ApiFactory.Body(response)).GetProperty("eng_Des").GetString());
        }

        [Fact]
        public async Task PutAccDef_SavesTheFields()
        {
            await Post("1200", 4, english: "Old");

            // AccCat and Balance change along with the description, and the GET that follows
            // checks that each new value was stored.
            var put = await _client.PutAsJsonAsync("api/AccDef/1200", new { AccDef_No = "1200", AccCat = 3, Eng_Des = "New", Balance = 12.5, DateAppointment = "2026-03-01" });
            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            var account = await _client.GetFromJsonAsync<JsonElement>("api/AccDef/GetAccDef/1200");
            Assert.Equal("New", account.GetProperty("eng_Des").GetString());
            Assert.Equal(3, account.GetProperty("accCat").GetInt32());
            Assert.Equal(12.5, account.GetProperty("balance").GetDouble());

            // A body number that differs from the route number is rejected with 400, and an
            // unknown number on the next line yields 404.
            Assert.Equal(HttpStatusCode.BadRequest, (await _client.PutAsJsonAsync("api/AccDef/1200", new { AccDef_No = "1201" })).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.PutAsJsonAsync("api/AccDef/1299", new { AccDef_No = "1299" })).StatusCode);
        }

        [Fact]
        public async Task DeleteAccDef_RemovesTheAccount()
        {
            await Post("1300", 4);

            Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync("api/AccDef/1300")).StatusCode);
            // A second delete of the same number returning 404 confirms that the first delete
            // removed the account.
            Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync("api/AccDef/1300")).StatusCode);
        }

        [Fact]
        public async Task GetAccDef_FindsTheAccountByItsNumber()
        {
            await Post("1400", 4, english: "Found");

            Assert.Equal("Found", (await _client.GetFromJsonAsync<JsonElement>("api/AccDef/GetAccDef/1400")).GetProperty("eng_Des").GetString());
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/AccDef/GetAccDef/1499")).StatusCode);
        }

        [Fact]
        public async Task Search_FindsByNameNumberAndTaxNumber()
        {
            await Post("1500", 4, arabic: "حساب الرياض", english: "Riyadh branch", tax: "300500");
            await Post("1501", 4, arabic: "حساب جدة", english: "Jeddah branch");

            // Name search matches the English description here and the Arabic one on the next
            // line. Number search returns a single object rather than an array, and an unknown
            // number gives 404.
            Assert.Equal(new[] { "1500" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/name/Riyadh")));
            Assert.Equal(new[] { "1501" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/name/جدة")));
            Assert.Equal(new[] { "1500" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/tax/300500")));
            Assert.Equal("1501", (await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/number/1501")).GetProperty("accDef_No").GetString());
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/AccDef/search/number/1599")).StatusCode);
        }

        [Fact]
        public async Task Lists_HoldCustomersSuppliersAndBoxes()
        {
            await Post("box", 2);
            await Post("customer", 4);
            await Post("supplier", 5);

            // This uses Contains rather than Equal because other tests in the shared fixture also
            // create category 4 accounts. Categories 5 and 2 are posted only here, so those two
            // lists must hold exactly one entry each.
            Assert.Contains("customer", Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/costomer")));
            Assert.Equal(new[] { "supplier" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/Supplayr")));
            Assert.Equal(new[] { "box" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/Box")));
        }
    }
}
