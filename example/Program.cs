// The start: loads StartScene, then carries out each typed line and prints the screen.
using System;
using UnityEngine;

Scenes.Register ();
Engine.Begin ("StartScene");
Engine.Step ();
Console.Write (Player.Screen ());
string line;
while ((line = Console.ReadLine ()) != null) {
	Console.WriteLine ("> " + line);
	Console.Write (Player.Do (line));
}
