/*
 * Builds and runs the web host. Storage is SQLite from the Default connection string, and modules
 * register their services from the startup module. Controllers are routed by the service
 * convention, and sign-in uses the bearer handler. The schema is created before any request is
 * served.
 */
using Microsoft.AspNetCore.Authentication;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Family;
using Volo.Abp;
using Volo.Abp.Modularity;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddDbContext<FamilyDbContext>(options =>
    options.UseSqlite(builder.Configuration.GetConnectionString("Default")));
builder.Services.AddApplication<FamilyApplicationModule>();
builder.Services.AddControllers(options => options.Conventions.Add(new AbpServiceConvention()));
builder.Services.AddAuthentication("Bearer")
    .AddScheme<AuthenticationSchemeOptions, BearerUserAuthenticationHandler>("Bearer", null);

var app = builder.Build();
// The context is scoped, so a scope is opened to resolve it. EnsureCreated builds the schema only
// when the database does not exist yet; it does not change an existing one.
using (var scope = app.Services.CreateScope())
    scope.ServiceProvider.GetRequiredService<FamilyDbContext>().Database.EnsureCreated();
app.MapControllers();
app.Run();
