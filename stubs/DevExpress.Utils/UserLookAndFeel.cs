// Stand-in for DevExpress.LookAndFeel.UserLookAndFeel of DevExpress.Utils (not served): holds the
// skin name that the themes (069, 076 Cubic.Themes.SkinManager) set.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        private static readonly UserLookAndFeel _default = new UserLookAndFeel();

        public static UserLookAndFeel Default
        {
            get { return _default; }
        }

        public string SkinName { get; set; }
    }
}
