/*
 * Reports a bad scope with a fixed message and no inner exception.
 */
using System;

namespace QuaraNo.Cms.OAuthServices
{
    public class InvalidScopeException : Exception
    {
        public InvalidScopeException() : base("Invalid scope")
        {
            
        }

    }
}
