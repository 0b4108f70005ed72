using System;

namespace SoldaNex.Library.Extensions
{
    public static class CSharpTools
    {
        /// <summary>
        /// Swaps the specified <see cref="Object"/> with as target. 
        /// Targeted object of swapper must be of the same type.
        /// </summary>
        /// <param name="o1">A target object.</param>
        /// <param name="o2">The swapper object.</param>
        /// <exception cref="InvalidOperationException">
        /// The target object has not the same type that the swapper object.
        /// </exception>
        public static void SwapWith<T>(ref T o1, ref T o2)
        {
            if (o1.GetType() != o2.GetType())
            {
                throw new InvalidOperationException("Target object has not the same type");
            }
            T swap = o1;
            o1 = o2;
            o2 = swap;
        }
    }
}
