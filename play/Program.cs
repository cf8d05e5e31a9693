// The start: `--screen WxH` (default 1024x768) and `--prefs FILE`, then one command a line from
// standard input (see Play.Command) until the input ends or the game quits.
using System;

string screen = "1024x768", prefs = null;
for (int i = 0; i + 1 < args.Length; i++) {
	if (args[i] == "--screen") screen = args[i + 1];
	if (args[i] == "--prefs") prefs = args[i + 1];
}
// --track turns the gesture tracker's debug switch on.
GestureTrackerMain.isTracking = Array.IndexOf(args, "--track") >= 0;
string[] size = screen.Split('x');
Play.Start(int.Parse(size[0]), int.Parse(size[1]), prefs);
string line;
while (!UnityEngine.Host.quitRequested && (line = Console.ReadLine()) != null)
	Play.Command(line);
