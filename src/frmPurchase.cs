// Stand-in for the purchase form: no purchase can be made here, so the program always runs
// unpaid and WordHelper caps a merge at six documents. There is no key, and nothing in the
// program sets RenMove.
namespace RenraLor
{
    public class frmPurchase
    {
        public static bool RenMove { get; } = true;
    }
}
