/*
 * Shapes one user row for admin lists with identity and contact data, top range, patron, package,
 * store, location, account status, and creation and payment times.
 */
namespace Welmetro.Entities;

public class UserForAdmin
{
    public int UserId { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public string RecognitionName { get; set; }
    public string TypeDocument { get; set; }
    public string Document { get; set; }
    public string Phone { get; set; }
    public string MaxRange { get; set; }
    public string Patron { get; set; }
    public string PatronPhone { get; set; }
    public string PackageName { get; set; }
    public double PackageAmount { get; set; }
    /// <summary>
    /// Creation, payment and birth dates are preformatted strings, so any comparison on them is
    /// textual.
    /// </summary>
    public string CreationDate { get; set; }
    public string CreationHour { get; set; }
    public string PaymentDate { get; set; }
    public string PaymentHour { get; set; }
    public string StoreName { get; set; }
    public string Mail { get; set; }
    public string BirthDate { get; set; }
    public string Department { get; set; }
    public string Province { get; set; }
    public string District { get; set; }
    public string AccountStatus { get; set; }
    /// <summary>
    /// These are nullable, so null is distinct from id 0; the Patron and PackageName text fields
    /// sit beside these ids.
    /// </summary>
    public int? PatronId { get; set; }
    public int? PackageId { get; set; }
}
