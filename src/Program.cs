using Microsoft.EntityFrameworkCore;
using TestEnvironment.Models;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddControllers();
// SQLite stands in for SQL Server, which the code was written for and which no machine here can run.
builder.Services.AddDbContext<BookDbContext>(options => options.UseSqlite(builder.Configuration.GetConnectionString("BookDb")));

var app = builder.Build();
using (var scope = app.Services.CreateScope()) {
    scope.ServiceProvider.GetRequiredService<BookDbContext>().Database.EnsureCreated();
}
app.MapControllers();
app.Run();
