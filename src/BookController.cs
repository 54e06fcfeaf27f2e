/*
 * Exposes HTTP endpoints over the Book set of BookDbContext: listing all books, fetching one by
 * integer key, a family of routes that each return the books whose title begins with one fixed
 * letter, and create, update and delete actions. Every action reads or writes through the single
 * injected context. The write actions stage a change on the set and then call SaveChangesAsync,
 * which is the step that actually reaches the database. The letter routes differ only in the
 * literal inside a raw SQL LIKE pattern, and each returns the matching rows sorted by title.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using TestEnvironment.Models;

namespace TestEnvironment.Controllers {
    /// <summary>
    /// The [controller] token becomes "Book", so every route below sits under api/Book; for example
    /// the A route resolves to api/Book/books/title-starting-with-a. [ApiController] binds complex
    /// parameters such as Book from the request body and answers 400 before the action runs when
    /// model validation fails.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class BookController : ControllerBase {
        /// <summary>
        /// The one context instance every action in this controller works through; a change staged
        /// by Add, Update or Remove is only written when SaveChangesAsync runs on this same
        /// instance.
        /// </summary>
        private readonly BookDbContext _bookDbContext;

        public BookController(BookDbContext bookDbContext) {
            _bookDbContext = bookDbContext;
        }

	[HttpGet]
	public ActionResult<IEnumerable<Book>> GetBooks(){
	    // The DbSet is returned unexecuted and converted to an ActionResult; the query runs when
	    // the response serializer enumerates it, so the whole book table is read with no filter or
	    // paging.
	    return _bookDbContext.Book;
	}

	/// <summary>
	/// The int constraint means a non-numeric segment such as api/Book/abc matches no route here
	/// instead of reaching the action.
	/// </summary>
	[HttpGet("{id:int}")]
	public async Task<ActionResult<Book>> GetBookById(int id){
	    // FindAsync first looks for an already-tracked entity with this key and only queries the
	    // database if none is found; it yields null when no row has the key.
	    var book = await _bookDbContext.Book.FindAsync(id);
	    return Ok(book);
	}

	// start of custom endpoints:
	[HttpGet("books/title-starting-with-a")]
	public async Task<IActionResult> GetBooksByTitleA() {
	    // FromSqlRaw maps the rows of this fixed SQL onto Book, so SELECT * must return every
	    // column the Book entity maps. The pattern A% matches titles whose first character is A,
	    // and whether lower-case or accented forms also match depends on the database collation.
	    // With no LINQ composed afterwards, the ORDER BY is kept in the list ToListAsync builds.
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'A%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-aa")]
	public async Task<IActionResult> GetBooksByTitleAA() {
	    // The pattern holds the accented Ā, a separate character from plain A. Each route ending
	    // in a doubled letter follows this scheme and pairs a plain-letter route with its accented
	    // counterpart.
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ā%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-b")]
	public async Task<IActionResult> GetBooksByTitleB() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'B%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-c")]
	public async Task<IActionResult> GetBooksByTitleC() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'C%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-cc")]
	public async Task<IActionResult> GetBooksByTitleCC() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Č%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-d")]
	public async Task<IActionResult> GetBooksByTitleD() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'D%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-e")]
	public async Task<IActionResult> GetBooksByTitleE() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'E%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-ee")]
	public async Task<IActionResult> GetBooksByTitleEE() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ē%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-f")]
	public async Task<IActionResult> GetBooksByTitleF() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'F%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-g")]
	public async Task<IActionResult> GetBooksByTitleG() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'G%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-gg")]
	public async Task<IActionResult> GetBooksByTitleGG() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ģ%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-h")]
	public async Task<IActionResult> GetBooksByTitleH() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'H%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-i")]
	public async Task<IActionResult> GetBooksByTitleI() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'I%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-ii")]
	public async Task<IActionResult> GetBooksByTitleII() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ī%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-j")]
	public async Task<IActionResult> GetBooksByTitleJ() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'J%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-k")]
	public async Task<IActionResult> GetBooksByTitleK() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'K%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-kk")]
	public async Task<IActionResult> GetBooksByTitleKK() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ķ%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-l")]
	public async Task<IActionResult> GetBooksByTitleL() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'L%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-ll")]
	public async Task<IActionResult> GetBooksByTitleLL() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ļ%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-m")]
	public async Task<IActionResult> GetBooksByTitleM() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'M%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-n")]
	public async Task<IActionResult> GetBooksByTitleN() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'N%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-nn")]
	public async Task<IActionResult> GetBooksByTitleNN() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ņ%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-o")]
	public async Task<IActionResult> GetBooksByTitleO() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'O%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-p")]
	public async Task<IActionResult> GetBooksByTitleP() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'P%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-r")]
	public async Task<IActionResult> GetBooksByTitleR() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'R%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-s")]
	public async Task<IActionResult> GetBooksByTitleS() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'S%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-ss")]
	public async Task<IActionResult> GetBooksByTitleSS() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Š%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-t")]
	public async Task<IActionResult> GetBooksByTitleT() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'T%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-u")]
	public async Task<IActionResult> GetBooksByTitleU() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'U%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-uu")]
	public async Task<IActionResult> GetBooksByTitleUU() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ū%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-v")]
	public async Task<IActionResult> GetBooksByTitleV() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'V%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-z")]
	public async Task<IActionResult> GetBooksByTitleZ() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Z%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpGet("books/title-starting-with-zz")]
	public async Task<IActionResult> GetBooksByTitleZZ() {
	    var books = await _bookDbContext.Book.FromSqlRaw("SELECT * FROM book WHERE title LIKE 'Ž%' ORDER BY title;").ToListAsync();
	    return Ok(books);
	}

	[HttpPost]
	public async Task<ActionResult> CreateBook(Book book) {
	    // AddAsync only marks the entity as Added in the change tracker; nothing is inserted until
	    // the next line.
	    await _bookDbContext.Book.AddAsync(book);
	    // SaveChangesAsync sends the INSERT; a database error such as a violated constraint
	    // surfaces as an exception from this call, not as an error result.
	    await _bookDbContext.SaveChangesAsync();
	    return Ok();
	}

	[HttpPut]
	public async Task<ActionResult> UpdateBook(Book book) {
	    // For a Book whose key is set, Update attaches it and marks every property modified. The
	    // save then writes all mapped columns from the request body, including any the client left
	    // at their defaults.
	    _bookDbContext.Book.Update(book);
	    await _bookDbContext.SaveChangesAsync();
	    return Ok();
	}

	[HttpDelete("{id:int}")]
	public async Task<ActionResult> DeleteBook(int id){
	    var book = await _bookDbContext.Book.FindAsync(id);
	    // A missing key answers 404 and returns before anything is staged, so SaveChangesAsync is
	    // never reached for it.
	    if (book == null) {
	        return NotFound();
	    }
	    _bookDbContext.Book.Remove(book); // Sync because entity mannaged by the DbContext
	    // Issues the DELETE for the entity that Remove marked; the row is gone only after this
	    // completes.
	    await _bookDbContext.SaveChangesAsync();
	    return Ok(); 
	}
    }
}
