/*
 * Exposes one DateTime, Vrednost, whose type itself cannot hold null.
 */
using System;

namespace Bravinex.eHealthPlatform.IK.Model.EHealthBase
{
    public interface INullableDateTime
    {
        DateTime Vrednost { get; set; }
    }
}
