/*
 * Row of T_AccDef, keyed by the string AccDef_No instead of by its int AccDef_ID; apart from the
 * key and AccDef_ID, every column is nullable or a reference type, and no relationship to other
 * classes is declared.
 */
using System.ComponentModel.DataAnnotations;

namespace SelteLio.MINEMEX_default_1.Models
{
    public class AccDef
    {
        /// <summary>
        /// With [Key] on a string, EF Core generates no value, so each added row must bring its own
        /// AccDef_No, and a second row with the same number is rejected on the primary key.
        /// </summary>
        [Key]
        public string AccDef_No { get; set; }
        /// <summary>
        /// Not the key and not marked for generation, so it is an ordinary required int column that
        /// stays 0 unless the caller sets it.
        /// </summary>
        public int AccDef_ID { get; set; }
        public string Arb_Des { get; set; }
        public string Eng_Des { get; set; }
        public string ParAcc { get; set; }
        public int? Lev { get; set; }
        public int? Typ { get; set; }
        public int? AccCat { get; set; }
        public int? DC { get; set; }
        public int? Sts { get; set; }
        /// <summary>
        /// Nullable amounts stored as REAL; nothing in this class ties Balance to Debit and Credit.
        /// </summary>
        public double? Debit { get; set; }
        public double? Credit { get; set; }
        public double? Balance { get; set; }
        public string Trn { get; set; }
        public string City { get; set; }
        public string Email { get; set; }
        public string Telphone1 { get; set; }
        public string Telphone2 { get; set; }
        public string Fax { get; set; }
        public string Mobile { get; set; }
        public double? MaxLemt { get; set; }
        public double? DesPers { get; set; }
        public double? StrAm { get; set; }
        public string Adders { get; set; }
        public int? Mnd { get; set; }
        public double? Price { get; set; }
        public string zipCod { get; set; }
        public string PersonalNm { get; set; }
        public string RessonStoped { get; set; }
        public bool? StopedState { get; set; }
        public int? CompanyID { get; set; }
        public int? StopInvTyp { get; set; }
        /// <summary>
        /// Nullable dates; the EF Core SQLite provider stores DateTime values as text, and a
        /// missing date stays NULL.
        /// </summary>
        public DateTime? DateAppointment { get; set; }
        public DateTime? ID_Date { get; set; }
        public DateTime? ID_DateEnd { get; set; }
        public DateTime? Passport_Date { get; set; }
        public DateTime? Insurance_Date { get; set; }
        public DateTime? Passport_DateEnd { get; set; }
        public DateTime? Insurance_DateEnd { get; set; }
        /// <summary>
        /// Document numbers are kept as strings, so leading zeros and letters are preserved.
        /// </summary>
        public string ID_No { get; set; }
        public string Passport_No { get; set; }
        public string Insurance_No { get; set; }
        public string ID_From { get; set; }
        public string Passport_From { get; set; }
        public string Insurance_From { get; set; }
        public double? MainSal { get; set; }
        public double? BankComm { get; set; }
        public string TaxNo { get; set; }
        public double? TotPoints { get; set; }
        public double? MaxDisCust { get; set; }
        public double? vColNum1 { get; set; }
        public double? vColNum2 { get; set; }
        public string vColStr1 { get; set; }
        public string vColStr2 { get; set; }
        public string vColStr3 { get; set; }
        public double? DepreciationPercent { get; set; }
        public string ProofAcc { get; set; }
        public string RelayAcc { get; set; }
        public double? BankComm_Rate { get; set; }
        public double? BankComm_Tax { get; set; }
        public string GLN { get; set; }
        public string Street { get; set; }
        public string District { get; set; }
        public string Building_Number { get; set; }
        public string Unit_number { get; set; }
        public string Additional_Number { get; set; }
        public string CR_no { get; set; }
    }
}
