/*
 * Declares a handler signature for page events that carry PageEventArgs.
 */
namespace ZenviVia.Role
{
    public delegate void PageEvent(object sender, PageEventArgs e);
}
