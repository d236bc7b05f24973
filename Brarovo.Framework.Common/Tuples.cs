/*
 * Builds a Pair, letting the compiler infer both type arguments.
 */
namespace Brarovo.Framework.Common
{
    public static class Tuples
    {
        public static Pair<T1, T2> Pair<T1, T2>(T1 first, T2 second)
        {
            return new Pair<T1, T2>(first, second);
        }
    }
}
