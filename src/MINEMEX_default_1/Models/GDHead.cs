/*
 * Head row whose GDDetails collection is bound to its lines through the foreign key GDDet.GdID.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace SelteLio.MINEMEX_default_1.Models
{
    public class GDHead
    {
        [Key]
        public int Gdhead_Id { get; set; }

        [ForeignKey(nameof(GDDet.GdID))]
        public ICollection<GDDet> GDDetails { get; set; } = new List<GDDet>();
    }
}
