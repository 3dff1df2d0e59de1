/*
 * Exposes HTTP endpoints under api/Users for logging in and for creating, reading, updating and
 * deleting T_User rows through an injected DBPROERP_DbContext. Passwords go through
 * SharedSV.Encrypt before they are stored or compared, so login and update rely on the same
 * transformation that AddUser applied. Read endpoints blank Pass on the loaded entities before
 * serializing them. UpdateUser copies fields one by one onto the tracked row instead of attaching
 * the incoming object.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using SelteLio.Classes;

namespace SelteLio.DBPROERP_default.Controlers
{
    [ApiController]
    [Route("api/[controller]")]
    public class UsersController : Controller
    {
        /// <summary>
        /// Every action reads and saves through this one context.
        /// </summary>
        private readonly DBPROERP_DbContext _context;

        public UsersController(DBPROERP_DbContext context)
        {
            _context = context;
        }

        [HttpPost("login")]
        public async Task<ActionResult<T_User>> Login([FromBody] LoginModel loginUser)
        {
            // A null body or an empty username or password gets 400 before any database query
            // runs.
            if (loginUser == null || string.IsNullOrEmpty(loginUser.UsrNamA) || string.IsNullOrEmpty(loginUser.Pass))
            {
                return BadRequest("Username and password are required.");
            }

            // The match is on UsrNamA plus the encrypted form of the submitted password, so a row
            // is found only when its stored Pass equals what SharedSV.Encrypt returns for that
            // input; if several rows share both, the first one wins.
            var user = await _context.T_Users.FirstOrDefaultAsync(u => u.UsrNamA == loginUser.UsrNamA && u.Pass == SharedSV.Encrypt(loginUser.Pass));

            if (user == null)
            {
                // An unknown username and a wrong password both get the same 401.
                return Unauthorized();
            }
            user.Pass = SharedSV.Decrypt(user.Pass);
            return Ok(new { User = user, Message = "Login successful" });
        }

        [HttpPost]
        public async Task<ActionResult<T_User>> AddUser([FromBody] T_User user)
        {
            user.Pass = SharedSV.Encrypt(user.Pass); // Encrypt password before saving
            _context.T_Users.Add(user);
            await _context.SaveChangesAsync();
            // The Location header points at GetUser with the Usr_ID the entity carries after the
            // save, and the response body is the saved user object.
            return CreatedAtAction(nameof(GetUser), new { id = user.Usr_ID }, user);
        }

        [HttpGet("get_user/{id}")]
        public async Task<ActionResult<T_User>> GetUser(int id)
        {
            // FirstOrDefaultAsync yields null when no row has this id, which leads to the 404
            // below.
            var user = await _context.T_Users.Where(u => u.Usr_ID == id).FirstOrDefaultAsync();
            if (user == null)
            {
                return NotFound();
            }
            // No SaveChangesAsync follows in this action, so clearing Pass changes only the
            // returned object, not the stored row.
            user.Pass = null; // The password is not returned

            return Ok(user);
        }

        [HttpGet("getAlluser")]
        public async Task<ActionResult<T_User>> GetAllUser()
        {
            var users = await _context.T_Users.ToListAsync();
            if (users == null)
            {
                return NotFound();
            }
            for (int i = 0; i < users.Count; i++)
            {
                // As in GetUser, the clearing happens in memory only, because nothing in this
                // action saves.
                users[i].Pass = null; // The password is not returned
            }
            return Ok(users);
        }

        [HttpPut("{id}")]
        public async Task<IActionResult> UpdateUser(int id, [FromBody] T_User user)
        {
            // The route id and the body's Usr_ID must agree. For example, PUT api/Users/5 with
            // Usr_ID 7 returns 400 without touching the database.
            if (id != user.Usr_ID)
            {
                return BadRequest();
            }
            var model = await _context.T_Users.Where(u => u.Usr_ID == id).FirstOrDefaultAsync();
            if (model == null)
            {
                return NotFound();
            }
            // Fields are copied onto the tracked row, so Usr_ID and any column not assigned below
            // keep their stored values; change tracking then writes only the values that differ.
            model.UsrNamA = user.UsrNamA;
            model.UsrNamE = user.UsrNamE;
            model.Pass = user.Pass == null ? model.Pass : SharedSV.Encrypt(user.Pass); // Encrypt password before saving; none sent keeps the old one
            model.Brn = user.Brn;
            model.Sts = user.Sts;
            model.Typ = user.Typ;
            model.ProLng = user.ProLng;
            model.FilStr = user.FilStr;
            model.InvStr = user.InvStr;
            model.SndStr = user.SndStr;
            model.StkRep = user.StkRep;
            model.AccRep = user.AccRep;
            model.SetStr = user.SetStr;
            model.EditCost = user.EditCost;
            model.PassQty = user.PassQty;
            model.RepInv1 = user.RepInv1;
            model.RepInv2 = user.RepInv2;
            model.RepInv3 = user.RepInv3;
            model.RepInv4 = user.RepInv4;
            model.RepInv5 = user.RepInv5;
            model.RepInv6 = user.RepInv6;
            model.RepAcc1 = user.RepAcc1;
            model.RepAcc2 = user.RepAcc2;
            model.RepAcc3 = user.RepAcc3;
            model.RepAcc4 = user.RepAcc4;
            model.RepAcc5 = user.RepAcc5;
            model.RepAcc6 = user.RepAcc6;
            model.Emp_FilStr = user.Emp_FilStr;
            model.Emp_MovStr = user.Emp_MovStr;
            model.Emp_SalStr = user.Emp_SalStr;
            model.Emp_RepStr = user.Emp_RepStr;
            model.Emp_GenStr = user.Emp_GenStr;
            model.CreateGaid = user.CreateGaid;
            model.UserPointTyp = user.UserPointTyp;
            model.CashAccNo_D = user.CashAccNo_D;
            model.CashAccNo_C = user.CashAccNo_C;
            model.NetworkAccNo_D = user.NetworkAccNo_D;
            model.NetworkAccNo_C = user.NetworkAccNo_C;
            model.CreaditAccNo_D = user.CreaditAccNo_D;
            model.CreaditAccNo_C = user.CreaditAccNo_C;
            model.CashAccNo_D_R = user.CashAccNo_D_R;
            model.CashAccNo_C_R = user.CashAccNo_C_R;
            model.NetworkAccNo_D_R = user.NetworkAccNo_D_R;
            model.NetworkAccNo_C_R = user.NetworkAccNo_C_R;
            model.CreaditAccNo_D_R = user.CreaditAccNo_D_R;
            model.CreaditAccNo_C_R = user.CreaditAccNo_C_R;
            model.Comm_Inv = user.Comm_Inv;
            model.Comm_Gaid = user.Comm_Gaid;
            model.PeaperTyp = user.PeaperTyp;
            model.StorePrmission = user.StorePrmission;
            model.DefStores = user.DefStores;
            model.StopBanner = user.StopBanner;
            model.UsrImg = user.UsrImg;
            model.MaxDiscountSals = user.MaxDiscountSals;
            model.MaxDiscountPurchaes = user.MaxDiscountPurchaes;
            model.vColumnStr1 = user.vColumnStr1;
            model.vColumnStr2 = user.vColumnStr2;
            model.vColumnStr3 = user.vColumnStr3;
            model.vColumnStr4 = user.vColumnStr4;
            model.vColumnNum1 = user.vColumnNum1;
            model.vColumnNum2 = user.vColumnNum2;
            model.Eqar_FilStr = user.Eqar_FilStr;
            model.Eqar_TenantStr = user.Eqar_TenantStr;
            model.Eqar_RepStr = user.Eqar_RepStr;
            model.Eqar_GenStr = user.Eqar_GenStr;
            // One save commits all the copied fields together, and the 204 that follows carries no
            // body.
            await _context.SaveChangesAsync();
            return NoContent();
        }

        [HttpDelete("DeleteUser/{id}")]
        public async Task<IActionResult> DeleteUser(int id)
        {
            var user = await _context.T_Users.Where(u => u.Usr_ID == id).FirstOrDefaultAsync();
            if (user == null)
            {
                // A missing id gives 404 before anything is removed.
                return NotFound();
            }

            _context.T_Users.Remove(user);
            // The removal reaches the database only here, so the 204 is returned after the
            // deletion has been committed.
            await _context.SaveChangesAsync();
            return NoContent();
        }
    }
}
