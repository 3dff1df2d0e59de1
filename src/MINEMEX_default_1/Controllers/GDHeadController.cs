/*
 * Exposes HTTP endpoints that read, create, update and delete GDHead records together with their
 * GDDetails child rows, through an injected EF Core context. Reads eager-load the details. Create
 * saves the head first so that its key can be stamped on each detail before a second save, with
 * both saves inside one transaction. Update marks the head and its details as modified or added.
 * Delete removes the details before the head. The context field is the only state the actions
 * share.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.EntityFrameworkCore;
using Microsoft.VisualBasic;
using Newtonsoft.Json;
using SelteLio.MINEMEX_default_1.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace SelteLio.MINEMEX_default_1.Controllers
{
    [Route("api/[controller]")]
    [ApiController]
    public class GDHeadController : ControllerBase
    {
        private readonly MINEMEX_default_DbContext _context;

        public GDHeadController(MINEMEX_default_DbContext context)
        {
            _context = context;
        }

        // GET: api/GDHead/GetGDAll
               [HttpGet("GetGDAll")]
        public async Task<ActionResult<IEnumerable<GDHead>>> GetGDAll()
        {
            var gdas = await _context.T_GDHEADs.Include(i => i.GDDetails).ToListAsync();
            return Ok(gdas);
        }

        // GET: api/GDHead/GetGD/5
        [HttpGet("GetGD/{id}")]
        public async Task<ActionResult<GDHead>> GetGDHead(int id)
        {
            var gdHead = await _context.T_GDHEADs.Include(g => g.GDDetails).FirstOrDefaultAsync(g => g.Gdhead_Id == id);

            if (gdHead == null)
            {
                return NotFound();
            }

            return Ok(gdHead);
        }

        // POST: api/GDHead
     [HttpPost]
        public async Task<IActionResult> PostGDHead([FromBody] GDRequest GDRequest)
        {
            // Both the head and the detail list must be present. If either is missing, the action
            // returns 400 before touching the database.
            if (GDRequest?.P_GDHeads == null || GDRequest.P_GDDetails == null)
            {
                return BadRequest("Invalid invoice data.");
            }

            // The transaction spans both SaveChanges calls, so a failure while inserting the
            // details also undoes the head inserted by the first save.
            using (var transaction = await _context.Database.BeginTransactionAsync())
            {
                try
                {

                    Console.WriteLine(JsonConvert.SerializeObject(GDRequest.P_GDHeads));
                    await _context.T_GDHEADs.AddAsync(GDRequest.P_GDHeads);
                    // After this save, EF Core fills Gdhead_Id with the key the database assigned,
                    // and the loop below copies that key into each detail's GdID.
                    await _context.SaveChangesAsync();
                    foreach (var item in GDRequest.P_GDDetails)
                    {
                        item.GdID = GDRequest.P_GDHeads.Gdhead_Id;
                        _context.T_GDDETs.AddAsync(item);
                    }
                    await _context.SaveChangesAsync();
                    await transaction.CommitAsync();

                    // Replies 201 with a Location header built from the GetGD/{id} route and the
                    // saved head as the body.
                    return CreatedAtAction(nameof(GetGDHead), new { id = GDRequest.P_GDHeads.Gdhead_Id }, GDRequest.P_GDHeads);
                }
                catch (Exception ex)
                {
                    await transaction.RollbackAsync();
                    // Prefers the inner message, because EF Core's update exceptions usually wrap
                    // the database provider's error, which carries the useful detail.
                    var innerExceptionMessage = ex.InnerException?.Message ?? ex.Message;
                    return StatusCode(500, "Internal server error: " + innerExceptionMessage);
                }
            }
        }


        // PUT: api/GDHead/PutGD/5
        // To protect from overposting attacks, enable the specific properties you want to bind to, for
        // more details, see https://go.microsoft.com/fwlink/?linkid=2123754.
        [HttpPut("PutGD/{id}")]
        public async Task<IActionResult> PutGDHead(int id, GDHead gdHead)
        {
            // The id in the route must equal the key in the body, or the action returns 400
            // without saving anything.
            if (id != gdHead.Gdhead_Id)
            {
                return BadRequest();
            }
            _context.Entry(gdHead).State = EntityState.Modified;

            try
            {
                // A detail whose GdDet_Id is 0 is treated as new and inserted; any other detail
                // updates its existing row. Detail rows that are missing from the list stay in the
                // database unchanged.
                foreach (var detail in gdHead.GDDetails)
                {
                    if (detail.GdDet_Id == 0)
                    {
                        _context.T_GDDETs.Add(detail);
                    }
                    else
                    {
                        _context.Entry(detail).State = EntityState.Modified;
                    }
                }

                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // On a concurrency conflict, the action returns 404 if the head row no longer
                // exists; otherwise the exception is rethrown.
                if (!GDHeadExists(id))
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

        // DELETE: api/GDHead/5
        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteGDHead(int id)
        {

            // The details are loaded with the head so they can be removed explicitly in the same
            // save.
            var gdHead = await _context.T_GDHEADs.Include(g => g.GDDetails).FirstOrDefaultAsync(g => g.Gdhead_Id == id);


            if (gdHead == null)
            {
                return NotFound();
            }

            // Remove related GDDet
            _context.T_GDDETs.RemoveRange(gdHead.GDDetails);

            // Then remove the GDHead
            _context.T_GDHEADs.Remove(gdHead);

            // Save changes
            await _context.SaveChangesAsync();

            return NoContent();
        }

        /// <summary>
        /// A synchronous existence check, called only from PutGDHead after a concurrency failure.
        /// </summary>
        private bool GDHeadExists(int id)
        {
            return _context.T_GDHEADs.Any(e => e.Gdhead_Id == id);
        }
    }
}
