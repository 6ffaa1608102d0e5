/*
 * DMAPortException codes; the implicit members after 35 become 36 and 37.
 */
namespace torneTec.DMAPort.Internal
{
    public enum DMAPortErrorCodes
    {
        COULD_NOT_CREATE_PORT_INSTANCE = 35,
        COULD_NOT_READ_ADDRESS,
        COULD_NOT_WRITE_ADDRESS,
        NO_VALID_LICENSE = 99,
    }
}
