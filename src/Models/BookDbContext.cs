/*
 * Entity Framework context holding Book and Review sets, configured entirely by the options passed
 * to its constructor.
 */
using Microsoft.EntityFrameworkCore;

namespace TestEnvironment.Models {
    public class BookDbContext : DbContext {
        public BookDbContext(DbContextOptions<BookDbContext> options) : base(options) {
        }

        public DbSet<Book> Book => Set<Book>();

        public DbSet<Review> Review => Set<Review>();
    }
}
