// Stand-in for the settings helper: of its members WordHelper reads only RenMove, which is false
// here, so the cap on a merge comes from frmPurchase.RenMove alone.
namespace RenraLor
{
    public class SettingsHelper
    {
        public static bool RenMove = false;
    }
}
