using System;
using System.IO;
using UnityStandIn;

namespace Example
{
    /// <summary>
    /// The start: builds the garage scene, lets Unity's part run, then carries out the commands
    /// read from standard input, one a line, until the input ends.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            Scenes.Boot(Directory.GetCurrentDirectory());
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                string command = line.Trim();
                if (command.Length == 0 || command.StartsWith("#"))
                {
                    continue;
                }
                Runtime.Out.WriteLine("> " + command);
                try
                {
                    Commands.Run(command);
                }
                catch (Exception e)
                {
                    Runtime.Out.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
                }
            }
            return 0;
        }
    }
}
