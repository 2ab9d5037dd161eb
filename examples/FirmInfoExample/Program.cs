/*
 * Loads the firm collection from the XML file named first, or starts an empty one if the file is
 * absent. It then adds one primary or additional firm built from the arguments, saves the
 * collection back, and prints the firm's check code with the new counts. An ArgumentException from
 * the firm classes becomes an error message and exit code 1.
 */
using System;
using System.IO;
using Intuit.Application.ProSeries.FirmInfo;

/// <summary>
/// Adds a firm to the collection kept in FIRMS.xml and prints its check code.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        // Primary takes seven arguments (file, mode and five fields); additional takes eight, with
        // the customer number third.
        bool primary = args.Length == 7 && args[1] == "primary";
        if (!primary && !(args.Length == 8 && args[1] == "additional"))
        {
            Console.Error.WriteLine("usage: FirmInfoExample FIRMS.xml primary NAME ADDRESS CITY STATE ZIP");
            Console.Error.WriteLine("       FirmInfoExample FIRMS.xml additional CUSTOMERNUMBER NAME ADDRESS CITY STATE ZIP");
            return 1;
        }
        try
        {
            FirmCollection firms = File.Exists(args[0]) ? FirmCollection.Deserialize(File.ReadAllText(args[0])) : new FirmCollection();
            long checkCode;
            if (primary)
            {
                PrimaryFirm firm = new PrimaryFirm(args[2], args[3], args[4], args[5], args[6]);
                checkCode = firm.GetHashCode();
                firms.Add(firm);
            }
            else
            {
                AdditionalFirm firm = new AdditionalFirm(args[3], args[4], args[5], args[6], args[7]);
                checkCode = firm.GetHashCode(args[2]);
                firms.Add(firm);
            }
            File.WriteAllText(args[0], firms.Serialize());
            int additional = firms.GetAdditionalFirms().Count;
            Console.WriteLine("Check code: {0}", checkCode);
            // The primary count is derived as total minus additional; FirmInfoTests shows that a
            // collection holds at most one primary firm.
            Console.WriteLine("{0} now holds {1} primary and {2} additional firms.", args[0], firms.Count - additional, additional);
            return 0;
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }
}
