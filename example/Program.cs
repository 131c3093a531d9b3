// The start: the host runs the game's scripts on the engine stand-in, one command a line from standard input.
using System;

Host.Start();
Console.Write(Host.Screen());
string line;
while (!Host.Quit && (line = Console.ReadLine()) != null) Console.Write(Host.Do(line));
