namespace SelteLio.Tests
{
    /// <summary>
    /// All tests in this class share one factory and one database. Each test therefore uses its own
    /// number prefix (A1 to A6), which keeps keys apart and search results exact.
    /// </summary>
    public class AccDefTests : IClassFixture<ApiFactory>
    {
        private readonly HttpClient _client;

        public AccDefTests(ApiFactory factory)
        {
            _client = factory.CreateClient();
        }

        /// <summary>
        /// AccDef_ID is always 7 here. That works only because AccDef_No, not the ID, is the key.
        /// </summary>
        private async Task<HttpResponseMessage> Post(string number, int cat, string arabic = null, string english = null, string tax = null)
        {
            var response = await _client.PostAsJsonAsync("api/AccDef", new { AccDef_No = number, AccDef_ID = 7, AccCat = cat, Arb_Des = arabic, Eng_Des = english, TaxNo = tax });
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            return response;
        }

        private static string[] Numbers(JsonElement accounts)
        {
            // Results are sorted so that comparisons do not depend on the order the server returns
            // rows in.
            return accounts.EnumerateArray().Select(a => a.GetProperty("accDef_No").GetString()).OrderBy(n => n).ToArray();
        }

        [Fact]
        public async Task PostAccDef_CreatesTheAccount()
        {
            var response = await Post("A1-1", 4, english: "Created");

            Assert.EndsWith("/api/AccDef/GetAccDef/A1-1", response.Headers.Location.ToString());
            Assert.Equal("Created", (await ApiFactory.Body(response)).GetProperty("eng_Des").GetString());
        }

        [Fact]
        public async Task PutAccDef_SavesTheFields()
        {
            await Post("A2-1", 4, english: "Old");

            var put = await _client.PutAsJsonAsync("api/AccDef/A2-1", new { AccDef_No = "A2-1", AccCat = 3, Eng_Des = "New", Balance = 12.5, DateAppointment = "2026-03-01" });
            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            var account = await _client.GetFromJsonAsync<JsonElement>("api/AccDef/GetAccDef/A2-1");
            Assert.Equal("New", account.GetProperty("eng_Des").GetString());
            Assert.Equal(3, account.GetProperty("accCat").GetInt32());
            Assert.Equal(12.5, account.GetProperty("balance").GetDouble());

            // The number in the body differs from the one in the route, so the server rejects it
            // before looking anything up.
            Assert.Equal(HttpStatusCode.BadRequest, (await _client.PutAsJsonAsync("api/AccDef/A2-1", new { AccDef_No = "A2-2" })).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.PutAsJsonAsync("api/AccDef/A2-9", new { AccDef_No = "A2-9" })).StatusCode);
        }

        [Fact]
        public async Task DeleteAccDef_RemovesTheAccount()
        {
            await Post("A3-1", 4);

            Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync("api/AccDef/A3-1")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync("api/AccDef/A3-1")).StatusCode);
        }

        [Fact]
        public async Task GetAccDef_FindsTheAccountByItsNumber()
        {
            await Post("A4-1", 4, english: "Found");

            Assert.Equal("Found", (await _client.GetFromJsonAsync<JsonElement>("api/AccDef/GetAccDef/A4-1")).GetProperty("eng_Des").GetString());
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/AccDef/GetAccDef/A4-9")).StatusCode);
        }

        [Fact]
        public async Task Search_FindsByNameNumberAndTaxNumber()
        {
            await Post("A5-1", 4, arabic: "حساب الرياض", english: "Riyadh branch", tax: "A5-TAX");
            await Post("A5-2", 4, arabic: "حساب جدة", english: "Jeddah branch");

            // The name search matches English and Arabic text alike, and one search term matches
            // only one of the two accounts.
            Assert.Equal(new[] { "A5-1" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/name/Riyadh")));
            Assert.Equal(new[] { "A5-2" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/name/جدة")));
            Assert.Equal(new[] { "A5-1" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/tax/A5-TAX")));
            Assert.Equal("A5-2", (await _client.GetFromJsonAsync<JsonElement>("api/AccDef/search/number/A5-2")).GetProperty("accDef_No").GetString());
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/AccDef/search/number/A5-9")).StatusCode);
        }

        [Fact]
        public async Task Lists_HoldCustomersSuppliersAndBoxes()
        {
            await Post("A6-box", 2);
            await Post("A6-customer", 4);
            await Post("A6-supplier", 5);

            // Contains rather than Equal: the other tests in this class also create AccCat 4
            // accounts that show up here.
            Assert.Contains("A6-customer", Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/costomer")));
            // Exact match holds because only this test uses AccCat 2 and 5.
            Assert.Equal(new[] { "A6-supplier" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/Supplayr")));
            Assert.Equal(new[] { "A6-box" }, Numbers(await _client.GetFromJsonAsync<JsonElement>("api/AccDef/Box")));
        }
    }
}
