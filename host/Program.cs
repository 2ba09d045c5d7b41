using System;

// Starts the game at its splash scene and takes one typed line a frame until the input ends.
Game.Start ();
string line;
while ((line = Console.ReadLine ()) != null)
	Game.Do (line);
UnityEngine.Engine.Quit ();
