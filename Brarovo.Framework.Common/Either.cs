/*
 * Holds exactly one of two values. The private constructor means only CreateLeft and CreateRight
 * can build one, and each fills the unused slot with its type's default.
 */
using System;

namespace Brarovo.Framework.Common
{
    /// <summary>Holds either a left or a right value.</summary>
    public sealed class Either<TLeft, TRight>
    {
        /// <summary>
        /// Chooses the branch in Case. The stored value itself is never checked, so a left holding
        /// null still runs onLeft.
        /// </summary>
        private readonly bool isLeft;
        private readonly TLeft left;
        private readonly TRight right;

        private Either(bool isLeft, TLeft left, TRight right)
        {
            this.isLeft = isLeft;
            this.left = left;
            this.right = right;
        }

        public static Either<TLeft, TRight> CreateLeft(TLeft value)
        {
            return new Either<TLeft, TRight>(true, value, default(TRight));
        }

        public static Either<TLeft, TRight> CreateRight(TRight value)
        {
            return new Either<TLeft, TRight>(false, default(TLeft), value);
        }

        public void Case(Action<TLeft> onLeft, Action<TRight> onRight)
        {
            if (isLeft)
            {
                onLeft(left);
            }
            else
            {
                onRight(right);
            }
        }
    }
}
