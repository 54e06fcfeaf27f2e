/*
 * Integration tests for the review endpoints under api/Review, sharing the client and the PostOk
 * helper from ApiTest. Reviews are posted with BookId values such as 7 while no book is ever
 * created, so the API is expected to accept a BookId that matches no book. Reads go through
 * Reviews or typed single-review requests, and the assertions compare BookId and Text together.
 */
using System.Net;
using System.Net.Http.Json;
using TestEnvironment.Models;

namespace TestEnvironment.Tests {
    public class ReviewTests : ApiTest {
        /// <summary>
        /// Returns the full review list as the server sent it; a null body would surface later as a
        /// null reference in the callers' Select.
        /// </summary>
        private async Task<Review[]> Reviews() {
            return (await Client.GetFromJsonAsync<Review[]>("api/Review"))!;
        }

        [Fact]
        public async Task ListsAllReviews() {
            await PostOk("api/Review", new { bookId = 1, text = "Laba" });
            await PostOk("api/Review", new { bookId = 2, text = "Garlaicīga" });

            Assert.Equal(new[] { "Garlaicīga", "Laba" }, (await Reviews()).Select(review => review.Text).Order());
        }

        [Fact]
        public async Task GetsReviewById() {
            await PostOk("api/Review", new { bookId = 7, text = "Laba" });

            var review = await Client.GetFromJsonAsync<Review>("api/Review/1");

            Assert.Equal((7, "Laba"), (review!.BookId, review.Text));
        }

        [Fact]
        public async Task CreatesReviewAndRefusesBodyWithoutText() {
            var created = await Client.PostAsJsonAsync("api/Review", new { bookId = 7, text = "Laba" });
            // Only text is left out here and bookId is still sent, so the 400 comes from the
            // absent text.
            var empty = await Client.PostAsJsonAsync("api/Review", new { bookId = 7 });

            Assert.Equal(HttpStatusCode.OK, created.StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, empty.StatusCode);
            Assert.Equal(new[] { "Laba" }, (await Reviews()).Select(review => review.Text));
        }

        [Fact]
        public async Task UpdatesReviewChosenByIdInBody() {
            await PostOk("api/Review", new { bookId = 7, text = "Laba" });

            // Both BookId and Text change in one PUT, whose body names review 1 by its id.
            var response = await Client.PutAsJsonAsync("api/Review", new { id = 1, bookId = 8, text = "Lieliska" });

            response.EnsureSuccessStatusCode();
            var review = await Client.GetFromJsonAsync<Review>("api/Review/1");
            Assert.Equal((8, "Lieliska"), (review!.BookId, review.Text));
        }

        [Fact]
        public async Task DeletesReviewAndAnswers404ForUnknownId() {
            await PostOk("api/Review", new { bookId = 7, text = "Laba" });

            var response = await Client.DeleteAsync("api/Review/1");

            response.EnsureSuccessStatusCode();
            Assert.Empty(await Reviews());
            Assert.Equal(HttpStatusCode.NotFound, (await Client.DeleteAsync("api/Review/1")).StatusCode);
        }
    }
}
