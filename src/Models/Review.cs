/*
 * Review entity with an integer key, its book's id as a plain integer, and text.
 */
namespace TestEnvironment.Models {
    public class Review {
        public int Id { get; set; }

        public int BookId { get; set; }

        public string Text { get; set; } = null!;
    }
}
