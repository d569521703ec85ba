/*
 * Carries a user's identity, password, mail, phone and address data, account status and birth
 * date. It also holds store and patron links, a package id, bank details, and a last-modifier
 * stamp.
 */
namespace Welmetro.Entities.Request
{
    public class UserDetailForAdmin
    {
        public string UserId { get; set; }
        public string TypeDocument { get; set; }
        public string Document { get; set; }
        public string Names { get; set; }
        public string LastName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string Mail { get; set; }
        public string Address { get; set; }
        public string CountryId { get; set; }
        /// <summary>
        /// The department, province and district ids are nullable, so each stays null when absent.
        /// </summary>
        public int? DepartmentId { get; set; }

        public int? ProvinceId { get; set; }

        public int? DistrictId { get; set; }

        public string Phone { get; set; }

        public string Ubigeo { get; set; }

        public string AccountStatus { get; set; }

        /// <summary>
        /// Held as text, while BirthDateTime below holds a DateTime; nothing here keeps the two in
        /// step.
        /// </summary>
        public string BirthDate { get; set; }

        public string RecognitionName { get; set; }

        public int? StoreId { get; set; }

        public int? PatronId { get; set; }

        public string NamePatron { get; set; }

        public string PackageId { get; set; }

        public string Bank { get; set; }

        public string BankAccount { get; set; }

        public string InterbankAccount { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value stays DateTime.MinValue.
        /// </summary>
        public DateTime BirthDateTime { get; set; }
        public DateTime LastModifierTime { get; set; }
        public int LastModifierUser { get; set; }

    }
}
