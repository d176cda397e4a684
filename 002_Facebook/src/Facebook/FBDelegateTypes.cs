// Wrapper for an event handler delegate which will be called
// upon completion of the promised call.
namespace Facebook
{
    /// <summary>
    /// Meta-callback that simply does nothing, but can be used for stubbing
    /// implementations that don't need a callback.
    /// </summary>
    public delegate void Callback();
    
    /// <summary>
    /// A generic delegate that takes a parameter of the specified type and returns nothing.
    /// </summary>
    /// <param name="value">Value.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public delegate void Callback<T>(T value);
}
