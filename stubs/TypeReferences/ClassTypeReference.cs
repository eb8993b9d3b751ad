// Stand-in for the TypeReferences asset: a reference to a class type, serializable as a plain value.
using System;

namespace TypeReferences
{
    [Serializable]
    public sealed class ClassTypeReference
    {
    }
}
