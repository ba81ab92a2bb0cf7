// Stand-in for DevExpress.Skins.SkinManager of DevExpress.Utils (not served): records the skin
// assemblies that the themes (069, 076 Cubic.Themes.SkinManager) register.
using System.Collections.Generic;
using System.Reflection;

namespace DevExpress.Skins
{
    public class SkinManager
    {
        private static readonly SkinManager _default = new SkinManager();
        private readonly List<Assembly> _assemblies = new List<Assembly>();

        public static SkinManager Default
        {
            get { return _default; }
        }

        public void RegisterAssembly(Assembly assembly)
        {
            if (!_assemblies.Contains(assembly))
            {
                _assemblies.Add(assembly);
            }
        }
    }
}
