/*
 * Lists the two modes, synchronous or asynchronous, for file operations.
 */
using SoldaNex.Library;

namespace SoldaNex.Library.Extensions
{
    public enum FileOperationMode
    {
        Synchronous,
        Asynchronous
    }
}
