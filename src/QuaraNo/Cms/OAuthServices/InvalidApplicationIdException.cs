/*
 * Reports a bad application id with a fixed message; it takes no arguments and wraps no inner
 * exception.
 */
using System;

namespace QuaraNo.Cms.OAuthServices
{
    public class InvalidApplicationIdException : Exception
    {
        public InvalidApplicationIdException() : base("Invalid application id")
        {
            
        }

    }
}
