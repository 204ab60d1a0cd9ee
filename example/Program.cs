using System;
using UnityEngine;

// The host: loads "Menu", then runs the commands read from standard input, one a line, until quit.
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    if (Console.IsInputRedirected) Console.WriteLine("> " + line);
    string output = Host.Run(line);
    if (output != null) Console.WriteLine(output);
    if (line.Trim() == "quit") return;
}
PlayerLoop.Quit();
