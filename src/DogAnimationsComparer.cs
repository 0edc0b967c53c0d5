/*
 * Equality comparer for DogAnimations: a plain == test, with the underlying integer as hash.
 */
using System.Collections.Generic;

public struct DogAnimationsComparer : IEqualityComparer<DogAnimations>
{
    public bool Equals(DogAnimations x, DogAnimations y)
    {
        return x == y;
    }

    public int GetHashCode(DogAnimations obj)
    {
        return (int)obj;
    }
}
