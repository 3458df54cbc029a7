/*
 * Empty result type that requests return and work orders carry.
 */
namespace WebHandler
{
    public class ActionResult
    {
    }
}
