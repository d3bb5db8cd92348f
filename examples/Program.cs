/*
 * Dispatches on the first argument, matched case-insensitively, to one example's Run, which gets
 * the remaining arguments. No argument gives null through FirstOrDefault and ?., and null or an
 * unknown name prints usage and returns 1.
 */
using System;
using System.Linq;

namespace Examples
{
    static class Program
    {
        static int Main(string[] args)
        {
            string[] rest = args.Skip(1).ToArray();
            switch (args.FirstOrDefault()?.ToLowerInvariant())
            {
                case "multilanguage": return MultiLanguageExample.Run(rest);
                case "contenticons": return ContentIconsExample.Run(rest);
                case "stm32flasher": return STM32FlasherExample.Run(rest);
                case "dalravel": return DalraVelExample.Run(rest);
                default:
                    Console.WriteLine("usage: Examples.exe multilanguage|contenticons|dalravel|stm32flasher [arguments]");
                    return 1;
            }
        }
    }
}
