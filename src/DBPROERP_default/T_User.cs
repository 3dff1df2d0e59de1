/*
 * One user row, read and written through T_Users; apart from the key, every column is a nullable
 * value or a reference type, so a request body may leave any of them out, as the update tests do.
 */
using System.ComponentModel.DataAnnotations;

namespace SelteLio.DBPROERP_default
{
    public class T_User
    {
        /// <summary>
        /// Usr_ID is the primary key; as an int key, EF Core has the database generate it when a
        /// new row is added with 0, which is how the tests get a fresh usr_ID from each post.
        /// </summary>
        [Key]
        public int Usr_ID { get; set; }
        public string UsrNo { get; set; }
        public string UsrNamA { get; set; }
        public string UsrNamE { get; set; }
        /// <summary>
        /// Tests show the stored text differs from the posted password, the single-user and list
        /// reads return it as null, and a successful login returns it in plain form.
        /// </summary>
        public string Pass { get; set; }
        /// <summary>
        /// Optional ints: a PUT that sets Brn to 3 is read back as 3 through the login response.
        /// </summary>
        public int? Brn { get; set; }
        public int? Sts { get; set; }
        public int? Typ { get; set; }
        public int? ProLng { get; set; }
        public string FilStr { get; set; }
        public string InvStr { get; set; }
        public string SndStr { get; set; }
        public string StkRep { get; set; }
        public string AccRep { get; set; }
        public string SetStr { get; set; }
        public bool? EditCost { get; set; }
        public bool? PassQty { get; set; }
        public string RepInv1 { get; set; }
        public string RepInv2 { get; set; }
        public string RepInv3 { get; set; }
        public string RepInv4 { get; set; }
        public string RepInv5 { get; set; }
        public string RepInv6 { get; set; }
        public string RepAcc1 { get; set; }
        public string RepAcc2 { get; set; }
        public string RepAcc3 { get; set; }
        public string RepAcc4 { get; set; }
        public string RepAcc5 { get; set; }
        public string RepAcc6 { get; set; }
        public string Emp_FilStr { get; set; }
        public string Emp_MovStr { get; set; }
        public string Emp_SalStr { get; set; }
        public string Emp_RepStr { get; set; }
        public string Emp_GenStr { get; set; }
        /// <summary>
        /// Nullable bools let a row hold true, false or no value, which SQLite keeps as an integer
        /// or NULL.
        /// </summary>
        public bool? CreateGaid { get; set; }
        public int? UserPointTyp { get; set; }
        public string CashAccNo_D { get; set; }
        public string CashAccNo_C { get; set; }
        public string NetworkAccNo_D { get; set; }
        public string NetworkAccNo_C { get; set; }
        public string CreaditAccNo_D { get; set; }
        public string CreaditAccNo_C { get; set; }
        public string CashAccNo_D_R { get; set; }
        public string CashAccNo_C_R { get; set; }
        public string NetworkAccNo_D_R { get; set; }
        public string NetworkAccNo_C_R { get; set; }
        public string CreaditAccNo_D_R { get; set; }
        public string CreaditAccNo_C_R { get; set; }
        public bool? Comm_Inv { get; set; }
        public bool? Comm_Gaid { get; set; }
        public int? PeaperTyp { get; set; }
        public bool? StorePrmission { get; set; }
        public int? DefStores { get; set; }
        public bool? StopBanner { get; set; }
        /// <summary>
        /// Stored as a blob; System.Text.Json writes byte arrays as base64 strings in responses.
        /// </summary>
        public byte[] UsrImg { get; set; }
        /// <summary>
        /// Nullable doubles map to REAL columns in SQLite; a MaxDiscountSals of 7.5 survives an
        /// update unchanged.
        /// </summary>
        public double? MaxDiscountSals { get; set; }
        public double? MaxDiscountPurchaes { get; set; }
        public string vColumnStr1 { get; set; }
        public string vColumnStr2 { get; set; }
        public string vColumnStr3 { get; set; }
        public string vColumnStr4 { get; set; }
        public double? vColumnNum1 { get; set; }
        public double? vColumnNum2 { get; set; }
        public string Eqar_FilStr { get; set; }
        public string Eqar_TenantStr { get; set; }
        public string Eqar_RepStr { get; set; }
        public string Eqar_GenStr { get; set; }
    }
}
