/*
 * Starts the game in its title scene and plays it from standard input, one command a line.
 */
using System;

host.start();
Console.WriteLine(host.help);
string line;
while ((line = Console.ReadLine()) != null)
{
    host.run(line);
}
