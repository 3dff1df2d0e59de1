/*
 * Drives api/GDHead over HTTP; each test creates its own head with two lines and then reads it
 * back through GetGD or GetGDAll, the lines being matched to heads by their gdID.
 */
namespace SelteLio.Tests
{
    public class GDHeadTests : IClassFixture<ApiFactory>
    {
        private readonly HttpClient _client;

        public GDHeadTests(ApiFactory factory)
        {
            _client = factory.CreateClient();
        }

        private async Task<int> PostEntry()
        {
            // The head and both lines are empty objects, so every key comes from the database; the
            // 201 body is the saved head with its gdhead_Id.
            var response = await _client.PostAsJsonAsync("api/GDHead", new { P_GDHeads = new { }, P_GDDetails = new[] { new { }, new { } } });
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            return (await ApiFactory.Body(response)).GetProperty("gdhead_Id").GetInt32();
        }

        private async Task<int[]> LinesOf(int id)
        {
            var entry = await _client.GetFromJsonAsync<JsonElement>($"api/GDHead/GetGD/{id}");
            // Returns each line's gdID, so a result full of the head's id shows the lines were
            // linked to it.
            return entry.GetProperty("gdDetails").EnumerateArray().Select(d => d.GetProperty("gdID").GetInt32()).ToArray();
        }

        [Fact]
        public async Task PostGDHead_SavesTheHeadWithItsLines()
        {
            var id = await PostEntry();

            // Two lines were sent, so head 5, for example, must give [5, 5].
            Assert.Equal(new[] { id, id }, await LinesOf(id));

            // Leaving out P_GDDetails is refused with 400 and a plain-text message rather than
            // JSON.
            var noLines = await _client.PostAsJsonAsync("api/GDHead", new { P_GDHeads = new { } });
            Assert.Equal(HttpStatusCode.BadRequest, noLines.StatusCode);
            Assert.Equal("Invalid invoice data.", await noLines.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task GetGDAll_ListsEntriesWithTheirLines()
        {
            var id = await PostEntry();

            var entries = await _client.GetFromJsonAsync<JsonElement>("api/GDHead/GetGDAll");
            var entry = entries.EnumerateArray().Single(e => e.GetProperty("gdhead_Id").GetInt32() == id);
            Assert.Equal(2, entry.GetProperty("gdDetails").GetArrayLength());
        }

        [Fact]
        public async Task GetGD_FindsOneEntry()
        {
            var id = await PostEntry();

            Assert.Equal(2, (await LinesOf(id)).Length);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/GDHead/GetGD/9999")).StatusCode);
        }

        [Fact]
        public async Task PutGD_AddsNewLinesToTheEntry()
        {
            var id = await PostEntry();
            var entry = await _client.GetFromJsonAsync<JsonElement>($"api/GDHead/GetGD/{id}");
            var kept = entry.GetProperty("gdDetails")[0].GetProperty("gdDet_Id").GetInt32();

            // Sends back only the first saved line plus a new one with GdDet_Id 0 and GdID 0; the
            // result has three lines, all carrying the head's id, so the new line is attached to
            // the head and the line left out of the body is not removed.
            var put = await _client.PutAsJsonAsync($"api/GDHead/PutGD/{id}", new { Gdhead_Id = id, GDDetails = new[] { new { GdDet_Id = kept, GdID = id }, new { GdDet_Id = 0, GdID = 0 } } });
            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            Assert.Equal(new[] { id, id, id }, await LinesOf(id));

            // A body id differing from the route id gives 400.
            var mismatch = await _client.PutAsJsonAsync($"api/GDHead/PutGD/{id}", new { Gdhead_Id = id + 1 });
            Assert.Equal(HttpStatusCode.BadRequest, mismatch.StatusCode);
        }

        [Fact]
        public async Task DeleteGDHead_RemovesTheEntryAndItsLines()
        {
            var id = await PostEntry();

            Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"api/GDHead/{id}")).StatusCode);
            var entries = await _client.GetFromJsonAsync<JsonElement>("api/GDHead/GetGDAll");
            // No line anywhere may still carry the deleted head's id, so lines go with their head.
            Assert.DoesNotContain(entries.EnumerateArray().SelectMany(e => e.GetProperty("gdDetails").EnumerateArray()), d => d.GetProperty("gdID").GetInt32() == id);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/GDHead/{id}")).StatusCode);
        }
    }
}
