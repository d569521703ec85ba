/*
 * Body for RegisterUser; Make.Member fills every member except ProfilePicture and reads the new
 * UserId from the reply.
 */
namespace Welmetro.Entities.Request;

public class RequestUser
{
    public string Document { get; set; }
    public string TypeDocument { get; set; }
    public string Names { get; set; }
    public string LastName { get; set; }
    public string Password { get; set; }
    public string Mail { get; set; }
    public string Address { get; set; }
    public int CountryId { get; set; }
    public int DepartmentId { get; set; }
    public int ProvinceId { get; set; }
    public int DistrictId { get; set; }
    public string Phone { get; set; }
    public string Ubigeo { get; set; }
    public DateTime BirthDate { get; set; }
    public string ProfilePicture { get; set; }
    public string RecognitionName { get; set; }
    public int StoreId { get; set; }
    /// <summary>
    /// Make.Member passes another member's returned UserId here, or 0 by default.
    /// </summary>
    public int Patron { get; set; }
}
