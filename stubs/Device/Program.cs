// Stand-in for the device (phone) that runs the app: shows the launcher entries, then reads one
// command a line from standard input and plays it on the top activity, as a user's tap or typing
// would, printing the top screen after each command:
//   open <Activity> | show | click <id name | button text> | type <id name> <text>
//   date <id name> <M/d/yyyy> | back | quit
// When standard input is not a terminal each command is echoed as "> command" before its screen;
// a toast the app shows is printed as "(toast) text" above the screen.
// Usage: HOME=<folder> LANG=en_US.UTF-8 mono stubs/Device/bin/Debug/net48/Device.exe
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Android.App;

namespace Device
{
    static class Program
    {
        static readonly Assembly App = typeof(TrakkerAndroid.Resource).Assembly;

        static int Main()
        {
            Console.WriteLine("Launcher:");
            foreach (var entry in Host.Launchers(App))
            {
                var label = entry.GetCustomAttribute<ActivityAttribute>()?.Label;
                Console.WriteLine(string.IsNullOrEmpty(label) ? "  " + entry.Name : $"  {entry.Name} ({label})");
            }

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.TrimStart().TrimEnd('\r');   // typed text keeps its spaces
                if (line.Trim().Length == 0) continue;
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                if (line.Trim() == "quit") break;
                try
                {
                    Run(line);
                }
                catch (Exception e)
                {
                    while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    Console.WriteLine($"error: {e.GetType().Name}: {e.Message}");
                }
                Show();
            }
            return 0;
        }

        static void Run(string line)
        {
            var (command, rest) = Split(line);
            switch (command)
            {
                case "open":
                    Host.Launch(Activity(rest.Trim()));
                    break;
                case "show":
                    break;
                case "click":
                    var name = rest.Trim();
                    if (name.Length == 0) throw new ArgumentException("usage: click <id name | button text>");
                    if (!Host.Click(name)) Console.WriteLine($"('{name}' does nothing when tapped)");
                    break;
                case "type":
                {
                    var (id, text) = Split(rest);
                    if (id.Length == 0) throw new ArgumentException("usage: type <id name> <text>");
                    Host.TypeText(id, text);
                    break;
                }
                case "date":
                {
                    var (id, text) = Split(rest);
                    if (!DateTime.TryParseExact(text.Trim(), "M/d/yyyy", CultureInfo.GetCultureInfo("en-US"), DateTimeStyles.None, out var date))
                        throw new ArgumentException("usage: date <id name> <M/d/yyyy>");
                    Host.SetDate(id, date);
                    break;
                }
                case "back":
                    Host.Back();
                    break;
                default:
                    throw new ArgumentException($"unknown command '{command}' (open, show, click, type, date, back, quit)");
            }
        }

        /// <summary>An activity of the app by class name: a launcher entry or any other.</summary>
        static Type Activity(string name) =>
            App.GetTypes().FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract
                && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException($"no activity '{name}' in the app");

        /// <summary>The first word and the rest of the line (which may be empty or hold spaces).</summary>
        static (string, string) Split(string text)
        {
            var space = text.IndexOf(' ');
            return space < 0 ? (text, "") : (text.Substring(0, space), text.Substring(space + 1));
        }

        static void Show()
        {
            foreach (var toast in Host.Toasts) Console.WriteLine("(toast) " + toast);
            Host.Toasts.Clear();
            if (Host.Top == null) Console.WriteLine("(no activity open)");
            else foreach (var screenLine in Host.Screen()) Console.WriteLine(screenLine);
        }
    }
}
