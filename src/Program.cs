/*
 * Registers controllers and two SQLite contexts with separate connection strings, creates missing
 * schemas at startup, then serves the controllers.
 */
using Microsoft.EntityFrameworkCore;
using SelteLio.DBPROERP_default;
using SelteLio.MINEMEX_default_1.Models;

var builder = WebApplication.CreateBuilder(args);

builder.Services.AddControllers();
builder.Services.AddDbContext<DBPROERP_DbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("DBPROERP")));
builder.Services.AddDbContext<MINEMEX_default_DbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("MINEMEX_default")));

var app = builder.Build();

using (var scope = app.Services.CreateScope())
{
    // EnsureCreated builds tables only for a database that has none; it never alters an existing
    // schema.
    scope.ServiceProvider.GetRequiredService<DBPROERP_DbContext>().Database.EnsureCreated();
    scope.ServiceProvider.GetRequiredService<MINEMEX_default_DbContext>().Database.EnsureCreated();
}

app.MapControllers();

app.Run();
