/*
 * Pairs a user id with that user's Names text.
 */
namespace Welmetro.Entities;

public class PatronDropDown
{
    public int UserId { get; set; }
    public string Names { get; set; }
}
