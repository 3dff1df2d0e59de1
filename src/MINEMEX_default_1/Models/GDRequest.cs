/*
 * Post body carrying one head and, separately, the lines to attach to it.
 */
namespace SelteLio.MINEMEX_default_1.Models
{
    public class GDRequest
    {
        public GDHead P_GDHeads { get; set; }
        public List<GDDet> P_GDDetails { get; set; }
    }
}
