// Starts the game: the title scene is loaded, then each line of standard input is one command.
using System;

Host.Start(args.Length > 0 ? args[0] : "PlayerPrefs.txt");
for (string line; (line = Console.ReadLine()) != null; )
	Host.Command(line);
