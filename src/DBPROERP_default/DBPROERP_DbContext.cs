/*
 * Entity Framework Core context whose only set is T_Users; its provider and connection come from
 * the injected options.
 */
using Microsoft.EntityFrameworkCore;

namespace SelteLio.DBPROERP_default
{
    public class DBPROERP_DbContext : DbContext
    {
        public DBPROERP_DbContext(DbContextOptions<DBPROERP_DbContext> options) : base(options)
        {
        }

        public DbSet<T_User> T_Users { get; set; }
    }
}
