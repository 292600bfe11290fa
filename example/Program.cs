// Starts the dressing scene, then takes the player's clicks from standard input, one a line.
using System;

Scene scene = new Scene ();
Console.WriteLine (scene.Screen ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	Console.WriteLine (scene.Click (line));
}
