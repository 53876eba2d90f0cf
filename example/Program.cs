// The example host: does the engine's part for the game's scripts, one typed command a line.
using UnityEngine;

Engine.buildScene = Scene.Build;
string line;
while ((line = Console.ReadLine()) != null)
{
    Host.Run(line);
}
