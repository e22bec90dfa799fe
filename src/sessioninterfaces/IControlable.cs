/*
 * Exposes one untyped, settable controller reference.
 */
namespace sessioninterfaces
{
    public interface IControlable
    {
        object Controller { get; set; }
    }
}
