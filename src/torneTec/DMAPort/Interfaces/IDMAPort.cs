/*
 * Declares what a port offers: a board index looked up by identifier, and a list of messages.
 */
using System.Collections.Generic;

namespace torneTec.DMAPort.Interfaces
{
    public interface IDMAPort
    {
        uint GetBoardIndex(string Identifier);

        List<string> GetMessages();
    }
}
