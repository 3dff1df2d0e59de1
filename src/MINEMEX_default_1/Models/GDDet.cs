/*
 * Detail line of a GDHead; GdID holds that head's Gdhead_Id.
 */
using System.ComponentModel.DataAnnotations;

namespace SelteLio.MINEMEX_default_1.Models
{
    public class GDDet
    {
        [Key]
        public int GdDet_Id { get; set; }
        public int GdID { get; set; }
    }
}
