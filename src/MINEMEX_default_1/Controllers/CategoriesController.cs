/*
 * Exposes create, read, update and delete over HTTP for Category rows in the T_Category set. Each
 * action works directly on the injected context and saves before it responds. Create returns a
 * location that points at the single-item read. Update copies selected fields onto the loaded row
 * instead of attaching the incoming object, while delete and the reads look rows up by key.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using SelteLio.MINEMEX_default_1.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelteLio.MINEMEX_default_1.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class CategoriesController: Controller
    {

        /// <summary>
        /// Every action in this controller shares this context, and each action ends its own unit
        /// of work with SaveChangesAsync.
        /// </summary>
        private readonly MINEMEX_default_DbContext _context;
        public CategoriesController(MINEMEX_default_DbContext context)
        {
            _context = context;
        }



         //  POST: api/Categories

        [HttpPost]
        public async Task<ActionResult<Category>> PostCategory(Category category)
        {
            _context.T_Category.Add(category);
            await _context.SaveChangesAsync();
            // CreatedAtAction builds a Location header routed to GetCategory with the key assigned
            // on save, so CAT_ID is read only after SaveChangesAsync completes.
            return CreatedAtAction(nameof(GetCategory), new { id = category.CAT_ID }, category);
        }

        //   PUT: api/Categories/5
        [HttpPut("{id}")]
        public async Task<IActionResult> PutCategory(int id, Category category)
        {
            // The route id and the body key must agree: PUT api/Categories/5 with CAT_ID 6 is
            // rejected before any database read.
            if (id != category.CAT_ID)
            {
                return BadRequest();
            }

                // Only the seven properties copied below change on the tracked row, and any other
                // property in the body is ignored.
                var model = await _context.T_Category.Where(x=>x.CAT_ID ==id).FirstOrDefaultAsync();    
                if (model == null)
                {
                    return NotFound();
                }
                model.CAT_No = category.CAT_No;
                model.Arb_Des = category.Arb_Des;
                model.Eng_Des = category.Eng_Des;
                model.CompanyID = category.CompanyID;
                model.TotalPurchaes = category.TotalPurchaes;
                model.TotalPoint = category.TotalPoint;
                model.CAT_Symbol = category.CAT_Symbol;
            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency failure becomes 404 only when the row has since disappeared;
                // otherwise the exception propagates.
                if (!CategoryExists(id))
                {
                    return NotFound();
                }
                else
                {
                    throw;
                }
            }

            return NoContent();
        }

        //   DELETE: api/Categories/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteCategory(int id)
        {
            // FindAsync looks up by primary key and can return an already-tracked entity without
            // querying.
            var category = await _context.T_Category.FindAsync(id);     
            if (category == null)
            {
                return NotFound();
            }

             _context.T_Category.Remove(category);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        // GET: api/Categories/5
        [HttpGet("{id}")]
        public async Task<ActionResult<Category>> GetCategory(int id)
        {
            var category = await _context.T_Category.FindAsync(id);

            if (category == null)
            {
                return NotFound();
            }

            return category;
        }



        // GET: api/Categories
        [HttpGet]
        public async Task<ActionResult<IEnumerable<Category>>> GetCategories()
        {
            // Returns every row, unfiltered and unpaged.
            var items = await _context.T_Category.ToListAsync();
            return items;
        }

        /// <summary>
        /// Synchronous existence check, called only after a failed save.
        /// </summary>
        private bool CategoryExists(int id)
        {
            return _context.T_Category.Any(e => e.CAT_ID == id);
        }
    }
}
