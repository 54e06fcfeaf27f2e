/*
 * Integration tests for the book endpoints under api/Book, using the HTTP client and the PostOk
 * helper inherited from ApiTest. Each test first creates books, then reads them back as JSON
 * through Titles or typed Book requests, so every assertion covers both the write and the read
 * path. Several tests request id 1 right after one post, so they depend on the first book of a
 * test getting that id.
 */
using System.Net;
using System.Net.Http.Json;
using TestEnvironment.Models;

namespace TestEnvironment.Tests {
    public class BookTests : ApiTest {
        /// <summary>
        /// Returns only the titles, in the order the server sent them; the null-forgiving operator
        /// assumes the JSON body is not null.
        /// </summary>
        private async Task<string[]> Titles(string url) {
            var books = await Client.GetFromJsonAsync<Book[]>(url);
            return books!.Select(book => book.Title).ToArray();
        }

        [Fact]
        public async Task ListsAllBooks() {
            await PostOk("api/Book", new { title = "Avots" });
            await PostOk("api/Book", new { title = "Bite" });

            // Sorted here because this test does not check the order the list endpoint returns.
            Assert.Equal(new[] { "Avots", "Bite" }, (await Titles("api/Book")).Order());
        }

        [Fact]
        public async Task GetsBookByIdAndAnswers204ForUnknownId() {
            await PostOk("api/Book", new { title = "Avots" });

            var book = await Client.GetFromJsonAsync<Book>("api/Book/1");
            Assert.Equal("Avots", book!.Title);
            var unknown = await Client.GetAsync("api/Book/99");
            Assert.Equal(HttpStatusCode.NoContent, unknown.StatusCode);
            // Besides the 204, the body must be empty, so not even a JSON null is sent.
            Assert.Empty(await unknown.Content.ReadAsStringAsync());
        }

        [Fact]
        public async Task CreatesBookAndRefusesBodyWithoutTitle() {
            var created = await Client.PostAsJsonAsync("api/Book", new { title = "Avots" });
            var untitled = await Client.PostAsJsonAsync("api/Book", new { });

            Assert.Equal(HttpStatusCode.OK, created.StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, untitled.StatusCode);
            Assert.Equal(new[] { "Avots" }, await Titles("api/Book"));
        }

        [Fact]
        public async Task UpdatesBookChosenByIdInBody() {
            await PostOk("api/Book", new { title = "Avots" });

            // The book to change is named by the id in the body, because the URL carries no id.
            var response = await Client.PutAsJsonAsync("api/Book", new { id = 1, title = "Bite" });

            response.EnsureSuccessStatusCode();
            Assert.Equal("Bite", (await Client.GetFromJsonAsync<Book>("api/Book/1"))!.Title);
        }

        [Fact]
        public async Task DeletesBookAndAnswers404ForUnknownId() {
            await PostOk("api/Book", new { title = "Avots" });

            var response = await Client.DeleteAsync("api/Book/1");

            response.EnsureSuccessStatusCode();
            Assert.Empty(await Titles("api/Book"));
            Assert.Equal(HttpStatusCode.NotFound, (await Client.DeleteAsync("api/Book/1")).StatusCode);
        }

        [Fact]
        public async Task LetterAndItsDiacriticLetterGiveDifferentBooksSortedByTitle() {
            foreach (var title in new[] { "Avots", "Ābols", "Bite", "Aka", "Ābele" }) {
                await PostOk("api/Book", new { title });
            }

            // Of the five titles, only Aka and Avots come back from the a route, ordered by title,
            // while Ābele and Ābols come back from the aa route, so Ā is treated as a letter of
            // its own.
            Assert.Equal(new[] { "Aka", "Avots" }, await Titles("api/Book/books/title-starting-with-a"));
            Assert.Equal(new[] { "Ābele", "Ābols" }, await Titles("api/Book/books/title-starting-with-aa"));
        }
    }
}
