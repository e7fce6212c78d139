// Stand-in for the embedded-interop type marker on the first commit's interop files in this namespace.
// In this build the host's interop types are compiled into a real assembly (SolidWorks.Interop.dll), and C#
// refuses to use a type carrying the framework's System.Runtime.InteropServices.TypeIdentifierAttribute from
// another assembly (it takes it for an embedded local copy: CS0246/CS1748 in the add-in and the host). The
// first commit's files write [TypeIdentifier] and stay unchanged; this namespace-local attribute is found
// before their using directive, so they keep their text and the types stay usable.
using System;

namespace SolidWorks.Interop.sldworks
{
    /// <summary>Keeps the first commit's [TypeIdentifier] and [TypeIdentifier(scope, name)] marks as plain data.</summary>
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Struct, Inherited = false)]
    internal sealed class TypeIdentifierAttribute : Attribute
    {
        public TypeIdentifierAttribute()
        {
        }

        public TypeIdentifierAttribute(string scope, string identifier)
        {
            Scope = scope;
            Identifier = identifier;
        }

        public string Scope { get; private set; }

        public string Identifier { get; private set; }
    }
}
