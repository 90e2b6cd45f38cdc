using System;

namespace BravoNor.Launcher
{
    // The host's part: what the engine does when it opens the first scene.
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("BravoNor launcher");
            return 0;
        }
    }
}
