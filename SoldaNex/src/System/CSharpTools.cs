/*
 * Provides a generic swap that exchanges two references only when their runtime types match,
 * otherwise throwing.
 */
namespace System
{
    public static class CSharpTools
    {
        public static void SwapWith<T>(ref T o1, ref T o2)
        {
            if (o1.GetType() != o2.GetType())
            {
                throw new InvalidOperationException("Target object has not the same type");
            }
            T tmp = o1;
            o1 = o2;
            o2 = tmp;
        }
    }
}
