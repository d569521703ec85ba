/*
 * Holds the connection string the DAL classes read on every call, so it must be assigned before
 * the first data access.
 */
namespace Welmetro.CrossCutting
{
    public static class AppSettings
    {
        public static string DefaultConnection { get; set; }
    }
}
