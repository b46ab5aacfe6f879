// The start: hosts the game in the console. Options: --screen WxH, --device MODEL, --prefs PATH.
// Reads one command a line from standard input (wait S, click NAME, tap, drag DX, swipe left|right,
// send OBJECT METHOD ARG, background, foreground, look [NAME]) and prints what happens.
using System;

namespace Play
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int width = 640, height = 1136;
            string device = "Android Phone", prefs = null;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--screen":
                        var size = args[i + 1].Split('x');
                        width = int.Parse(size[0]);
                        height = int.Parse(size[1]);
                        break;
                    case "--device": device = args[i + 1]; break;
                    case "--prefs": prefs = args[i + 1]; break;
                    default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
                }
            }
            Host.Start(width, height, device, prefs, Print);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Print("> " + line);
                if (!Host.Command(line)) Print("not done: " + line);
            }
            Print(null);
            return 0;
        }

        static string _last;
        static int _repeats;

        // Prints a line, folding a line repeated at once (a looping sound) into one count.
        static void Print(string line)
        {
            if (line == _last) { _repeats++; return; }
            if (_repeats > 0) Console.WriteLine($"  (repeated {_repeats} more times)");
            _last = line;
            _repeats = 0;
            if (line != null) Console.WriteLine(line);
        }
    }
}
