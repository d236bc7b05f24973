/*
 * Immutable value pair; default(Pair) holds the default of both types.
 */
namespace Brarovo.Framework.Common
{
    public struct Pair<T1, T2>
    {
        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; }

        public T2 Second { get; }
    }
}
