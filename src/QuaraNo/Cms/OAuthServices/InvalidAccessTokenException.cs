/*
 * Reports a bad access token with a fixed message and no inner exception.
 */
using System;

namespace QuaraNo.Cms.OAuthServices
{
    public class InvalidAccessTokenException : Exception
    {
        public InvalidAccessTokenException() : base("Invalid access token")
        {
                
        }

    }
}
