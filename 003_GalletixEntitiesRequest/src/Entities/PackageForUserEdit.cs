/*
 * Pairs a package id with its name.
 */
namespace Welmetro.Entities;

public class PackageForUserEdit
{
    public int PackageId { get; set; }
    public string Name { get; set; }
}
