/*
 * Exception type whose constructors pass message and inner exception unchanged to Exception; it
 * adds no members of its own.
 */
using System;

namespace ZallaFen
{
    public class ItemNotFoundException : Exception
    {
        public ItemNotFoundException()
        {
        }

        public ItemNotFoundException(string message) : base(message)
        {
        }

        public ItemNotFoundException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
