/*
 * Provides the same list, lookup, create, update and delete endpoints as the book controller, here
 * over the Review set and routed under api/Review. Writes are staged on the injected BookDbContext
 * and reach the database only when SaveChangesAsync runs in the same action. A delete of an
 * unknown id answers 404.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using TestEnvironment.Models;

namespace TestEnvironment.Controllers {
    [Route("api/[controller]")]
    [ApiController]
    public class ReviewController : ControllerBase {
        private readonly BookDbContext _bookDbContext;

        public ReviewController(BookDbContext bookDbContext) {
            _bookDbContext = bookDbContext;
        }

	[HttpGet]
	public ActionResult<IEnumerable<Review>> GetReviews(){
	    return _bookDbContext.Review;
	}

	[HttpGet("{id:int}")]
	public async Task<ActionResult<Review>> GetReviewById(int id){
	    var review = await _bookDbContext.Review.FindAsync(id);
	    return Ok(review);
	}

	[HttpPost]
	public async Task<ActionResult> CreateReview(Review review) {
	    await _bookDbContext.Review.AddAsync(review);
	    await _bookDbContext.SaveChangesAsync();
	    return Ok();
	}

	[HttpPut]
	public async Task<ActionResult> UpdateReview(Review review) {
	    _bookDbContext.Review.Update(review);
	    await _bookDbContext.SaveChangesAsync();
	    return Ok();
	}

	[HttpDelete("{id:int}")]
	public async Task<ActionResult> DeleteReview(int id){
	    // FindAsync returns an already-tracked review if one exists and otherwise queries by key,
	    // yielding null when no row matches.
	    var review = await _bookDbContext.Review.FindAsync(id);
	    if (review == null) {
	        return NotFound();
	    }
	    _bookDbContext.Review.Remove(review); // Sync because entity mannaged by the DbContext
	    await _bookDbContext.SaveChangesAsync();
	    return Ok(); 
	}
    }
}
