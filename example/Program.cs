/*
 * Prints the board index of each command-line identifier through one DMAPort, then closes it; a
 * DMAPortException from opening or from a lookup is printed with its message and error code.
 */
using System;
using torneTec.DMAPort;
using torneTec.DMAPort.Internal;

class Program
{
    static void Main(string[] identifiers)
    {
        try
        {
            DMAPort port = new DMAPort();
            foreach (string identifier in identifiers)
            {
                Console.WriteLine(identifier + ": " + port.GetBoardIndex(identifier));
            }
            port.Close();
        }
        catch (DMAPortException e)
        {
            Console.WriteLine(e.Message + " (error code " + e.ErrorCode + ")");
        }
    }
}
