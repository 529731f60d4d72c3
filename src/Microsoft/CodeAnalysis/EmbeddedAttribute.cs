/*
 * Declares an empty internal sealed attribute with no usage restrictions.
 */
using System;

#pragma warning disable

namespace Microsoft.CodeAnalysis;

internal sealed class EmbeddedAttribute : Attribute
{
}
