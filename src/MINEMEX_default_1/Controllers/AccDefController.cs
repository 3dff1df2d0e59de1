/*
 * Exposes the T_AccDef table of the database context as a REST API under api/AccDef, with create,
 * update, delete, lookup and search actions. Each action uses the injected context to query or
 * change T_AccDef through Entity Framework Core, then returns an HTTP result; only the write
 * actions call SaveChangesAsync. The update, delete and single-read actions address records by
 * AccDef_No, while the number search goes through FindAsync on the entity key. Three listing
 * actions each return every row whose AccCat equals a fixed value.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using SelteLio.MINEMEX_default_1.Models;

namespace SelteLio.MINEMEX_default_1.Controllers
{
    [ApiController]
    [Route("api/[controller]")]
    public class AccDefController : Controller
    {
        /// <summary>
        /// Context injected by the constructor; entities loaded through it are tracked, so the
        /// property changes made in PutAccDef are persisted by the later SaveChangesAsync.
        /// </summary>
        private readonly MINEMEX_default_DbContext _context;

        public AccDefController(MINEMEX_default_DbContext context)
        {
            _context = context;
        }

        [HttpPost]
        public async Task<ActionResult<AccDef>> PostAccDef(AccDef accDef)
        {
            // Writes the incoming key values to the console before the insert, so they appear even
            // when the save then fails.
            Console.WriteLine($"AccDef_No: {accDef.AccDef_No}, AccDef_ID: {accDef.AccDef_ID}");

            _context.T_AccDef.Add(accDef);
            await _context.SaveChangesAsync();

            // Returns 201 with the saved entity and a Location header built from GetAccDef's
            // route, for example api/AccDef/GetAccDef/1001 when AccDef_No is 1001.
            return CreatedAtAction(nameof(GetAccDef), new { id = accDef.AccDef_No }, accDef);
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> PutAccDef(string id, AccDef accDef)
        {
            // The route id must equal the body's AccDef_No; a mismatch returns 400 before any
            // database access.
            if (id != accDef.AccDef_No)
            {
                return BadRequest();
            }

            // Loads the stored row as a tracked entity, so the save below writes only the columns
            // whose values actually change.
            var AccDefId = await _context.T_AccDef
                .Where(x => x.AccDef_No == id)
                .Where(x => x.AccDef_No != null)
                .FirstOrDefaultAsync();
            if (AccDefId == null)
            {
                return NotFound();
            }
            // Copies the body onto the tracked row field by field; AccDef_No is not copied, so the
            // key stays equal to the route id, and any property left out of this list keeps its
            // stored value.
            AccDefId.Arb_Des = accDef.Arb_Des; AccDefId.Eng_Des = accDef.Eng_Des; AccDefId.ParAcc= accDef.ParAcc;
            AccDefId.Lev = accDef.Lev; AccDefId.Typ = accDef.Typ; AccDefId.AccCat = accDef.AccCat;
            AccDefId.DC = accDef.DC; AccDefId.Sts = accDef.Sts; AccDefId.Debit = accDef.Debit;
            AccDefId.Credit = accDef.Credit; AccDefId.Balance = accDef.Balance; 
            AccDefId.Trn = accDef.Trn; AccDefId.City = accDef.City; AccDefId.Email = accDef.Email; 
            AccDefId.Telphone1 = accDef.Telphone1; AccDefId.Telphone2 = accDef.Telphone2; AccDefId.Fax = accDef.Fax; 
            AccDefId.Mobile = accDef.Mobile; AccDefId.MaxLemt = accDef.MaxLemt; AccDefId.DesPers = accDef.DesPers;
            AccDefId.StrAm = accDef.StrAm; AccDefId.Adders = accDef.Adders; AccDefId.Mnd = accDef.Mnd;
            AccDefId.Price = accDef.Price; AccDefId.zipCod = accDef.zipCod; AccDefId.PersonalNm = accDef.PersonalNm; 
            AccDefId.RessonStoped = accDef.RessonStoped; AccDefId.StopedState = accDef.StopedState;
            AccDefId.CompanyID= accDef.CompanyID;AccDefId.StopInvTyp= accDef.StopInvTyp;
            AccDefId.DateAppointment = accDef.DateAppointment;AccDefId.ID_Date = accDef.ID_Date;
            AccDefId.ID_DateEnd = accDef.ID_DateEnd;AccDefId.Passport_Date = accDef.Passport_Date;
            AccDefId.Insurance_Date= accDef.Insurance_Date;AccDefId.Passport_DateEnd = accDef.Passport_DateEnd;
            AccDefId.Insurance_DateEnd = accDef.Insurance_DateEnd;AccDefId.ID_No= accDef.ID_No;
            AccDefId.Passport_No = accDef.Passport_No;AccDefId.Insurance_No= accDef.Insurance_No;
            AccDefId.ID_From = accDef.ID_From;AccDefId.Passport_From = accDef.Passport_From;
            AccDefId.Insurance_From= accDef.Insurance_From;AccDefId.MainSal = accDef.MainSal;
            AccDefId.BankComm = accDef.BankComm;AccDefId.TaxNo = accDef.TaxNo;
            AccDefId.TotPoints = accDef.TotPoints;AccDefId.MaxDisCust= accDef.MaxDisCust;
            AccDefId.vColNum1 = accDef.vColNum1;AccDefId.vColNum2 = accDef.vColNum2;
            AccDefId.vColStr1 = accDef.vColStr1;AccDefId.vColStr2= accDef.vColStr2;
            AccDefId.vColStr3 = accDef.vColStr3;AccDefId.DepreciationPercent= accDef.DepreciationPercent;
            AccDefId.ProofAcc = accDef.ProofAcc;AccDefId.RelayAcc = accDef.RelayAcc;
            AccDefId.BankComm_Rate = accDef.BankComm_Rate;AccDefId.BankComm_Tax = accDef.BankComm_Tax;
            AccDefId.GLN = accDef.GLN;AccDefId.Street = accDef.Street;
            AccDefId.District = accDef.District;AccDefId.Building_Number = accDef.Building_Number;
            AccDefId.Unit_number= accDef.Unit_number;AccDefId.Additional_Number = accDef.Additional_Number;
            AccDefId.CR_no = accDef.CR_no;

            try
            {
                await _context.SaveChangesAsync();
            }
            catch (DbUpdateConcurrencyException)
            {
                // A concurrency failure means the row changed or disappeared between load and
                // save; if it no longer exists the client gets 404, otherwise the exception
                // propagates.
                if (!AccDefExists(id))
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

        [HttpDelete("{id}")]
        public async Task<IActionResult> DeleteAccDef(string id)
        {
            var accDef = await _context.T_AccDef
                .Where(x => x.AccDef_No == id)
                .Where(x => x.AccDef_No != null)
                .FirstOrDefaultAsync();
            if (accDef == null)
            {
                return NotFound();
            }

            // Remove only marks the tracked row for deletion; nothing is deleted until
            // SaveChangesAsync runs.
            _context.T_AccDef.Remove(accDef);
            await _context.SaveChangesAsync();

            return NoContent();
        }

        /// <summary>
        /// Route target of the Location header produced by PostAccDef; returns 404 when no row has
        /// this number.
        /// </summary>
        [HttpGet("GetAccDef/{id}")]
        public async Task<ActionResult<AccDef>> GetAccDef(string id)
        {
            var accDef = await _context.T_AccDef
                .Where(x => x.AccDef_No == id)
                .Where(x => x.AccDef_No != null)
                .FirstOrDefaultAsync();
            if (accDef == null)
            {
                return NotFound();
            }

            return accDef;
        }


        [HttpGet("search/name/{name}")]
        public async Task<ActionResult<IEnumerable<AccDef>>> GetAccDefByName(string name)
        {
            // Matches rows whose Arb_Des or Eng_Des contains the given text; when nothing matches,
            // an empty list is returned with 200 rather than 404.
            var accDefs = await _context.T_AccDef
                .Where(a => a.Arb_Des.Contains(name) || a.Eng_Des.Contains(name))
                .ToListAsync();

            return accDefs;
        }

        [HttpGet("search/number/{number}")]
        public async Task<ActionResult<AccDef>> GetAccDefByNumber(string number)
        {
            // FindAsync looks up by the entity's primary key and checks entities already tracked
            // by the context before querying, unlike the Where-based lookups above.
            var accDef = await _context.T_AccDef.FindAsync(number);
            if (accDef == null)
            {
                return NotFound();
            }
            return accDef;
        }

        [HttpGet("search/tax/{taxNumber}")]
        public async Task<ActionResult<IEnumerable<AccDef>>> GetAccDefByTaxNumber(string taxNumber)
        {
            // Exact match on TaxNo; several rows may share a tax number, so a list is returned,
            // empty when none match.
            var accDefs = await _context.T_AccDef
                .Where(a => a.TaxNo == taxNumber)
                .ToListAsync();
            return accDefs;
        }

        private bool AccDefExists(string id)
        {
            // Synchronous existence check, called only from the concurrency handler in PutAccDef.
            return _context.T_AccDef.Any(e => e.AccDef_No == id);
        }

        [HttpGet("costomer")]
        public async Task<ActionResult<IEnumerable<AccDef>>> GetAllcostomer()
        {

            // Returns every row with AccCat 4 wrapped in 200, or an empty list if there are none.
            var AccDef = await _context.T_AccDef.Where(x => x.AccCat == 4).ToListAsync();
            return Ok(AccDef);
        }
        [HttpGet("Supplayr")]
        public async Task<ActionResult<IEnumerable<AccDef>>> GetAllSupplayr()
        {

            // Same shape as the listing above, filtered on AccCat 5.
            var AccDef = await _context.T_AccDef.Where(x => x.AccCat == 5).ToListAsync();
            return Ok(AccDef);
        }
        [HttpGet("Box")]
        public async Task<ActionResult<IEnumerable<AccDef>>> GetAllBox()
        {

            // Same shape again, filtered on AccCat 2.
            var AccDef = await _context.T_AccDef.Where(x => x.AccCat == 2).ToListAsync();
            return Ok(AccDef);
        }

    }
}
