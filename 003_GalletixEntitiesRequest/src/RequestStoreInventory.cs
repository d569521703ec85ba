namespace Galletix.Entities.Request
{
    /// <summary>
    /// Declares no members, so any JSON body binds to an empty instance.
    /// </summary>
    public class RequestStoreInventory
    {
    }

}
