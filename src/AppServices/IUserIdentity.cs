/*
 * Declares an internal contract that exposes one read-only Guid user identifier.
 */
using System;

namespace AppServices
{
    internal interface IUserIdentity
    {
        Guid UserId { get; }
    }
}
