/*
 * Weak event whose handlers receive plain EventArgs, for events that carry no data.
 */
using System;
using WeakEvents;

namespace EventHelpers
{
    public class WeakEvent : WeakEvent<EventArgs>
    {
    }
}
