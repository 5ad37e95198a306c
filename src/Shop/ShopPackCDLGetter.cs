/*
 * Declares Done, a void delegate that takes no parameters.
 */
namespace Shop
{
	public delegate void Done();
}
