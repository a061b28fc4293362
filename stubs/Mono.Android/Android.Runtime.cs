// Stand-in for the Android platform (Mono.Android): Android.Runtime. ResourceIdManager lets the
// app copy its resource ids into its libraries' Resource designers; AppResources reads the app's
// Resource class (its Layout and Id constants) for layout inflation and the host.
using System;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        static bool done, busy;

        /// <summary>
        /// Called by every designer's static constructor. Finds the app's Resource class (the one
        /// with a public static UpdateIdValues(), in an assembly that references Mono.Android)
        /// and calls it once. That call touches the library designers, whose static constructors
        /// call back here: the busy flag stops the loop.
        /// </summary>
        public static void UpdateIdValues()
        {
            if (done || busy) return;
            busy = true;
            try
            {
                var update = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(n => n.Name == "Mono.Android"))
                    .SelectMany(AppResources.TypesOf)
                    .Where(t => t.Name == "Resource")
                    .Select(t => t.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null))
                    .FirstOrDefault(m => m != null);
                if (update == null) return;
                done = true;
                update.Invoke(null, null);
            }
            finally { busy = false; }
        }
    }

    /// <summary>The app's generated Resource class, read by reflection: kind is "Layout" or "Id".</summary>
    internal static class AppResources
    {
        internal static Type[] TypesOf(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
        }

        static FieldInfo[] Fields(Assembly app, string kind) =>
            app == null ? new FieldInfo[0] : TypesOf(app)
                .Where(t => t.Name == "Resource")
                .Select(t => t.GetNestedType(kind))
                .FirstOrDefault(t => t != null)
                ?.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(int)).ToArray() ?? new FieldInfo[0];

        static int ValueOf(FieldInfo f) => (int)(f.IsLiteral ? f.GetRawConstantValue() : f.GetValue(null));

        internal static int? Value(Assembly app, string kind, string name) =>
            Fields(app, kind).Where(f => f.Name == name).Select(f => (int?)ValueOf(f)).FirstOrDefault();

        internal static string Name(Assembly app, string kind, int value) =>
            Fields(app, kind).FirstOrDefault(f => ValueOf(f) == value)?.Name;
    }
}
