using System;

namespace ZallaFen
{
    /// <summary>
    /// Plain Exception subclass whose only purpose is to be caught by type.
    /// </summary>
    public class ItemNotNotFoundException : Exception
    {
        public ItemNotNotFoundException()
        {
        }

        public ItemNotNotFoundException(string message) : base(message)
        {
        }

        public ItemNotNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
