/*
 * Plays a level, Menu by default, from stdin lines until quit.
 */
using System;
using UnityEngine;

Game.Start(args.Length > 0 ? args[0] : "Menu");
for (string line; !Application.quit && (line = Console.ReadLine()) != null;)
	Game.Do(line);
