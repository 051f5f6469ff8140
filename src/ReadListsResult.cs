/*
 * Holds a success flag, true by default, and error text.
 */
namespace RenraLor
{
    public class ReadListsResult
    {
        public bool Success = true;
        public string err = "";
    }
}
