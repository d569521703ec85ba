/*
 * Body for UpdatePassword: the user and the new password.
 */
namespace Welmetro.Entities.Request;

public class RequestUpdatePassword
{
    public int UserId { get; set; }
    public string Password { get; set; }
}
