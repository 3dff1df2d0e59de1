/*
 * Drives api/Users over HTTP and, for the stored password, reads the database directly through the
 * factory's services; every user is added with UsrNo "0", so duplicate numbers are accepted, and
 * each test uses its own user names.
 */
using Microsoft.Extensions.DependencyInjection;
using SelteLio.DBPROERP_default;

namespace SelteLio.Tests
{
    public class UsersTests : IClassFixture<ApiFactory>
    {
        private readonly ApiFactory _factory;
        private readonly HttpClient _client;

        public UsersTests(ApiFactory factory)
        {
            _factory = factory;
            _client = factory.CreateClient();
        }

        private async Task<int> AddUser(string name, string pass)
        {
            // Posts a user with the given name and password and returns the generated usr_ID from
            // the 201 body.
            var response = await _client.PostAsJsonAsync("api/Users", new { UsrNo = "0", UsrNamA = name, Pass = pass });
            Assert.Equal(HttpStatusCode.Created, response.StatusCode);
            return (await ApiFactory.Body(response)).GetProperty("usr_ID").GetInt32();
        }

        [Fact]
        public async Task AddUser_StoresThePasswordEncrypted()
        {
            var id = await AddUser("adder", "plain-pass");

            // A scope is needed because the context is a scoped service; reading the row this way
            // shows what was really stored, which the API hides.
            using var scope = _factory.Services.CreateScope();
            var stored = scope.ServiceProvider.GetRequiredService<DBPROERP_DbContext>().T_Users.Single(u => u.Usr_ID == id);
            Assert.Equal("adder", stored.UsrNamA);
            // The stored text only has to differ from the plain password, so the test leaves the
            // exact encoding open.
            Assert.NotEqual("plain-pass", stored.Pass);
        }

        [Fact]
        public async Task Login_AcceptsTheRightPasswordOnly()
        {
            await AddUser("login", "right");

            var ok = await _client.PostAsJsonAsync("api/Users/login", new { UsrNamA = "login", Pass = "right" });
            Assert.Equal(HttpStatusCode.OK, ok.StatusCode);
            var body = await ApiFactory.Body(ok);
            Assert.Equal("Login successful", body.GetProperty("message").GetString());
            // A successful login returns the user with the password in its plain form.
            Assert.Equal("right", body.GetProperty("user").GetProperty("pass").GetString());

            var wrong = await _client.PostAsJsonAsync("api/Users/login", new { UsrNamA = "login", Pass = "wrong" });
            Assert.Equal(HttpStatusCode.Unauthorized, wrong.StatusCode);
            // An empty password is rejected as a bad request (400), not as a wrong password (401).
            var empty = await _client.PostAsJsonAsync("api/Users/login", new { UsrNamA = "login", Pass = "" });
            Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
        }

        [Fact]
        public async Task GetUser_DoesNotShowThePassword()
        {
            var id = await AddUser("getter", "pw-get");

            var user = await _client.GetFromJsonAsync<JsonElement>($"api/Users/get_user/{id}");
            Assert.Equal("getter", user.GetProperty("usrNamA").GetString());
            // The password field is present but null, rather than missing from the JSON.
            Assert.Equal(JsonValueKind.Null, user.GetProperty("pass").ValueKind);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync("api/Users/get_user/9999")).StatusCode);
        }

        [Fact]
        public async Task GetAllUser_ListsEveryUserWithoutPasswords()
        {
            await AddUser("first", "pw-1");
            await AddUser("second", "pw-2");

            var users = await _client.GetFromJsonAsync<JsonElement>("api/Users/getAlluser");
            // ToDictionary throws on a repeated key, so the user names must stay unique across
            // this class's tests.
            var passes = users.EnumerateArray().ToDictionary(u => u.GetProperty("usrNamA").GetString(), u => u.GetProperty("pass").ValueKind);
            Assert.Equal(JsonValueKind.Null, passes["first"]);
            Assert.Equal(JsonValueKind.Null, passes["second"]);
        }

        [Fact]
        public async Task UpdateUser_SavesTheFieldsAndTheNewPassword()
        {
            var id = await AddUser("before", "old-pw");

            var put = await _client.PutAsJsonAsync($"api/Users/{id}", new { Usr_ID = id, UsrNo = "U-7", UsrNamA = "after", Pass = "new-pw", Brn = 3, MaxDiscountSals = 7.5 });
            Assert.Equal(HttpStatusCode.NoContent, put.StatusCode);
            // Logging in under the new name with the new password proves both were saved; its
            // response also shows the other updated fields, such as Brn 3 and MaxDiscountSals 7.5.
            var login = await _client.PostAsJsonAsync("api/Users/login", new { UsrNamA = "after", Pass = "new-pw" });
            var user = (await ApiFactory.Body(login)).GetProperty("user");
            Assert.Equal(3, user.GetProperty("brn").GetInt32());
            Assert.Equal(7.5, user.GetProperty("maxDiscountSals").GetDouble());

            // A body without Pass still gives 204 and keeps the earlier password, as the login
            // with "new-pw" under the new name "kept" shows.
            var noPass = await _client.PutAsJsonAsync($"api/Users/{id}", new { Usr_ID = id, UsrNamA = "kept" });
            Assert.Equal(HttpStatusCode.NoContent, noPass.StatusCode);
            Assert.Equal(HttpStatusCode.OK, (await _client.PostAsJsonAsync("api/Users/login", new { UsrNamA = "kept", Pass = "new-pw" })).StatusCode);

            var mismatch = await _client.PutAsJsonAsync($"api/Users/{id}", new { Usr_ID = id + 1, UsrNo = id.ToString(), Pass = "x" });
            Assert.Equal(HttpStatusCode.BadRequest, mismatch.StatusCode);
            // No user has id 9999, so the update gives 404.
            var missing = await _client.PutAsJsonAsync("api/Users/9999", new { Usr_ID = 9999, Pass = "x" });
            Assert.Equal(HttpStatusCode.NotFound, missing.StatusCode);
        }

        [Fact]
        public async Task DeleteUser_RemovesTheUser()
        {
            var id = await AddUser("gone", "pw");

            Assert.Equal(HttpStatusCode.NoContent, (await _client.DeleteAsync($"api/Users/DeleteUser/{id}")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await _client.GetAsync($"api/Users/get_user/{id}")).StatusCode);
            // Once the user is gone, both a read and a second delete give 404.
            Assert.Equal(HttpStatusCode.NotFound, (await _client.DeleteAsync($"api/Users/DeleteUser/{id}")).StatusCode);
        }
    }
}
