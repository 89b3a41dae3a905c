/*
 * Whether an order's external data entry is written or deleted.
 */
namespace Plugin.App.Enums
{
    public enum ExternalDataOperation
    {
        Add,
        Remove
    }
}
