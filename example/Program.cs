// The start: does the engine's part for the game's scripts. Builds the scenes, loads scene 0,
// then plays the commands typed on standard input.
using System;
using UnityEngine;

Scenes.Register();
Application.LoadLevel(0);
Commands.Run(Console.In);
