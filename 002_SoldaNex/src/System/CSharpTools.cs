namespace System
{
    public static class CSharpTools
    {
        public static void SwapWith(this object o1, object o2)
        {
            // A null o1 or o2 throws on GetType; differing runtime types throw
            // InvalidOperationException.
            if (o1.GetType() != o2.GetType())
            {
                throw new InvalidOperationException("Target object has not the same type");
            }
            object tmp = o1;
            o1 = o2;
            o2 = tmp;
        }
    }
}
