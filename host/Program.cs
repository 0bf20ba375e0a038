// The start: opens Splash and reads one command a line from standard input (see Driver).
using System;

namespace Host
{
    public static class Program
    {
        public static void Main()
        {
            Driver driver = new Driver();
            driver.Show();
            string line;
            while ((line = Console.ReadLine()) != null && driver.Execute(line)) { }
        }
    }
}
