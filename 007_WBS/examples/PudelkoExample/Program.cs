/*
 * Turns the command line into one call on a PudelkoClient and prints the text that call returns;
 * any other argument shape prints usage and exits with code 1.
 */
using System;
using System.Collections.Generic;
using WBS;

// Calls the running box service through WBS.PudelkoClient:
//   PudelkoExample.exe GetFunctionList
//   PudelkoExample.exe Ask WBPudelkoFunctions.Sum Param1=2 Param2=40
class Program
{
    static int Main(string[] args)
    {
        PudelkoClient client = new PudelkoClient("IPudelko");

        if (args.Length > 1 && args[0] == "Ask")
        {
            Dictionary<object, object> parameters = new Dictionary<object, object>();
            // Each pair is split at its first '=', so "Param1=2" gives key "Param1" with the
            // string value "2", and "A=b=c" gives "A" and "b=c". Every pair needs an '=' and a key
            // of its own, because Dictionary.Add rejects duplicate keys.
            for (int i = 2; i < args.Length; i++)
            {
                int split = args[i].IndexOf('=');
                parameters.Add(args[i].Substring(0, split), args[i].Substring(split + 1));
            }
            Console.WriteLine(client.Ask(args[1], parameters));
        }
        else if (args.Length == 1 && args[0] == "GetFunctionList")
        {
            Console.WriteLine(client.GetFunctionList());
        }
        else
        {
            Console.WriteLine("usage: PudelkoExample GetFunctionList | Ask <function> [key=value ...]");
            return 1;
        }

        client.Close();
        return 0;
    }
}
