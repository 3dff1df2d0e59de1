/*
 * Entity Framework Core context for the second database, exposing T_AccDef, T_Category, T_GDHEADs
 * and T_GDDETs; the head-to-line link comes from GDHead's foreign key attribute.
 */
using Microsoft.EntityFrameworkCore;

namespace SelteLio.MINEMEX_default_1.Models
{
    public class MINEMEX_default_DbContext : DbContext
    {
        public MINEMEX_default_DbContext(DbContextOptions<MINEMEX_default_DbContext> options) : base(options)
        {
        }

        public DbSet<AccDef> T_AccDef { get; set; }
        public DbSet<Category> T_Category { get; set; }
        public DbSet<GDHead> T_GDHEADs { get; set; }
        public DbSet<GDDet> T_GDDETs { get; set; }
    }
}
