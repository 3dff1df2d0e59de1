/*
 * Drives api/Categories over HTTP against one database shared by all tests of the class; because
 * xUnit fixes no order and rows accumulate, each test checks only ids it created itself.
 */
namespace SelteLio.Tests
{
    public class CategoriesTests : IClassFixture<ApiFactory>
    {
        private readonly HttpClient _client;

        public CategoriesTests(ApiFactory factory)
        {
            _client = factory.CreateClient();
        }

        /// <summary>
        /// Posts a category with CAT_No 1 and the given English text, requires 201 Created and
        /// returns the generated id read from the response body.
        /// </summary>
        private async Task<int> Post(string english)
        {
            var response = await _client.PostAsJsonAsync("api/Categories", new { CAT_No = 1, Eng_Des = english });
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            return (await ApiFactory.Body(response)).GetProperty("caT_ID").GetInt32();
        }

        [Fact]
        public async Task PostCategory_GivesANewId()
        {
            var first = await Post("First");
            var second = await Post("Second");

            Assert.True(first > 0);
            Assert.NotEqual(first, second);
        }

        [Fact]
        public async Task PutCategory_SavesTheFields()
        {
            var id = await Post("Old");

            // The body must repeat the route id; after 204, a fresh read must show the changed
            // fields.
            var put = await _client.PutAsJsonAsync($"api/Categories/{id}", new { CAT_ID = id, CAT_No = 9, Eng_Des = "New", TotalPoint = 4.5, CAT_Symbol = "N" });
            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            var category = await _client.GetFromJsonAsync<JsonElement>($"api/Categories/{id}");
            Assert.Equal("New", category.GetProperty("eng_Des").GetString());
            Assert.Equal(4.5, category.GetProperty("totalPoint").GetDouble());
            Assert.Equal("N", category.GetProperty("caT_Symbol").GetString());

            // A body id that differs from the route id gives 400.
            Assert.Equal(HttpStatusCode.BadRequest, (await _client.PutAsJsonAsync($"api/Categories/{id}", new { CAT_ID = id + 1 })).StatusCode);
            // 9999 is assumed to exceed every id these tests create, so the update finds no row
            // and gives 404.
            Assert.Equal(HttpStatusCode.NotFound, (await _client.PutAsJsonAsync("api/Categories/9999", new { CAT_ID = 9999 })).StatusCode);
        }

        [Fact]
        public async Task DeleteCategory_RemovesIt()
        {
            var id = await Post("Gone");

            Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"api/Categories/{id}")).StatusCode);
            // The second delete finds nothing left and must give 404, which shows the first one
            // really removed the row.
            Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/Categories/{id}")).StatusCode);
        }

        [Fact]
        public async Task GetCategory_ReadsOneById()
        {
            var id = await Post("Read");

            Assert.Equal("Read", (await _client.GetFromJsonAsync<JsonElement>($"api/Categories/{id}")).GetProperty("eng_Des").GetString());
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/Categories/9999")).StatusCode);
        }

        [Fact]
        public async Task GetCategories_ListsThemAll()
        {
            var id = await Post("Listed");

            var categories = await _client.GetFromJsonAsync<JsonElement>("api/Categories");
            // Contains rather than a count, since rows from the other tests in the class may
            // already be present.
            Assert.Contains(categories.EnumerateArray(), c => c.GetProperty("caT_ID").GetInt32() == id);
        }
    }
}
