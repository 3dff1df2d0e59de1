/*
 * Row of T_Category whose generated key is CAT_ID; CAT_No is an ordinary optional number, and the
 * tests post 1 for every row without conflict.
 */
using System.ComponentModel.DataAnnotations;

namespace SelteLio.MINEMEX_default_1.Models
{
    public class Category
    {
        [Key]
        public int CAT_ID { get; set; }
        public int? CAT_No { get; set; }
        public string Arb_Des { get; set; }
        public string Eng_Des { get; set; }
        public int? CompanyID { get; set; }
        public double? TotalPurchaes { get; set; }
        public double? TotalPoint { get; set; }
        public string CAT_Symbol { get; set; }
    }
}
