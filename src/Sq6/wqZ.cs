using System;

namespace Sq6
{
    /// <summary>
    /// A list item that stands for a signed-in user (build C): the libraries view finds the rows
    /// of a user by this id.
    /// </summary>
    public interface wqZ
    {
        Guid UserId { get; }
    }
}
