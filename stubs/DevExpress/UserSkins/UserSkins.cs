// Stand-in for DevExpress (not the real library): the bonus and office skin registrars (no skins inside).
namespace DevExpress.UserSkins
{
    public class BonusSkins
    {
        public static void Register() { }
    }

    public class OfficeSkins
    {
        public static void Register() { }
    }
}
