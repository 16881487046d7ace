// The start: boots the game and reads typed lines (show, click, key, wait, send, quit) from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        GameHost host = new GameHost();
        host.Boot();
        Console.Write(host.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!host.Execute(line))
            {
                break;
            }
            Console.Write(host.Screen());
        }
    }
}
