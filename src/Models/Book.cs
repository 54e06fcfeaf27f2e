/*
 * Entity stored through BookDbContext, with an integer key and a title.
 */
namespace TestEnvironment.Models {
    public class Book {
        public int Id { get; set; }

        public string Title { get; set; } = null!;
    }
}
