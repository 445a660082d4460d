/*
 * Twelve column keys, colState at 0 through colServerID at 11, with no descriptions attached.
 */
namespace QuareLia
{
    public enum DTBLConnectionColumnNames
    {
        colState,
        colName,
        colIP,
        colPort,
        colSubnetMask,
        colGateway,
        colDNS,
        colDeviceSerialNumber,
        colFirmwareVersion,
        colFirmwareMinimumVersion,
        colMacAddress,
        colServerID
    }
}
