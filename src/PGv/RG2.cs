/*
 * Event arguments that carry one oFZ value, exposed read-only as Path.
 */
using CF6;
namespace PGv;
using System;


public class RG2 : EventArgs
{
    readonly oFZ path;

    public oFZ Path => path;
}
