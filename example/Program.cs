using System;

// The game's start: builds the scene, then plays on commands read from standard input, one a line
// (tap X Y, left, right, return, info, yes, no, box N, quit), and prints the screen after each.
Player player = new Player();
Console.WriteLine(player.Screen());
string line;
while((line = Console.ReadLine()) != null){
	if(line.Trim() == "" || line.StartsWith("#")){
		continue;
	}
	Console.WriteLine("> " + line);
	string screen = player.Command(line);
	if(screen == null){
		return;
	}
	Console.WriteLine(screen);
}
player.Quit();
